/*
 * Localizes the login dialog on every enable. Button sprites swap between English assets from
 * Resources and the Japanese sprites captured in Awake, while placeholders and labels are written
 * as literal text in both languages.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLoginLocalization : MonoBehaviour {
	[SerializeField] private Image _btnLogin;
	[SerializeField] private Image _btnSignUp;
	[SerializeField] private Text _textIDPlaceholder;
	[SerializeField] private Text _textPWPlaceholder;
	[SerializeField] private Text _textSignUpExplain;
	[SerializeField] private Text _textBtnClose;

	private Sprite _spriteBtnLoginJP;
	private Sprite _spriteBtnSignUpJP;

	/// <summary>
	/// Saving the sprites before any OnEnable lets a switch back to Japanese restore the scene art.
	/// </summary>
	private void Awake(){
		_spriteBtnLoginJP = _btnLogin.sprite;
		_spriteBtnSignUpJP = _btnSignUp.sprite;
	}

	void OnEnable () {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
			_btnLogin.sprite = Resources.Load<Sprite>("english/dialog/btnLogin");
			// Each sprite assignment is followed by SetNativeSize so the Image takes the new
			// sprite's dimensions.
			_btnLogin.SetNativeSize();
			_btnSignUp.sprite = Resources.Load<Sprite>("english/dialog/btnSignUp");
			_btnSignUp.SetNativeSize();
			_textIDPlaceholder.text = "Enter id.";
			_textPWPlaceholder.text = "Enter pass word.";
			_textSignUpExplain.text = "New User";
			_textBtnClose.text = "Cancel";
		}
		else{
			_btnLogin.sprite = _spriteBtnLoginJP;
			_btnLogin.SetNativeSize();
			_btnSignUp.sprite = _spriteBtnSignUpJP;
			_btnSignUp.SetNativeSize();
			_textIDPlaceholder.text = "IDを入力してください";
			_textPWPlaceholder.text = "パスワードを入力してください";
			_textSignUpExplain.text = "ユーザID,パスワードを\nお持ちでない方はこちら";
			_textBtnClose.text = "キャンセル";
		}
	}
	
}
