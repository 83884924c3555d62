/*
 * Debug toggle for the ad-removal purchase flag. InitFunc loads the saved flag into the toggle,
 * and each later change saves it through DataManager and hides or shows the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPurchaseAd : MonoBehaviour{

	DebugLoginBonusStatusSheetManager _bonusStatusSheetManager;
	DataManager _dataManager;

	Text _unLockSpecialNurieNumText;
	Toggle _toggle;

	// Use this for initialization
	void Start () {
	}

	public void InitFunc(DebugLoginBonusStatusSheetManager bonusStatusSheetManager,
	                     DataManager dataManager){
		_dataManager = dataManager;
		Debug.Log("GetIsPurchasedUnlockAdFunc : " + _dataManager.GetIsPurchasedUnlockAdFunc());
		_toggle	= transform.Find("Toggle").GetComponent<Toggle>();

		_toggle.onValueChanged.AddListener((bool value) => {
			Debug.Log("value : " + value);
			UpdateToggleFunc(value);
		});

		// If the loaded value differs from the toggle's current state, this assignment fires the
		// listener, which saves the same value and updates the banner.
		bool val = _dataManager.GetIsPurchasedUnlockAdFunc();
		_toggle.isOn = val;
	}

	void UpdateToggleFunc(bool isPurchase){	
		int val = isPurchase == true ? 1 : 0;
		_dataManager.SetIsPurchasedUnlockAdFunc(val);
		// Without an object named AdManager, the flag is still saved but the banner is left as it
		// is.
		GameObject adManager = GameObject.Find("AdManager");
		if(adManager){
			if(isPurchase == true){
				adManager.GetComponent<AdManager>().HideBannerFunc();
			}else{
				adManager.GetComponent<AdManager>().ShowBannerFunc();
			}
		}
	}
}
