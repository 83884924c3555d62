/*
 * Controls the game scene's dialogs: error, progress reset after a stage clear, failed
 * clear-image, and settings. Start hides the error, reset and settings dialogs and caches the
 * error dialog's Text child. SetTextFunc shows the error dialog with a message, and SetButtonFunc
 * rebinds one of its buttons. Each Show method clears NurieManager.IsCanTouchBlockParts before
 * activating its dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
	[SerializeField]
	private GameObject _dialogErrorGO;

	//進捗リセットダイアログ
	[SerializeField]
	private GameObject _dialogResetDialogInStageClear;

	//ニュエリクリアイメージ生成失敗
	[SerializeField]
	private GameObject _dialogNurieClearImageGenFunc;

	//設定ダイアログ
	[SerializeField]
	private GameObject _dialogSetting;


	private NurieManager _nurieManager;
	/// <summary>
	/// Set in Start, so SetTextFunc works only after Start has run.
	/// </summary>
	private Text _text;


	// Use this for initialization
	void Start()
	{
		_nurieManager = GameObject.Find("NurieManager").GetComponent<NurieManager>();
		//ダイアログを非表示
		_dialogErrorGO.SetActive(false);
		_dialogResetDialogInStageClear.SetActive(false);
		_dialogSetting.SetActive(false);

		//テキストオブジェクトのセット
		_text = _dialogErrorGO.transform.Find("Text").GetComponent<Text>();
	}


	public void SetTextFunc(string textStr)
	{
		Debug.Log("SetTextFUnc textStr : " + textStr);
		_dialogErrorGO.SetActive(true);
		_text.text = textStr;
	}


	/// <summary>
	/// Sets the button func.
	/// btnの名前とそのbtnを押した際の処理を記入してください。btn名はボタンにButtonクラスがついているもののみ有効になります。
	/// </summary>
	/// <param name="btnName">Button name.</param>
	/// <param name="action">Action.</param>
	public void SetButtonFunc(string btnName, Action action)
	{
		// Transform.Find accepts a child name or a slash path under the error dialog; a null
		// result throws on .gameObject.
		GameObject buttonGO = _dialogErrorGO.transform.Find(btnName).gameObject;
		buttonGO.transform.SetParent(_dialogErrorGO.transform);
		Button _button = buttonGO.GetComponent<Button>();

		//ボタンにButtonクラスがなければ追加
		if(!_button)
		{
			_button = buttonGO.AddComponent<Button>();
		}


		//前のダイアログで登録した処理を外してから、buttonにクリックイベント
		_button.onClick.RemoveAllListeners();
		// Listeners from the previous use were just removed, so only this action runs; a null
		// action leaves the button clickable with no effect.
		_button.onClick.AddListener(()=>
			{
				if(action != null)
				{
					action();
				}
			});
	}



	//ニュエリのimageGenFuncを作成した際に処理が失敗した場合に生成されるダイアログ
	public void ShowDialogNurieClearImageGenFunc()
	{
		// GameObject.Find returns only active objects, so a DialogPinch that is already hidden is
		// skipped.
		GameObject pinchOverlayGO = GameObject.Find("DialogPinch");
		if(pinchOverlayGO)
		{
			pinchOverlayGO.SetActive(false);
		}

		NurieManager.IsCanTouchBlockParts = false;
		_dialogNurieClearImageGenFunc.SetActive(true);
	}


	//ゲームをクリア後に出てくる、ストーリー進捗をリセットするか、をきくダイアログの処理
	public void ShowResetDialogInStageClearFunc()
	{
		DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

		//btnを操作不能に
		NurieManager.IsCanTouchBlockParts = false;
		//出力
		_dialogResetDialogInStageClear.SetActive(true);

		Text clearTime = _dialogResetDialogInStageClear.transform.Find("clearTimeText").GetComponent<Text>();
		// The best time is truncated to whole seconds; for example, 125.7 becomes 125, which
		// TimeSpan prints as "00:02:05".
		int sec = (int)dataManager.GetStageClearBestTimeFunc(_nurieManager.NurieNum);
		clearTime.text = TimeSpan.FromSeconds(sec).ToString();

		Debug.Log("clearTime : " + sec);
	}


	/// <summary>
	/// Shows the setting dialog func.
	/// </summary>
	public void ShowSettingDialogFunc()
	{
		NurieManager.IsCanTouchBlockParts = false;
		// Also stops play time counting, looking up NurieManager again rather than using the
		// cached reference.
		GameObject.Find("NurieManager").GetComponent<NurieManager>().IsCountPlayTime = false;

		//出力
		_dialogSetting.SetActive(true);
	}
}
