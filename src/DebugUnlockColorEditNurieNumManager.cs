/*
 * Debug panel row for viewing and setting the color-edit unlock flag for each nurie number. The
 * status sheet calls InitFunc, which wires a Toggle and four step buttons found under this
 * transform. BtnFunc changes the selected number, and UpdateToggleFunc reads the stored unlock
 * flag into the Toggle and label. Each update also asks the sheet to rebuild its log.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugUnlockColorEditNurieNumManager : MonoBehaviour
{
	private DebugLoginBonusStatusSheetManager	_bonusStatusSheetManager;
	private	DataManager							_dataManager;
	private Text								_unlockColorEditNurieNumText;
	private Toggle								_toggle;
	private int									_unlockColorEditNurieNum;

	private void Start ()
	{
	}


	/// <summary>
	/// Everything is wired here rather than in Start, so the buttons and toggle stay unwired until
	/// the sheet calls this. The selection starts at 1.
	/// </summary>
	public void InitFunc (DebugLoginBonusStatusSheetManager bonusStatusSheetManager, DataManager dataManager)
	{
		_bonusStatusSheetManager	= bonusStatusSheetManager;
		_dataManager				= dataManager;
		_unlockColorEditNurieNumText	= transform.Find ("Text").GetComponent<Text> ();
		_toggle						= transform.Find ("Toggle").GetComponent<Toggle> ();

		// A change writes 1 or 0 for the currently selected number, then re-syncs the row from
		// DataManager.
		_toggle.onValueChanged.AddListener ((value) => {
			int	data	= (value == true) ? 1 : 0;
			_dataManager.SetUnLockColorEditNurieNum (_unlockColorEditNurieNum, data);
			UpdateToggleFunc ();
		});

		_unlockColorEditNurieNum	= 1;
		_unlockColorEditNurieNumText.text	= _unlockColorEditNurieNum.ToString ();

		Button	btnBack1	= transform.Find ("btnBack1").GetComponent <Button> ();
		btnBack1.onClick.AddListener (() => {
			BtnFunc (btnBack1.gameObject);
		});

		Button	btnNext1	= transform.Find ("btnNext1").GetComponent <Button> ();
		btnNext1.onClick.AddListener (() => {
			BtnFunc (btnNext1.gameObject);
		});

		Button	btnBack10	= transform.Find ("btnBack10").GetComponent <Button> ();
		btnBack10.onClick.AddListener (() => {
			BtnFunc (btnBack10.gameObject);
		});

		Button	btnNext10	= transform.Find ("btnNext10").GetComponent <Button> ();
		btnNext10.onClick.AddListener (() => {
			BtnFunc (btnNext10.gameObject);
		});

		UpdateToggleFunc ();

	}

	/// <summary>
	/// The name gives the step. For example, "btnNext10" leaves "10", so the step is +10, and 1
	/// becomes 11. "btnBack1" gives -1, and a result below 1 is clamped to 1. There is no upper
	/// limit.
	/// </summary>
	private void BtnFunc (GameObject btnGO)
	{
		string	valStr	= btnGO.name.Replace ("btnBack", string.Empty);
		valStr	= valStr.Replace ("btnNext", string.Empty);

		Debug.Log ("valStr : " + valStr);

		int	val	= System.Convert.ToInt32 (valStr);

		Debug.Log ("val : " + val);

		if (btnGO.name.IndexOf ("btnBack") != -1)
		{
			val	*= -1;	//戻るボタンならマイナスに
		}

		_unlockColorEditNurieNum	+= val;
		if (_unlockColorEditNurieNum < 1)
		{
			_unlockColorEditNurieNum	= 1;
		}

		UpdateToggleFunc ();
	}

	/// <summary>
	/// Assigning a different isOn value fires the toggle listener, which re-stores the flag just
	/// read for this number and re-enters here once more without any further change.
	/// </summary>
	private void UpdateToggleFunc ()
	{
		bool	isColorEdit	= _dataManager.GetUnLockColorEditNurieNum (_unlockColorEditNurieNum);
		_toggle.isOn	= isColorEdit;
		_unlockColorEditNurieNumText.text	= _unlockColorEditNurieNum.ToString ();

		_bonusStatusSheetManager.UpdateLogTextFunc ();
	}
}
