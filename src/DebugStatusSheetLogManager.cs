/*
 * Builds a text log with one line per nurie name, showing its stage-clear value,
 * display-color-edit flag and color-edit unlock flag as read from DataManager. The status sheet
 * calls InitFunc once and then calls UpdateLogTextFunc after each debug change, and the whole text
 * is rebuilt every time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugStatusSheetLogManager : MonoBehaviour
{
	private DebugLoginBonusStatusSheetManager	_bonusStatusSheetManager;
	private DataManager							_dataManager;
	[SerializeField]	private Text			_logText;
	[SerializeField]	private	NurieNameList	_nurieNameList;

	private void Start ()
	{
	}


	/// <summary>
	/// The NurieNameList component on this object replaces any inspector value.
	/// </summary>
	public void InitFunc (DebugLoginBonusStatusSheetManager bonusStatusSheetManager, DataManager dataManager)
	{
		_bonusStatusSheetManager	= bonusStatusSheetManager;
		_dataManager				= dataManager;
		_nurieNameList				= GetComponent <NurieNameList> ();

		UpdateLogTextFunc ();
	}

	public void UpdateLogTextFunc ()
	{
		string[] nurieNameStrArray		= _nurieNameList.GetNurieNameListFunc ();
		string[] nurieNameStrArray2		= _nurieNameList.GetNurieNameListFunc (true);

		_logText.text	= string.Empty;

		// Each line looks like "name,cl:<clear value>,dsp:0|1,ce:0|1". The clear value is printed
		// as the raw int.
		int	cnt, stgNum;
		int	isClear;
		for (cnt = 0; cnt < nurieNameStrArray.Length; cnt++)
		{
			// Regular stages are numbered from 1 by list position, so index 2 maps to stage 3.
			stgNum	= cnt + 1;
			isClear	= _dataManager.GetIsStageClearFunc (stgNum);
			bool	isDspColor	= _dataManager.GetIsDspColorEditModeFunc (stgNum);
			bool	isColorEdit	= _dataManager.GetUnLockColorEditNurieNum (stgNum);
			_logText.text	+= nurieNameStrArray [cnt] + ",cl:" + isClear + ",dsp:" + (isDspColor ? 1 : 0) + ",ce:" + (isColorEdit ? 1 : 0) + "\n";
		}

		for (int cnt2 = 0; cnt2 < nurieNameStrArray2.Length; cnt2++)
		{
			// Entries from the second name list, fetched with the true flag, are numbered from
			// 10001, so index 0 maps to stage 10001.
			int	stgNum2	= cnt2 + 10001;
			int	isClear2	= _dataManager.GetIsStageClearFunc (stgNum2);
			bool	isDspColor2	= _dataManager.GetIsDspColorEditModeFunc (stgNum2);
			bool	isColorEdit	= _dataManager.GetUnLockColorEditNurieNum (stgNum2);
			_logText.text	+= nurieNameStrArray2 [cnt2] + ",cl:" + isClear2 + ",dsp:" + (isDspColor2 ? 1 : 0) + ",ce:" + (isColorEdit ? 1 : 0) + "\n";
		}
	}
}
