/*
 * Swaps the completion dialog's texts between English and the Japanese text authored in the scene.
 * Awake saves the Japanese text before OnEnable can overwrite it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogCacheClearAfterLocalization : MonoBehaviour {

	[SerializeField] private Text _txtExplainCacheClear;
	[SerializeField] private Text _textBtnClose;

	private string _strExplainCacheClearJP;
	private string _strBtnCloseJP;


	/// <summary>
	/// Awake runs before the first OnEnable, so the saved strings are the scene's originals.
	/// </summary>
	private void Awake() {
		_strExplainCacheClearJP = _txtExplainCacheClear.text;
		_strBtnCloseJP = _textBtnClose.text;
	}

	private void OnEnable() {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
			_txtExplainCacheClear.text = "Data repaired.";
			_textBtnClose.text = "Close";
		}
		else {
			_txtExplainCacheClear.text = _strExplainCacheClearJP;
			_textBtnClose.text = _strBtnCloseJP;
		}
	}
}
