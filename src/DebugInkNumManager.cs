/*
 * Debug panel row that edits the total ink count stored in DataManager. The status sheet calls
 * InitFunc, which wires four step buttons and shows the current total. BtnFunc reads the stored
 * total, adds a step parsed from the button name, saves it, and refreshes the label and the
 * sheet's log.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugInkNumManager : MonoBehaviour
{
	private DebugLoginBonusStatusSheetManager	_bonusStatusSheetManager;
	private DataManager							_dataManager;
	private Text								_inkNumText;
	private Text								_totalInkNumText;

	private void Start ()
	{
	}

	private void Update ()
	{
	}

	/// <summary>
	/// Start and Update do nothing, so the row is inert until the sheet calls this. The label is
	/// filled from the stored total rather than from any cached value.
	/// </summary>
	public void InitFunc (DebugLoginBonusStatusSheetManager bonusStatusSheetManager, DataManager dataManager)
	{
		_bonusStatusSheetManager	= bonusStatusSheetManager;
		_dataManager				= dataManager;
		_totalInkNumText			= transform.Find ("Text").GetComponent <Text> ();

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

		int		inkNum		= _dataManager.GetTotalInkNumFunc ();
		UpdateTextFunc (inkNum.ToString ());
	}

	/// <summary>
	/// The stored total is reread on every click, so changes made elsewhere are respected. For
	/// example, with a total of 3, "btnBack10" gives -10, which makes -7; that is clamped to 0 and
	/// saved.
	/// </summary>
	private void BtnFunc (GameObject btnGO)
	{
		string	valStr		= btnGO.name.Replace ("btnBack", string.Empty);
		valStr				= valStr.Replace ("btnNext", string.Empty);
		Debug.Log ("valStr : " + valStr);
		int		val			= Convert.ToInt32 (valStr);
		Debug.Log ("val : " + val);
		if (btnGO.name.IndexOf ("btnBack") != -1)
		{
			val	*= -1;	//戻るボタンならマイナスに
		}

		int		inkNum		= _dataManager.GetTotalInkNumFunc ();
		inkNum	+= val;
		if (inkNum < 0)
		{
			inkNum	= 0;
		}
		
		valStr				= inkNum.ToString ();

		_dataManager.SetTotalInkNumFunc (inkNum);

		UpdateTextFunc (valStr);
	}

	/// <summary>
	/// Every label update also triggers a rebuild of the sheet's log.
	/// </summary>
	private void UpdateTextFunc (string valStr)
	{
		_totalInkNumText.text	= valStr;

		_bonusStatusSheetManager.UpdateLogTextFunc ();
	}

}
