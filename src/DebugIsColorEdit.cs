/*
 * Holds a serialized Text reference, and its per-frame Update has no body.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugIsColorEdit : MonoBehaviour
{
	[SerializeField]	private 	Text _text;

	private void Update ()
	{
	}
}
