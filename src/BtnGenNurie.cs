using UnityEngine;
using UnityEngine.UI;

public class BtnGenNurie : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }


}
