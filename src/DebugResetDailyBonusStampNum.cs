/*
 * Debug button that clears the stamp count of the current daily bonus sheet.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugResetDailyBonusStampNum : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		Button btn = this.GetComponent<Button>();
		
		btn.onClick.AddListener (() => {
			
			DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
			
			// The sheet number is read at click time, so only the sheet in use is reset and other
			// sheets keep their stamps.
			int dailyBonusSheetNum = dataManager.GetDailyBonusSheetNumFunc();
			
			//現在のシートのスタンプ数を戻す
			dataManager.SetDailyBonusStampNumFunc(dailyBonusSheetNum, 0);
			
		});
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
