/*
 * Swaps the sound-setting title image to the English sprite once in Start when the language is not
 * Japanese, resizing it to fit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSimpleSettingLocalization : MonoBehaviour {

	[SerializeField] private Image _txtSoundSetting;

	// Use this for initialization
	void Start () {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
			_txtSoundSetting.sprite = Resources.Load<Sprite>("english/dialog/txtSoundSetting");
			_txtSoundSetting.SetNativeSize();
		}
	}
	
}
