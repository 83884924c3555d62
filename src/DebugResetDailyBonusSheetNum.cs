/*
 * Debug button that sets the daily bonus sheet number back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugResetDailyBonusSheetNum : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		Button btn = this.GetComponent<Button>();

		btn.onClick.AddListener (() => {
			
			// DataManager is looked up by name on each click, so an object with that name must
			// exist at click time.
			DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

			//デイリーボーナスのシート番号を戻す
			dataManager.SetDailyBonusSheetNumFunc(0);
			
		});
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
