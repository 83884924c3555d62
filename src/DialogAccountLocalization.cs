/*
 * Rewrites the account menu's labels each time it is enabled, choosing English or Japanese text
 * from StatusManager.LanguageStr.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogAccountLocalization : MonoBehaviour {
	[SerializeField] private Text _textExplain;
	[SerializeField] private Text _textLogin1;
	[SerializeField] private Text _textLogin2;
	[SerializeField] private Text _textSignUp1;
	[SerializeField] private Text _textSignUp2;
	[SerializeField] private Text _textLater;

	void OnEnable(){
		// Every language other than Japanese falls back to English. The check compares against the
		// enum name string, so LanguageStr must hold exactly "Japanese" for the Japanese branch.
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
			_textExplain.text = "While you have changes to new device or install again, you can inherit game data by the following options.";
			_textLogin1.text = "Login";
			_textLogin2.text = "※ Account can only be used with one terminal.\nMultiple terminals can not be used at the same time.";
			_textSignUp1.text = "Sign up";
			_textSignUp2.text = "New User";
			_textLater.text = "Later";

		}else{
			_textExplain.text = "機種変更や再インストールの際に\n続きから遊べるようになります。\nログインしてください。 ";
			_textLogin1.text = "ログイン";
			_textLogin2.text = "※アカウントは1端末でのみ利用可能です。\n複数端末同時には利用できません。";
			_textSignUp1.text = "新規登録";
			_textSignUp2.text = "ユーザID,パスワードを\nお持ちでない方はこちら";
			_textLater.text = "あとで";
		}
	}
}
