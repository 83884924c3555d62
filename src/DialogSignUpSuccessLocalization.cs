/*
 * On each enable, writes the current user's name into the first line when a user is logged in. It
 * then sets the sign-up success text and close label to English or to the Japanese values saved in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogSignUpSuccessLocalization : MonoBehaviour
{

		[SerializeField]
    private Text _textExplain;
		[SerializeField]
    private Text _textExplain2;
		[SerializeField]
    private Text _textBtnClose;

		private string _strExplain;
		private string _strExplain2;
		private string _strBtnClose;


		private void Awake(){
				this._strExplain = this._textExplain.text;
				this._strExplain2 = this._textExplain2.text;
				this._strBtnClose = this._textBtnClose.text;
		}

    private void OnEnable()
    {

        // With no current user the line keeps its previous text.
        if (NCMBUser.CurrentUser != null)
        {
            this._textExplain.text = "ID : " + NCMBUser.CurrentUser.UserName;
        }

				// The cached _strExplain2 and _strBtnClose restore the Japanese text after any
				// earlier English showing.
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){

		        this._textExplain2.text = "Sign up is success.\nUser data will be backup automatically.\n\nWhen game data is disappeared, or play in other device, please login again.";
		        this._textBtnClose.text = "Close";

				}else{
		        this._textExplain2.text = this._strExplain2;
		        this._textBtnClose.text = this._strBtnClose;
		    }

    }


}
