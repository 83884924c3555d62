/*
 * Localizes the sign-up dialog each time it is enabled. It swaps the sign-up button sprite,
 * loading an English one from Resources or restoring the Japanese sprite saved in Awake. It writes
 * placeholders, labels and instructions as literals in both languages. Because both branches write
 * every field, the result does not depend on what an earlier showing wrote.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSignUpLocalization : MonoBehaviour {

		[SerializeField]
		private Image _btnSignUp;
		[SerializeField]
		private Text _textIDPlaceholder;
		[SerializeField]
		private Text _textPWPlaceholder;
		[SerializeField]
		private Text _textSignUpExplain;
		[SerializeField]
		private Text _textBtnClose;

		[SerializeField]
		private Text _textExplain;
		[SerializeField]
		private Text _textExplain2;

		private Sprite _spriteSignUpJP;


		void Awake(){
				// Keeps the authored sprite so the Japanese branch can put it back after English
				// was shown.
				this._spriteSignUpJP = this._btnSignUp.sprite;
		}

    private void OnEnable()
    {

				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
						this._btnSignUp.sprite = Resources.Load<Sprite>("english/dialog/btnSignUp");
						// SetNativeSize resizes the button to whichever sprite was just set, in
						// both branches.
						this._btnSignUp.SetNativeSize();

            this._textIDPlaceholder.text = "Enter id.";
            this._textPWPlaceholder.text = "Enter pass word.";
            this._textSignUpExplain.text = "New User";
            this._textBtnClose.text = "Cancel";

            this._textExplain.text = "Please input your ID and password.\n※You should memo it";
            this._textExplain2.text = "※8～12 characters.\nIt can not be changed later.";

				}else{
						this._btnSignUp.sprite = this._spriteSignUpJP;
						this._btnSignUp.SetNativeSize();

            this._textIDPlaceholder.text = "IDを入力してください";
            this._textPWPlaceholder.text = "パスワードを入力してください";
            // The heading is the same English text in both languages.
            this._textSignUpExplain.text = "New User";
            this._textBtnClose.text = "キャンセル";

            this._textExplain.text = "任意のID,パスワードを設定してください。\n※必ずメモを残し、他人には\n知られないようご注意ください。";
            this._textExplain2.text = "※それぞれ8～12文字の半角英数\n後から変更はできません。";

				}

    }



}
