/*
 * Debug row for viewing and setting the stage-clear flag of one stage number at a time. InitFunc
 * must run before anything else. It wires a toggle that writes the flag through DataManager and
 * four step buttons that move the shown number. Every change ends in UpdateToggleFunc, which
 * reloads the toggle from saved data and refreshes the bonus sheet's log text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugClearNurieNumManager : MonoBehaviour{

	DebugLoginBonusStatusSheetManager _bonusStatusSheetManager;
	DataManager _dataManager;

	Text _clearNurieNumText;
	Toggle _toggle;

	int _clearNurieNum;

	// Use this for initialization
	void Start () {
	}

	public void InitFunc(DebugLoginBonusStatusSheetManager bonusStatusSheetManager,
	                     DataManager dataManager){
		_bonusStatusSheetManager = bonusStatusSheetManager;
		_dataManager = dataManager;
		_clearNurieNumText 	= transform.Find("Text").GetComponent<Text>();
		_toggle				= transform.Find("Toggle").GetComponent<Toggle>();

		// Setting isOn in UpdateToggleFunc raises this event when the value changes, so the flag
		// just read is written back once. The repeat call then finds no change and stops.
		_toggle.onValueChanged.AddListener((bool value) => {
			int val = value == true ? 1 : 0;
			_dataManager.SetIsStageClearFunc(_clearNurieNum, val);
			UpdateToggleFunc();
		});

		//初期設定
		_clearNurieNum = 1;
		_clearNurieNumText.text = _clearNurieNum.ToString();

		//1戻るボタンのイベントを登録
		Button btnBack1  = transform.Find ("btnBack1").GetComponent<Button>();
		btnBack1.onClick.AddListener (() => BtnFunc(btnBack1.gameObject));
		
		//1進むボタンのイベントを登録
		Button btnNext1  = transform.Find ("btnNext1").GetComponent<Button>();
		btnNext1.onClick.AddListener (() => BtnFunc(btnNext1.gameObject));
		
		//10戻るボタンのイベントを登録
		Button btnBack10  = transform.Find ("btnBack10").GetComponent<Button>();
		btnBack10.onClick.AddListener (() => BtnFunc(btnBack10.gameObject));

		//10進むボタンのイベントを登録
		Button btnNext10  = transform.Find ("btnNext10").GetComponent<Button>();
		btnNext10.onClick.AddListener (() => BtnFunc(btnNext10.gameObject));

		UpdateToggleFunc();
	}

	void BtnFunc(GameObject btnGO){
		// The step comes from the button's name: "btnBack10" becomes "10", which is then negated
		// to -10 below.
		string valStr = btnGO.name.Replace("btnBack", string.Empty);
		valStr = valStr.Replace("btnNext", string.Empty);
		Debug.Log("valStr : " + valStr);
		int val = System.Convert.ToInt32(valStr);
		Debug.Log("val : " + val);

		if(btnGO.name.IndexOf("btnBack") != -1){
			val *= -1;
		}

		_clearNurieNum += val;
		// Stage numbers start at 1, and there is no upper limit here.
		if(_clearNurieNum < 1){
			_clearNurieNum = 1;
		}
		UpdateToggleFunc();
	}

	void UpdateToggleFunc(){
		bool val = _dataManager.GetIsStageClearFunc(_clearNurieNum) == 0 ? false : true;
		_toggle.isOn = val;
		_clearNurieNumText.text = _clearNurieNum.ToString();
		_bonusStatusSheetManager.UpdateLogTextFunc();
	}
}
