/*
 * Handles URLs that open the app. OnOpenUrl unescapes the URL and, when it contains a particular
 * scheme string, unlocks a collaboration gallery. The unlock flag lives in DataManager, so the
 * unlock dialog appears only the first time. The object persists across scenes, and its debug Text
 * appears only when StatusManager.IsDevServerTimeUrl is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UrlReceiver : MonoBehaviour
{
	[SerializeField] Text _textResult = null;

	void Awake()
	{
	}
	// Use this for initialization
	void Start()
	{
		DontDestroyOnLoad(gameObject);

		// 取得結果コールバック制御テスト表示用
		if (_textResult)
		{
			_textResult.gameObject.SetActive(StatusManager.IsDevServerTimeUrl);
		}
	}

	// 他アプリから起動された場合に呼ばれる(UrlReceiver.javaから)
	void OnOpenUrl(string callbackData)
	{
		Debug.Log("OnOpenUrl callbackData : " + callbackData);

		if (!string.IsNullOrEmpty(callbackData))
		{
			//　デコード後のクエリ情報の取得
			callbackData = Uri.UnescapeDataString(callbackData);

			Debug.Log("2 OnOpenUrl callbackData : " + callbackData);
			if (callbackData.Contains("nuriepuzzle://belledexcollaboration2"))
			{
				// すみっこ限定系のURLスキーマをご帰っている場合
				UnlockBelledexGalleryFunc();
			}

			// iOSはスキームをSchemeHandler.csから、
			//　「://」で渡されて来るので、
			//　「/」に変更する
			callbackData = callbackData.Replace("://", "/");

			//　受け取った値を文字列リストに変換
			var scheme = callbackData.Split('/');

			//　コールバック表示
			// デバッグメッセージを表示
			if (_textResult && _textResult.IsActive())
			{
				_textResult.text = "callbackData  : " + scheme[0] + ", " + scheme[1];
			}
		}
	}

	// ゲーム内の特定のギャラリーを解放
	void UnlockBelledexGalleryFunc()
	{
		var dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

		// 既に解放済みの場合は処理しない
		if (dataManager.GetBelledexUnlockGalleryFunc2())
		{
			return;
		}

		// ギャラリー達成・解放フラグをONに変更する
		dataManager.SetBelledexUnlockGalleryFunc2(true);

		var unlockDialogPref = Resources.Load<GameObject>("Belledex/DialogUnlockBelledex");
		// The dialog is instantiated without a parent, then reset to the origin at unit scale and
		// activated.
		var dialogUnlockGO = Instantiate(unlockDialogPref);

		dialogUnlockGO.transform.localPosition = Vector3.zero;
		dialogUnlockGO.transform.localScale = Vector3.one;
		dialogUnlockGO.SetActive(true);
	}
}
