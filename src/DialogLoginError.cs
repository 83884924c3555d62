/*
 * Error dialog that hides itself in Start and is later shown by ShowErrorDialogFunc with a message
 * built from an error code.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLoginError : MonoBehaviour {
	
	[SerializeField] private Button _btnClose;
	[SerializeField] private Text _textExplain;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
		_btnClose.onClick.AddListener(() => {
			gameObject.SetActive(false);
		});
	}

	public void ShowErrorDialogFunc(string errorCode){
		Debug.Log("ShowErrorDialogFunc");
		gameObject.SetActive(true);
		string strExplain = errorCode;
		// Only "E401002" gets an explanation; other codes are shown alone. In English, this code's
		// message replaces the code instead of following it.
		if(errorCode == "E401002"){
			strExplain += "\nIDまたはパスワードが正しくありません。";
			if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())  {
				strExplain = "The ID or password is incorrect.";
			}
		}
		_textExplain.text = strExplain;
	}
}
