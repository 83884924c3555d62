/*
 * For languages other than Japanese, loads the English explanation and Reset button sprites from
 * the gameNurieReset folder and resizes each Image to fit its sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogGameSettingLocalization : MonoBehaviour
{
	[SerializeField]
	private Image _txtExplain;
	[SerializeField]
	private Image _btnReset;


	// Use this for initialization
	void Start()
	{
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
		{
			_txtExplain.sprite = Resources.Load<Sprite>("english/dialog/gameNurieReset/txtExplain");
			_txtExplain.SetNativeSize();

			_btnReset.sprite = Resources.Load<Sprite>("english/dialog/gameNurieReset/btn/btnReset");
			_btnReset.SetNativeSize();
		}
	}
}
