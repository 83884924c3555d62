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
		string debugStr = errorCode;
		if(errorCode == "E401002"){
			debugStr += "\nIDまたはパスワードが正しくありません。";
			if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())  {
				debugStr = "The ID or password is incorrect.";
			}
		}
		_textExplain.text = debugStr;
	}
}
