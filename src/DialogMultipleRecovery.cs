/*
 * A plain notice dialog whose OK button, wired once in Start, only deactivates its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;


public class DialogMultipleRecovery : MonoBehaviour
{
    [SerializeField]
    private Button _btnOK;


    // Use this for initialization
    void Start()
    {

        this._btnOK.onClick.AddListener(() => { this.gameObject.SetActive(false); });

    }
}
