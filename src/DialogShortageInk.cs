/*
 * Sets up a dialog whose layout depends on whether DataManager reports the ad-removal purchase.
 * Start hides the two linked dialogs and wires the back button. It then runs a coroutine that
 * polls each frame until an object named DataManager exists, and only then picks a short or a tall
 * layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DialogShortageInk : MonoBehaviour {
	[SerializeField]
	Button _btnNoAds;
	[SerializeField]
	Button _btnBack;
	[SerializeField]
	GameObject _dialogUnLockPremiumGallery;
	[SerializeField]
	GameObject _dialogNoAdsExplain;

	[SerializeField]
	Image _imgBG;

	// Use this for initialization
	void Start () {
		_dialogUnLockPremiumGallery.SetActive (false);
		_dialogNoAdsExplain.SetActive (false);

		//初めのダイアログに戻す
		_btnBack.onClick.AddListener (() => {
			_dialogUnLockPremiumGallery.SetActive (true);
			this.gameObject.SetActive (false);
		});
		StopAllCoroutines ();
		// Stops any coroutine already running on this behaviour before starting the poll, so only
		// one poll is active.
		StartCoroutine (CheckPurchasedAdsFunc ());
	}

	//広告除去課金してるかどうか
	System.Collections.IEnumerator CheckPurchasedAdsFunc(){

		GameObject dataManagerGO = GameObject.Find ("DataManager");
		while (!dataManagerGO) {
			yield return null;
			dataManagerGO = GameObject.Find ("DataManager");
		}
		DataManager dataManager = dataManagerGO.GetComponent<DataManager> ();
		// In the purchased case the background shrinks to height 360 and the back button moves up
		// to y 5, filling the space left by the hidden no-ads button and Text2.
		if (dataManager.GetIsPurchasedUnlockAdFunc () == true) {
			//広告が除去できるすべてのアイテムを所有している場合、画像の再生ボタンを非表示にする
			_btnNoAds.gameObject.SetActive(false);
			_imgBG.rectTransform.sizeDelta = new Vector2(_imgBG.rectTransform.sizeDelta.x, 360);
			_btnBack.transform.localPosition = new Vector3(0 ,5 ,0);
			transform.Find ("root/Text2").gameObject.SetActive (false);

		} else {
			//広告が除去できるすべてのアイテムを所有していない場合、画像の再生ボタンを表示にする
			_imgBG.rectTransform.sizeDelta = new Vector2(_imgBG.rectTransform.sizeDelta.x, 560);
			_btnNoAds.transform.localPosition = new Vector3(0 ,-123 ,0);
			_btnBack.transform.localPosition = new Vector3(0 ,-213 ,0);

			_btnNoAds.onClick.AddListener (() => {

				_dialogNoAdsExplain.SetActive (true);
				this.gameObject.SetActive (false);

			});

		}
	}
}
