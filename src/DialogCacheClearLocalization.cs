/*
 * Localizes the cache-clear confirmation. Awake captures the scene's Japanese texts, and every
 * OnEnable writes either English strings or those saved copies, so a language change between
 * openings displays correctly.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogCacheClearLocalization : MonoBehaviour {
	[SerializeField] private Text _txtExplainCacheClear;
	[SerializeField] private Text _textBtnYes;
	[SerializeField] private Text _textBtnNo;

	private string _strExplainCacheClearJP;
	private string _strBtnYesJP;
	private string _strBtnNoJP;


	private void Awake() {
		_strExplainCacheClearJP = _txtExplainCacheClear.text;
		_strBtnYesJP = _textBtnYes.text;
		_strBtnNoJP = _textBtnNo.text;
	}

	private void OnEnable() {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
			_txtExplainCacheClear.text = "Are you want to  \"Data repair\"?\n\nPlease try this if you can't play.\n* Game data will not be deleted.";
			_textBtnYes.text = "Yes";
			_textBtnNo.text = "No";
		}
		else {
			// Restoring from the saved copies undoes any English text written on an earlier
			// opening.
			_txtExplainCacheClear.text = _strExplainCacheClearJP;
			_textBtnYes.text = _strBtnYesJP;
			_textBtnNo.text = _strBtnNoJP;
		}
	}
}
