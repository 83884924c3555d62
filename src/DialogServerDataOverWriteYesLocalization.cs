/*
 * On each enable, sets the data-inherited dialog's message and close label to English or to the
 * Japanese text stored in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogServerDataOverWriteYesLocalization : MonoBehaviour
{

		[SerializeField]
		private Text _textExplain;
		[SerializeField]
		private Text _textBtnClose;

		private string _strExplainJP;
		private string _strBtnCloseJP;

		/// <summary>
		/// This must capture the authored text before OnEnable first writes English, and Awake's
		/// ordering ensures that.
		/// </summary>
		private void Awake(){
				this._strExplainJP = this._textExplain.text;
				this._strBtnCloseJP = this._textBtnClose.text;
		}

    private void OnEnable()
    {
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
		        this._textExplain.text = "Game data is inherited.\nIf you want to recover the completed illustration,please choose\n[See the complete picture] from gallery.";
		        this._textBtnClose.text = "Close";
		    }else{
		        this._textExplain.text = this._strExplainJP;
		        this._textBtnClose.text = this._strBtnCloseJP;
		    }
    }

}
