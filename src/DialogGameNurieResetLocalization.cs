/*
 * Replaces the reset dialog's image text with English sprites from Resources when the language is
 * not Japanese. This covers the two clear-time labels, the explanation, and the Browse and Reset
 * buttons. For Japanese, the sprites assigned in the scene stay.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogGameNurieResetLocalization : MonoBehaviour
{
	[SerializeField]
	private Image _txtNowGameClearTime1;
	[SerializeField]
	private Image _txtNowGameClearTime2;

	[SerializeField]
	private Image _txtExplain;
	[SerializeField]
	private Image _btnBrowse;
	[SerializeField]
	private Image _btnReset;



	// Use this for initialization
	void Start()
	{
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
		{
			_txtNowGameClearTime1.sprite = Resources.Load<Sprite>("english/dialog/gameNurieReset/txtNowGameClearTime1");
			// SetNativeSize resizes each Image to its new sprite, so an English image whose size
			// differs from the Japanese one is not stretched.
			_txtNowGameClearTime1.SetNativeSize();

			_txtNowGameClearTime2.sprite = Resources.Load<Sprite>("english/dialog/gameNurieReset/txtNowGameClearTime2");
			_txtNowGameClearTime2.SetNativeSize();

			_txtExplain.sprite = Resources.Load<Sprite>("english/dialog/gameNurieReset/txtExplain");
			_txtExplain.SetNativeSize();

			_btnBrowse.sprite = Resources.Load<Sprite>("english/dialog/gameNurieReset/btn/btnBrowse");
			_btnBrowse.SetNativeSize();

			_btnReset.sprite = Resources.Load<Sprite>("english/dialog/gameNurieReset/btn/btnReset");
			_btnReset.SetNativeSize();
		}
	}
}
