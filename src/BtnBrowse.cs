/*
 * Handles the browse-mode button. On click it hides the button's parent, switches NurieManager to
 * browse mode and plays a click sound. It then sends the click to Google Analytics and to
 * AllAnalyticsManager, with the current nurie number and the total ink from DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnBrowse : MonoBehaviour {
	Button _button;
	NurieManager _nurireManager;
	void Start () {
		_button = GetComponent<Button>();
		_button.onClick.AddListener(
			()=>{
				transform.parent.gameObject.SetActive(false);
				// The manager is looked up by scene object name on each click and is not cached in
				// Start.
				_nurireManager = GameObject.Find("NurieManager").GetComponent<NurieManager>();
				_nurireManager.SetNurieBrowseModeFunc();

				GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);

				SA.Analytics.Google.Manager.Client.SendEventHit("btnClick", "btnBrowse", _nurireManager.NurieNum.ToString(), 1, false);

				// allAnalytics
				DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
				AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
				System.Collections.Generic.Dictionary<string,string> cp = new System.Collections.Generic.Dictionary<string,string>();
				cp.Add("nurie_num",_nurireManager.NurieNum.ToString());
				cp.Add("has_ink",dataManager.GetTotalInkNumFunc().ToString());
				allAnalyticsManager.CustomEventFunc("btn_browse_mode",cp);
			}
		);
	}

	void Update () {
	}
}
