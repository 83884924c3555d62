/*
 * On each enable, localizes only the failed dialog's back button: English, or the Japanese label
 * saved in Awake. The explanation text is not touched here.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSignUpFailedLocalization : MonoBehaviour
{
		[SerializeField]
		private Text _textExplain;
		[SerializeField]
		private Text _textBtnBack;

		private string _strExplainJP;
		private string _strBtnBackJP;

		private void Awake(){
				this._strExplainJP = this._textExplain.text;
				this._strBtnBackJP = this._textBtnBack.text;
		}

    private void OnEnable()
    {
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
            this._textBtnBack.text = "Back";
        }else{
            this._textBtnBack.text = this._strBtnBackJP;
        }
    }

}
