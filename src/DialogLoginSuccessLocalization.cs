/*
 * Localizes a login-success dialog each time it is shown. Awake saves the Japanese text authored
 * on each Text component. OnEnable then chooses by StatusManager.LanguageStr: it writes fixed
 * English strings, or it puts the saved Japanese ones back. The first line shows the current
 * user's name when someone is logged in.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogLoginSuccessLocalization : MonoBehaviour
{

		[SerializeField]
		private Text _textExplain;
		[SerializeField]
		private Text _textExplain2;
		[SerializeField]
		private Text _textExplain3;
		[SerializeField]
		private Text _textExplain4;
		[SerializeField]
		private Text _textBtnYes;
		[SerializeField]
		private Text _textBtnNo;

		private string _strExplain;
		private string _strExplain2;
		private string _strExplain3;
		private string _strExplain4;
		private string _strBtnYes;
		private string _strBtnNo;

		/// <summary>
		/// Awake runs before the first OnEnable, so the cached strings are the scene-authored
		/// originals and not English text written later.
		/// </summary>
		private void Awake(){
				this._strExplain = this._textExplain.text;
				this._strExplain2 = this._textExplain2.text;
				this._strExplain3 = this._textExplain3.text;
				this._strExplain4 = this._textExplain4.text;
				this._strBtnYes = this._textBtnYes.text;
				this._strBtnNo = this._textBtnNo.text;
		}

    private void OnEnable()
    {


        // With no logged-in user the ID line is left as it was.
        if (NCMBUser.CurrentUser != null)
        {
            this._textExplain.text = "ID : " + NCMBUser.CurrentUser.UserName;
        }


				// Any language string other than the Japanese enum name selects English, including
				// an unset one.
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
						this._textExplain2.text = "Login is completed.\nGame data of this account is already existed.";
						this._textExplain3.text = "Do you want to use ?";
						this._textExplain4.text = "※It will be overwrite to current state";
						this._textBtnYes.text = "Yes";
						this._textBtnNo.text = "No";
				}else{
						this._textExplain2.text = this._strExplain2;
						this._textExplain3.text = this._strExplain3;
						this._textExplain4.text = this._strExplain4;
						this._textBtnYes.text = this._strBtnYes;
						this._textBtnNo.text = this._strBtnNo;
				}

    }


}
