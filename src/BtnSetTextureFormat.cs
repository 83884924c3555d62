/*
 * Holds a SetTextureFormat reference and two inspector strings, and at start attaches a click
 * listener to the Button on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSetTextureFormat : MonoBehaviour
{

    [SerializeField]
    private SetTextureFormat _setTextureFormat;

    [SerializeField]
    private string _sequanceGenWakuStr;
    [SerializeField]
    private string _sequanceBlockPartsStr;

    // Use this for initialization
    void Start()
    {

        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {





        });

    }


}
