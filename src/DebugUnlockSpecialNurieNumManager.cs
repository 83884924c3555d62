/*
 * Debug panel row for viewing and setting the special-nurie unlock flag for each number. The
 * status sheet calls InitFunc, which wires a Toggle and four step buttons, starts the selection at
 * 10000 and shows its stored flag. BtnFunc steps the number, and UpdateToggleFunc syncs the Toggle
 * and label with DataManager and then asks the sheet to rebuild its log.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugUnlockSpecialNurieNumManager : MonoBehaviour
{
	private DebugLoginBonusStatusSheetManager	_bonusStatusSheetManager;
	private	DataManager							_dataManager;
	private Text								_unLockSpecialNurieNumText;
	private Toggle								_toggle;
	[SerializeField]	private	int							_unlockSpecialNurieNum;

	private void Start ()
	{
	}


	public void InitFunc (DebugLoginBonusStatusSheetManager bonusStatusSheetManager, DataManager dataManager)
	{
		_bonusStatusSheetManager	= bonusStatusSheetManager;
		_dataManager				= dataManager;
		_unLockSpecialNurieNumText	= transform.Find ("Text").GetComponent<Text> ();
		_toggle						= transform.Find ("Toggle").GetComponent<Toggle> ();

		_toggle.onValueChanged.AddListener ((value) => {
			int	data	= (value == true) ? 1 : 0;
			_dataManager.SetUnLockSpecialNurieNum (_unlockSpecialNurieNum, data);
			UpdateToggleFunc ();
		});

		// This overrides any inspector value of the serialized field, so each initialization
		// starts at 10000.
		_unlockSpecialNurieNum		= 10000;
		_unLockSpecialNurieNumText.text	= _unlockSpecialNurieNum.ToString ();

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
	/// The step is parsed from the button name and negated for "btnBack" names. For example,
	/// btnNext10 moves 10000 to 10010 and btnBack1 moves it to 9999. The lower clamp is 1, so from
	/// 5, btnBack10 gives 1.
	/// </summary>
	private void BtnFunc  (GameObject btnGO)
	{
		string	valStr	= btnGO.name.Replace ("btnBack", string.Empty);
		valStr	= valStr.Replace ("btnNext", string.Empty);

		int	val	= System.Convert.ToInt32 (valStr);

		if (btnGO.name.IndexOf ("btnBack") != -1)
		{
			val	*= -1;	//戻るボタンならマイナスに
		}

		_unlockSpecialNurieNum	+= val;
		if (_unlockSpecialNurieNum < 1)
		{
			_unlockSpecialNurieNum	= 1;
		}

		UpdateToggleFunc ();
	}

	/// <summary>
	/// If the stored flag differs from the toggle, setting isOn triggers the listener, which
	/// re-saves that flag for the selected number and calls back here once more.
	/// </summary>
	private void UpdateToggleFunc ()
	{
		bool	isUnlockSpecial	= _dataManager.GetUnLockSpecialNurieNum (_unlockSpecialNurieNum);
		_toggle.isOn	= isUnlockSpecial;
		_unLockSpecialNurieNumText.text	= _unlockSpecialNurieNum.ToString ();

		_bonusStatusSheetManager.UpdateLogTextFunc ();
	}
}
