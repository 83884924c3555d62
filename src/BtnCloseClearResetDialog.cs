/*
 * On click, hides the button's parent dialog and puts NurieManager back into browse mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnCloseClearResetDialog : MonoBehaviour {
	Button _button;

	void Start () {
		_button = GetComponent<Button>();
		_button.onClick.AddListener(
			()=>{
				transform.parent.gameObject.SetActive(false);
				GameObject.Find("NurieManager").GetComponent<NurieManager>().SetNurieBrowseModeFunc();
			}
		);
	}

	void Update () {
	}
}
