/*
 * Debug status sheet that edits daily-bonus sheet and stamp counts and coordinates the child debug
 * rows. Start runs InitFunc as a coroutine that waits two frames, locates DataManager and
 * DailyBonusManager by object name, wires the close and step buttons, and then passes itself and
 * DataManager to each child row's InitFunc. The children call back UpdateLogTextFunc after each
 * change, and this forwards it to the log manager. The sheet number is written to both the sheet
 * and display-sheet values, and stamp counts are stored per sheet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugLoginBonusStatusSheetManager : MonoBehaviour
{
	private 	DataManager	_dataManager;
	private		DailyBonusManager		_dailyBonusManager;
	[SerializeField]	private	Text				_totalInkNumText;
	[SerializeField]	private	Text				_sheetNum;
	[SerializeField]	private	Text				_stampNum;
	[SerializeField]	private	DebugUnlockSpecialNurieNumManager		_debugUnlockSpecialNurieNumManager;
	[SerializeField]	private	DebugInkNumManager						_debugInkNumManager;
	[SerializeField]	private	DebugUnlockColorEditNurieNumManager		_debugUnlockColorEditNurieNumManager;
	[SerializeField]	private	DebugClearNurieNumManager				_debugClearNurieNumManager;
	[SerializeField]	private	DebugDspColorEditNurieNumManager		_debugDspColorEditNurieNumManager;
	[SerializeField]	private	DebugPurchaseAd							_debugPurchaseAd;
	[SerializeField]	private	DebugStatusSheetLogManager				_debugStatusSheetLogManager;
	[SerializeField]	private	Button									_btnClose;

	private void Start ()
	{
		StartCoroutine (InitFunc ());
	}

	private IEnumerator InitFunc ()
	{
		// Setup is deferred by two frames, so it runs after the scene has finished its first
		// frames rather than during Start.
		yield return null;
		yield return null;
		_sheetNum		= transform.Find ("sheetNum/Text").GetComponent <Text> ();
		_stampNum		= transform.Find ("stampNum/Text").GetComponent <Text> ();
		GetDataManagerCompFunc ();

		_btnClose.onClick.AddListener (() => {
			gameObject.SetActive (false);
			SceneManager.LoadScene("Title");
		});

		InitSheetNumBtnFunc ();
		InitStampNumBtnFunc ();

		// The log manager is initialized first, because each later child's InitFunc ends by
		// calling UpdateLogTextFunc, which needs the log manager's data and name list to be set
		// already.
		_debugStatusSheetLogManager.InitFunc (this, _dataManager);
		_debugUnlockSpecialNurieNumManager.InitFunc (this, _dataManager);
		_debugInkNumManager.InitFunc (this, _dataManager);
		_debugUnlockColorEditNurieNumManager.InitFunc (this, _dataManager);
		_debugDspColorEditNurieNumManager.InitFunc (this, _dataManager);
		_debugClearNurieNumManager.InitFunc (this, _dataManager);
		_debugPurchaseAd.InitFunc (this, _dataManager);
	}

	private void InitSheetNumBtnFunc ()
	{
		Button btnBack = transform.Find ("sheetNum/btnBack").GetComponent <Button> ();
		btnBack.onClick.AddListener (() => {
			Debug.Log ("InitSheetNumBtnFunc btnBack");
			// Moving to another sheet also refreshes the stamp label for that sheet, reading its
			// stamps without writing them.
			int	sheetNum	= _dataManager.GetDailyBonusSheetNumFunc ();
			sheetNum--;
			if (sheetNum < 0)
			{
				sheetNum	= 0;
			}
			UpdateSheetNumTextFunc (sheetNum);
			UpdateStampNumTextFunc (sheetNum);
		});

		Button btnNext	= transform.Find ("sheetNum/btnNext").GetComponent <Button> ();
		btnNext.onClick.AddListener (() => {
			Debug.Log ("InitSheetNumBtnFunc btnNext");
			int	sheetNum	= _dataManager.GetDailyBonusSheetNumFunc ();
			sheetNum++;
			// The sheet number is kept in the range from 0 to DailyBonusManager.MaxSheetNum, and
			// both ends are inclusive.
			if (sheetNum > _dailyBonusManager.MaxSheetNum)
			{
				sheetNum	= _dailyBonusManager.MaxSheetNum;
			}
			UpdateSheetNumTextFunc (sheetNum);
			UpdateStampNumTextFunc (sheetNum);
		});

		int	curSheetNum	= _dataManager.GetDailyBonusSheetNumFunc ();
		UpdateSheetNumTextFunc (curSheetNum);
	}

	/// <summary>
	/// Writes both the sheet number and the display-sheet number, then shows the value read back
	/// from DataManager.
	/// </summary>
	private void UpdateSheetNumTextFunc (int sheetNum)
	{
		Debug.Log ("UpdateSheetNumBtnFunc");
		_dataManager.SetDailyBonusSheetNumFunc (sheetNum);
		_dataManager.SetDspDailyBonusSheetNumFunc (sheetNum);
		int	curSheetNum	= _dataManager.GetDailyBonusSheetNumFunc ();
		_sheetNum.text	= curSheetNum.ToString ();
	}

	private void InitStampNumBtnFunc ()
	{
		Button btnBack = transform.Find ("stampNum/btnBack").GetComponent <Button> ();
		btnBack.onClick.AddListener (() => {
			int	curSheetNum	= _dataManager.GetDailyBonusSheetNumFunc ();
			int	stampNum	= _dataManager.GetDailyBonusStampNumFunc (curSheetNum);
			stampNum--;
			if (stampNum < 0)
			{
				stampNum	= 0;
			}
			UpdateStampNumTextFunc (curSheetNum, stampNum);
		});

		Button btnNext	= transform.Find ("stampNum/btnNext").GetComponent <Button> ();
		btnNext.onClick.AddListener (() => {
			int	curSheetNum	= _dataManager.GetDailyBonusSheetNumFunc ();
			int	stampNum	= _dataManager.GetDailyBonusStampNumFunc (curSheetNum);
			// A count already at the maximum stays there, and a stored count above the maximum is
			// brought down to it. For example, with MaxStampNum 10, a count of 12 becomes 10.
			if (stampNum < _dailyBonusManager.MaxStampNum)
			{
				stampNum++;
			}
			if (stampNum > _dailyBonusManager.MaxStampNum)
			{
				stampNum	= _dailyBonusManager.MaxStampNum;
			}
			UpdateStampNumTextFunc (curSheetNum, stampNum);
		});

		UpdateStampNumTextFunc (_dataManager.GetDailyBonusSheetNumFunc ());
	}

	/// <summary>
	/// A stampNum of -1 means read only: the label shows the stored count for that sheet. Any other
	/// value is first saved for that sheet. The back button clamps at 0, so -1 is never written.
	/// </summary>
	private void UpdateStampNumTextFunc (int sheetNum, int stampNum = -1)
	{
		if (stampNum == -1)
		{
			stampNum	= _dataManager.GetDailyBonusStampNumFunc (sheetNum);
		}
		else
		{
			_dataManager.SetDailyBonusStampNumFunc (sheetNum, stampNum);
		}
		_stampNum.text	= stampNum.ToString ();
	}

	public void UpdateLogTextFunc ()
	{
		_debugStatusSheetLogManager.UpdateLogTextFunc ();
	}

	private void InitStatusSheetFunc ()
	{
		GetDataManagerCompFunc ();
		InitSheetNumBtnFunc ();
		InitStampNumBtnFunc ();
	}

	/// <summary>
	/// The lookups run only when the fields are still unset. The scene must contain active objects
	/// named DataManager and DailyBonusManager, or GetComponent is called on null.
	/// </summary>
	private void GetDataManagerCompFunc ()
	{
		if (!_dataManager)
		{
			_dataManager	= GameObject.Find ("DataManager").GetComponent <DataManager> ();
		}

		GetDailyBonusManagerCompFunc ();
	}


	private void GetDailyBonusManagerCompFunc ()
	{
		if (!_dailyBonusManager)
		{
			_dailyBonusManager	= GameObject.Find ("DailyBonusManager").GetComponent <DailyBonusManager> ();
		}
	}
}
