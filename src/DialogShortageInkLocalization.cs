/*
 * Replaces the dialog's texts with English whenever StatusManager.LanguageStr is not the Japanese
 * language name; otherwise the texts already on the components stay. The button label's font size
 * is set to 32 and drops to 24 for the longer English label.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogShortageInkLocalization : MonoBehaviour {
	[SerializeField]
	Text _textExplain;
	[SerializeField]
	Text _textExplain2;
	[SerializeField]
	Text _textBtnNoAds;
	[SerializeField]
	Text _textBtnBack;

	// Use this for initialization
	void Start () {
		_textBtnNoAds.fontSize = 32;

        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
			_textExplain.text = "Rainbow ink is not enough.\n\nYou can get rainbow ink from login bonus or view our video advertisement.";
			_textExplain2.text = "If you purchase “Remove Advertisement”, you can get more rainbow ink every time.";
			_textBtnNoAds.fontSize = 24;
			_textBtnNoAds.text = "Remove Advertisement";
			_textBtnBack.text = "Back";
		}


	}
}
