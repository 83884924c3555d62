/*
 * On each enable, writes English texts or restores the Japanese ones captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLoginFailedLocalization : MonoBehaviour {
	[SerializeField] private Text _textExplain;
	[SerializeField] private Text _textBtnBack;

	private string _strExplain;
	private string _strBtnBack;

	private void Awake() {
		_strExplain = _textExplain.text;
		_strBtnBack = _textBtnBack.text;
	}

	/// <summary>
	/// DialogLogin calls SetActive(true) before SetTextFunc, so this runs first and the caller's
	/// message is written after it.
	/// </summary>
	void OnEnable(){
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
			_textExplain.text = "ID or password was incorrected. ";
			_textBtnBack.text = "Back";
		}
		else{
			_textExplain.text = _strExplain;
			_textBtnBack.text = _strBtnBack;
		}
	}
}
