/*
 * Each time the dialog is enabled, switches the multiple-device warning between English and the
 * Japanese text saved from the scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class DialogMultipleRecoveryLocalization : MonoBehaviour
{

		[SerializeField]
		private Text _textExplain;

		private string _strExplainJP;

		/// <summary>
		/// Awake runs before the first OnEnable, so the cached copy is the authored Japanese text.
		/// </summary>
		private void Awake(){
				this._strExplainJP = this._textExplain.text;
		}

    private void OnEnable()
    {
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
						this._textExplain.text = "This account is in use by another device.\n\n※ Account can only be used with one terminal.\nMultiple terminals can not be used at the same time.\n\nIf you use this terminal again\nPlease login again with the same account.";
				}else{
						this._textExplain.text = this._strExplainJP;
				}
    }
}
