/*
 * A result dialog whose only behaviour is a close button, wired in Start, that deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogServerDataOverWriteYes : MonoBehaviour {

    [SerializeField]
    private Button _btnClose;

	// Use this for initialization
	void Start () {
        this._btnClose.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });
		
	}
	
}
