/*
 * MonoBehaviour with no members; BtnSetTextureFormat refers to it through a serialized field.
 */
using UnityEngine;

public class SetTextureFormat : MonoBehaviour
{


}
