/*
 * Lets the player turn sound effects on or off from a settings button, with the button sprite
 * showing the current choice. Start looks up the SoundManager and DataManager scene objects and
 * picks the on or off sprite from the stored SE flag. It then registers a click handler. Each
 * click calls SoundManager.SetIsSEFunc and flips the sprite. It also sends a Google Analytics
 * event when a current scene name is set, and reports the new state and total ink count to
 * AllAnalyticsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using SA.Analytics.Google;//AnalyticsManager


public class BtnSetSE : MonoBehaviour
{
	[SerializeField]
	private Sprite _btnOn;
	[SerializeField]
	private Sprite _btnOff;

	private SoundManager _soundManager;
	private DataManager _dataManager;


	// Use this for initialization
	void Start()
	{
		GameObject soundManagerGO = GameObject.Find("SoundManager");
		if(soundManagerGO)
		{
			_soundManager = soundManagerGO.GetComponent<SoundManager>();
		}

		GameObject dataManagerGO = GameObject.Find("DataManager");
		if(dataManagerGO)
		{
			_dataManager = dataManagerGO.GetComponent<DataManager>();
		}

		// A stored value of 1 shows the on sprite; any other value shows the off sprite.
		if(_dataManager.GetIsPlaySEFunc() == 1)
		{
			this.GetComponent<Image>().sprite = _btnOn;
		}else{
			this.GetComponent<Image>().sprite = _btnOff;
		}

		Button btn = this.GetComponent<Button>();


		//buttonにクリックイベント
		btn.onClick.AddListener(()=>
			{
				// Looks up SoundManager again if it was not found at Start or has since been
				// destroyed.
				if(!_soundManager)
				{
					soundManagerGO = GameObject.Find("SoundManager");
					_soundManager = soundManagerGO.GetComponent<SoundManager>();
				}
				_soundManager.SetIsSEFunc();

				//on off
				string seState = "";
				// The current sprite is the toggle state: the on sprite means SE was on, so this
				// click logs "btnSeOff" and switches to off.
				if(this.GetComponent<Image>().sprite == _btnOn)
				{
					if(StatusManager.NowScene != null)
					{
						Manager.Client.SendEventHit("btnClick", "btnSeOff", StatusManager.NowScene, 1, false);
					}
					this.GetComponent<Image>().sprite = _btnOff;
					seState = "off";
				}else
				{
					if(StatusManager.NowScene != null)
					{
						Manager.Client.SendEventHit("btnClick", "btnSeOn", StatusManager.NowScene, 1, false);
					}
					this.GetComponent<Image>().sprite = _btnOn;
					seState = "on";
				}

				// After the branch above, seState is "on" or "off" and is sent as "set_state".
				AllAnalyticsManager allAnalyticsManager = GameObject.Find ("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
				Dictionary<string, string> eventParam = new Dictionary<string, string> ();
				eventParam.Add("set_state", seState);
				eventParam.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());
				allAnalyticsManager.CustomEventFunc("se_set", eventParam);
			});
	}
}
