/*
 * Opens and closes a settings panel. Start hides the panel; this object's button shows it and a
 * separate close button hides it, and both play the click sound through SoundManager. When the
 * premium gallery flag is set, the button gets the premium sprite from Resources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using SA.Analytics.Google;//AnalyticsManager

public class BtnShowSimpleSetting : MonoBehaviour
{
	[SerializeField]
	private GameObject _settingRootGO;
	[SerializeField]
	private Button _btnClose;

	void Start()
	{
		_settingRootGO.SetActive(false);

		Button btn = this.GetComponent<Button>();
		btn.onClick.AddListener(()=>
			{
				_settingRootGO.SetActive(true);
				//SE
				GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(this.gameObject);
			});

		_btnClose.onClick.AddListener(()=>
			{
				_settingRootGO.SetActive(false);
				//SE
				GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(this.gameObject);
			});



		Image image = this.GetComponent<Image>();

		//縁あり画像が適用されている画像か？ならば縁ありプレミアム画像に差し替え
		if(StatusManager.IsPremiumGallery)
		{
			image.sprite = Resources.Load<Sprite>("Common/btn/btnSettingPremium");
		}
	}
}
