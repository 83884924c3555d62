/*
 * Each enable sets the explanation text and close-button sprite for the selected language. It
 * either loads the English sprite from Resources or restores the Japanese sprite saved in Awake,
 * then resizes the button to fit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLoginLaterLocalization : MonoBehaviour {
	[SerializeField] private Text _textExplain;
	[SerializeField] private Image _btnClose;

	private Sprite _spriteBtnCloseJP;

	private void Awake(){
		_spriteBtnCloseJP = _btnClose.sprite;
	}

	void OnEnable () {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
			_textExplain.text = "You can login later from [Settings] > [Account].";
			_btnClose.sprite = Resources.Load<Sprite>("english/dialog/clear/btn/btnClose");
			_btnClose.SetNativeSize();
		}
		else{
			_btnClose.sprite = _spriteBtnCloseJP;
			_btnClose.SetNativeSize();
			_textExplain.text = "あとからログインする場合は\n[設定] ＞ [アカウント]\nを選択してください。";
		}
	}
	
}
