/*
 * Debug panel row for viewing and setting the per-number display-color-edit-mode flag. The owning
 * status sheet calls InitFunc, which wires the Toggle and four step buttons under this transform.
 * BtnFunc moves the selected number, UpdateToggleFunc reads the stored flag back into the Toggle
 * and label, and each update asks the sheet to rebuild its log text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugDspColorEditNurieNumManager : MonoBehaviour
{
	private DebugLoginBonusStatusSheetManager	_bonusStatusSheetManager;
	private	DataManager							_dataManager;
	private Text								_dspColorEditNurieNumText;
	private Toggle								_toggle;
	private int									_dspColorEditNurieNum;

	private void Start ()
	{
	}


	/// <summary>
	/// Must run before any button or toggle is used, because every handler depends on _dataManager,
	/// _toggle and the sheet reference set here; Start does no setup.
	/// </summary>
	public void InitFunc (DebugLoginBonusStatusSheetManager bonusStatusSheetManager, DataManager dataManager)
	{
		_bonusStatusSheetManager	= bonusStatusSheetManager;
		_dataManager				= dataManager;
		_dspColorEditNurieNumText	= transform.Find ("Text").GetComponent<Text> ();
		_toggle						= transform.Find ("Toggle").GetComponent<Toggle> ();

		// The listener writes to the number selected when the toggle fires, not the number at
		// wiring time.
		_toggle.onValueChanged.AddListener ((value) => {
			int	data	= (value == true) ? 1 : 0;
			_dataManager.SetIsDspColorEditModeFunc (_dspColorEditNurieNum, data);
			UpdateToggleFunc ();
		});

		_dspColorEditNurieNum	= 1;
		_dspColorEditNurieNumText.text	= _dspColorEditNurieNum.ToString ();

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
	/// The step size and direction come from the button's name. For example, "btnBack10" becomes
	/// "10", which is 10 and then -10 because the name contains "btnBack". From 5 that gives -5,
	/// which is clamped to 1. There is no upper bound.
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

		_dspColorEditNurieNum	+= val;
		if (_dspColorEditNurieNum < 1)
		{
			_dspColorEditNurieNum	= 1;
		}

		UpdateToggleFunc ();
	}

	/// <summary>
	/// Setting isOn to a different value fires onValueChanged. The listener then re-stores the
	/// value just read for the current number and calls this method again; that second pass causes
	/// no further change.
	/// </summary>
	private void UpdateToggleFunc ()
	{
		bool	isDspColor	= _dataManager.GetIsDspColorEditModeFunc (_dspColorEditNurieNum);
		_toggle.isOn	= isDspColor;
		_dspColorEditNurieNumText.text	= _dspColorEditNurieNum.ToString ();

		_bonusStatusSheetManager.UpdateLogTextFunc ();
	}
}
