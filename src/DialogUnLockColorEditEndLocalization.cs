/*
 * Localizes the dialog's four texts each time it is enabled. Awake keeps the texts authored on the
 * components as the Japanese versions. OnEnable writes English texts when the language is not
 * Japanese and restores the kept ones otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUnLockColorEditEndLocalization : MonoBehaviour {
	[SerializeField]
	Text _textExplain1;
	[SerializeField]
	Text _textExplain2;
	[SerializeField]
	Text _textBtnReset;
	[SerializeField]
	Text _textBtnClose;

	string _strExplain1JP;
	string _strExplain2JP;
	string _strBtnResetJP;
	string _strBtnCloseJP;

	/// <summary>
	/// Awake runs before the first OnEnable, so the authored texts are stored before anything can
	/// overwrite them.
	/// </summary>
	void Awake () {
			_strExplain1JP = _textExplain1.text;
			_strExplain2JP = _textExplain2.text;
			_strBtnResetJP = _textBtnReset.text;
			_strBtnCloseJP = _textBtnClose.text;
	}

	void OnEnable () {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
			_textExplain1.text = "You can choose 4 colors freely.";
			_textExplain2.text = "Do you reset and try again?";
			_textBtnReset.text = "Reset";
			_textBtnClose.text = "Close";
		} else {
			_textExplain1.text = _strExplain1JP;
			_textExplain2.text = _strExplain2JP;
			_textBtnReset.text = _strBtnResetJP;
			_textBtnClose.text = _strBtnCloseJP;
		}
	}
}
