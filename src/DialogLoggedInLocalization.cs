/*
 * On each enable, shows the current NCMBUser's UserName with a message in the selected language,
 * and sets the close label to English or to the saved Japanese text.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogLoggedInLocalization : MonoBehaviour {

	[SerializeField] private Text _textExplain;
	[SerializeField] private Text _textBtnClose;
	private string _strBtnCloseJP;

	private void Awake() {
		_strBtnCloseJP = _textBtnClose.text;
	}

	private void OnEnable() {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
			// With no logged-in user, the explanation keeps whatever text it already had; only the
			// close label changes.
			if(NCMBUser.CurrentUser != null) {
				_textExplain.text = "ID : " + NCMBUser.CurrentUser.UserName + "\nYou was logged in.";
			}
			_textBtnClose.text = "Close";
		}
		else {
			if(NCMBUser.CurrentUser != null) {
				_textExplain.text = "ID : " + NCMBUser.CurrentUser.UserName + "\nすでにログイン済みです.";
			}
			_textBtnClose.text = _strBtnCloseJP;
		}
	}
}
