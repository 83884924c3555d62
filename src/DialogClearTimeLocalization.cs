/*
 * Replaces the clear-time dialog's image labels with English sprites from Resources when the
 * language is not Japanese. In Japanese it leaves the scene's sprites untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogClearTimeLocalization : MonoBehaviour {

	[SerializeField] private Image _txtThisTime;
	[SerializeField] private Image _txtMoreChallenge;
	[SerializeField] private Image _txtBestTime;
	[SerializeField] private Image _txtNewRecord;
	[SerializeField] private Image _btnClose;

	// Use this for initialization
	void Start () {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
			_txtBestTime.sprite = Resources.Load<Sprite>("english/dialog/clear/txtBestTime");
			// SetNativeSize resizes each Image to match its newly assigned sprite.
			_txtBestTime.SetNativeSize();
			_txtMoreChallenge.sprite = Resources.Load<Sprite>("english/dialog/clear/txtMoreChallenge");
			_txtMoreChallenge.SetNativeSize();
			_txtNewRecord.sprite = Resources.Load<Sprite>("english/dialog/clear/txtNewRecord");
			_txtNewRecord.SetNativeSize();
			_txtThisTime.sprite = Resources.Load<Sprite>("english/dialog/clear/txtThisTime");
			_txtThisTime.SetNativeSize();
			_txtBestTime.sprite = Resources.Load<Sprite>("english/dialog/clear/txtBestTime");
			_txtBestTime.SetNativeSize();
			_btnClose.sprite = Resources.Load<Sprite>("english/dialog/clear/btn/btnClose");
			_btnClose.SetNativeSize();

		}
	}
	
}
