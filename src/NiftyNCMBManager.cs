// ニフティクラウド mobile backend（NCMB）の窓口。シーン上の GameObject "NiftyNCMBManager" に付ける。
// ID/パスワードでの会員登録・ログイン・自動ログイン・ログアウト、プッシュ通知の設定、
// セーブデータ（インク、クリア、アンロック、デイリーボーナス）のサーバー保存と復元を受け持つ。
// 自動ログイン用の ID/PW は DataManager に保存する。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using NCMB;

/// <summary>
/// Keeps the player's account and save data in step with the NCMB backend. Sign-up, login and
/// logout go through NCMBUser and store or clear the auto-login ID/PW in DataManager, which
/// AutoNormalLoginFunc later reads back. SaveDataForServerFunc copies DataManager values into
/// fields of the current user and saves them. RecoveryDataFromServerFunc fetches those fields and
/// writes them back into DataManager. The coroutines turn each NCMB callback into a wait: the
/// callback sets a captured isEnd flag that WaitServerFunc polls each frame for up to
/// SERVER_TIME_OUT seconds.
/// </summary>
public class NiftyNCMBManager : MonoBehaviour
{
	//自動ログイン失敗時のダイアログ
	[SerializeField] private DialogLoginError _dialogLoginError;
	//ログアウト完了ダイアログ
	[SerializeField] private DialogLogout _dialogLogout;

	/// <summary>
	/// Filled lazily from the active scene object named "DataManager"; it stays null while none
	/// exists, which is why the callbacks check it before use.
	/// </summary>
	private DataManager _dataManager;

	//サーバー応答の待ち時間（秒）
	private const float SERVER_TIME_OUT = 10f;

	//サーバーに保存するキー
	private const string KEY_INK = "inkValue";
	/// <summary>
	/// Server field holding a dictionary keyed by the nurie number as a string, each value being
	/// one GetNurieClearDataFunc dictionary.
	/// </summary>
	private const string KEY_NURIE_CLEAR = "nurieClearData";
	/// <summary>
	/// Server field holding PREMIUM_GALLERY_NUM ints; index 0 is gallery 1.
	/// </summary>
	private const string KEY_UNLOCK_PREMIUM = "unLockPremiumGallery";
	/// <summary>
	/// Server field holding the nurie numbers of the unlocked special nurie, not flags.
	/// </summary>
	private const string KEY_UNLOCK_SPECIAL = "unLockSpecialNurie";
	private const string KEY_DAILY_SHEET = "dailyBonusSheetNum";
	/// <summary>
	/// Stamp count for the sheet stored under KEY_DAILY_SHEET.
	/// </summary>
	private const string KEY_DAILY_STAMP = "dailyBonusStampNum";

	//プレミアムギャラリーの数
	private const int PREMIUM_GALLERY_NUM = 9;

	//ギャラリーごとのぬりえ番号（最初と最後）
	private readonly int[][] _nurieNumRangeArr = new int[][]
	{
		new int[]{1, 170},			//通常
		new int[]{10001, 10083},	//スペシャル
		new int[]{20001, 20090},	//プレミアム
		new int[]{30001, 30001},
		new int[]{40001, 40010},
		new int[]{50001, 50010},
		new int[]{60001, 60010},	//コラボ
	};

	//------------------------------------------------------------------------
	//	ID・パスワードのチェック：半角英数 8～12文字
	//------------------------------------------------------------------------
	public bool CheckRegexAndLengthStringFunc(string str)
	{
		if(string.IsNullOrEmpty(str))
		{
			return false;
		}
		// The anchors make the whole string match: "abc12345" (8) passes, "abc1234" (7) fails, and
		// "abc_1234" fails on the underscore.
		return Regex.IsMatch(str, "^[a-zA-Z0-9]{8,12}$");
	}

	//------------------------------------------------------------------------
	//	会員登録：今のセーブデータも一緒に登録する
	//------------------------------------------------------------------------
	public void NormalSignUpFunc(string id, string pw, Action<NCMBException> callback)
	{
		// No waiting here: if DataManager is not found yet, the account is created without save
		// data and no auto-login ID/PW is stored.
		GetDataManagerCompFunc();

		NCMBUser user = new NCMBUser();
		user.UserName = id;
		user.Password = pw;

		if(_dataManager)
		{
			// Attaching the device data as user fields lets the sign-up request create the account
			// and its save data together.
			SetAllDataFunc(user);
		}

		user.SignUpAsync((NCMBException e) =>
		{
			if(e == null)
			{
				Debug.Log("会員登録成功 : " + id);
				//自動ログイン用に保存
				if(_dataManager)
				{
					_dataManager.SetAutoNormalLoginIDPWFunc(id, pw);
					// The sign-up already carried the save data, so it counts as a server save.
					_dataManager.SetSaveForServerDateTimeFunc(DateTime.Now);
				}
			}
			else
			{
				Debug.LogWarning("会員登録失敗 : " + e.ErrorCode);
			}

			if(callback != null)
			{
				// Called on both paths, with null on success and the exception on failure.
				callback(e);
			}
		});
	}

	//------------------------------------------------------------------------
	//	ログイン
	//------------------------------------------------------------------------
	public void NormalLoginFunc(string id, string pw, Action<NCMBException> callback)
	{
		GetDataManagerCompFunc();

		// Login leaves the device save data alone; restoring it is RecoveryDataFromServerFunc's
		// job.
		NCMBUser.LogInAsync(id, pw, (NCMBException e) =>
		{
			if(e == null)
			{
				Debug.Log("ログイン成功 : " + id);
				//自動ログイン用に保存
				if(_dataManager)
				{
					_dataManager.SetAutoNormalLoginIDPWFunc(id, pw);
				}
			}
			else
			{
				Debug.LogWarning("ログイン失敗 : " + e.ErrorCode);
			}

			if(callback != null)
			{
				callback(e);
			}
		});
	}

	//------------------------------------------------------------------------
	//	自動ログイン：保存しておいた ID/PW でログインしなおす（アプリ復帰時）
	//------------------------------------------------------------------------
	public IEnumerator AutoNormalLoginFunc(Action callback)
	{
		// Waits frame by frame until DataManager exists, so _dataManager is not null from here on.
		yield return StartCoroutine(GetDataManagerFunc());

		string[] idpwArr = _dataManager.GetAutoNormalLoginIDPWFunc();

		//会員登録していない
		if(string.IsNullOrEmpty(idpwArr[0]) || string.IsNullOrEmpty(idpwArr[1]))
		{
			if(callback != null)
			{
				callback();
			}
			yield break;
		}

		//同じIDでログイン済み
		if(NCMBUser.CurrentUser != null && NCMBUser.CurrentUser.UserName == idpwArr[0])
		{
			if(callback != null)
			{
				callback();
			}
			yield break;
		}

		// Both locals are written by the NCMB callback and read by this coroutine, so the
		// remaining steps run in the coroutine rather than inside the callback.
		bool isEnd = false;
		NCMBException error = null;
		NCMBUser.LogInAsync(idpwArr[0], idpwArr[1], (NCMBException e) =>
		{
			error = e;
			isEnd = true;
		});

		yield return StartCoroutine(WaitServerFunc(() => isEnd));
		// isEnd is still false here only when the wait ran out after about SERVER_TIME_OUT
		// seconds.
		if(!isEnd)
		{
			Debug.LogWarning("自動ログイン タイムアウト");
			yield break;
		}

		if(error != null)
		{
			Debug.LogWarning("自動ログイン失敗 : " + error.ErrorCode);
			if(_dialogLoginError)
			{
				_dialogLoginError.ShowErrorDialogFunc(error.ErrorCode);
			}
			yield break;
		}

		Debug.Log("自動ログイン成功 : " + idpwArr[0]);
		if(callback != null)
		{
			callback();
		}
	}

	//------------------------------------------------------------------------
	//	ログアウト：自動ログイン用の ID/PW も消す
	//------------------------------------------------------------------------
	public void NormalLogoutFunc()
	{
		GetDataManagerCompFunc();

		// The stored ID/PW are cleared only when logout succeeds; after a failure they stay, so
		// auto-login can still use them.
		NCMBUser.LogOutAsync((NCMBException e) =>
		{
			if(e != null)
			{
				Debug.LogWarning("ログアウト失敗 : " + e.ErrorCode);
				if(_dialogLoginError)
				{
					_dialogLoginError.ShowErrorDialogFunc(e.ErrorCode);
				}
				return;
			}

			Debug.Log("ログアウト");
			if(_dataManager)
			{
				_dataManager.SetAutoNormalLoginIDPWFunc(string.Empty, string.Empty);
			}
			if(_dialogLogout)
			{
				_dialogLogout.ShowDialogLogoutFunc();
			}
		});
	}

	//------------------------------------------------------------------------
	//	プッシュ通知の ON/OFF
	//------------------------------------------------------------------------
	public void SetPushNotificationFunc(bool isUse)
	{
		GetDataManagerCompFunc();

		// Only stored locally; no server request is made here.
		_dataManager.SetUsePushFunc(isUse);
		Debug.Log("SetPushNotificationFunc : " + isUse);
	}

	//------------------------------------------------------------------------
	//	サーバーにセーブデータを保存（ログイン中のみ）
	//	gameClear : そのぬりえのクリア情報 / unLockPremiumGallery : プレミアムギャラリーの解放 / allData : 全部
	//------------------------------------------------------------------------
	public IEnumerator SaveDataForServerFunc(string saveType, int nurieNum = -1)
	{
		// Without a logged-in user the coroutine ends at once and nothing is touched.
		NCMBUser user = NCMBUser.CurrentUser;
		if(user == null)
		{
			Debug.Log("SaveDataForServerFunc 未ログイン : " + saveType);
			yield break;
		}

		yield return StartCoroutine(GetDataManagerFunc());

		// "gameClear" with a number merges one entry into the cached server dictionary, e.g.
		// nurieNum 25 replaces only key "25". Any other saveType, and "gameClear" with the default
		// -1, falls through to the full SetAllDataFunc.
		if(saveType == "gameClear" && nurieNum > 0)
		{
			Dictionary<string, object> nurieClearDic = GetNurieClearDicFunc(user);
			nurieClearDic[nurieNum.ToString()] = GetNurieClearDataFunc(nurieNum);
			user[KEY_NURIE_CLEAR] = nurieClearDic;
		}
		else if(saveType == "unLockPremiumGallery")
		{
			user[KEY_UNLOCK_PREMIUM] = GetUnLockPremiumGalleryListFunc();
		}
		else
		{
			SetAllDataFunc(user);
		}

		//インクはどの保存でも送る
		user[KEY_INK] = _dataManager.GetTotalInkNumFunc();

		bool isEnd = false;
		NCMBException error = null;
		user.SaveAsync((NCMBException e) =>
		{
			error = e;
			isEnd = true;
		});

		yield return StartCoroutine(WaitServerFunc(() => isEnd));
		if(!isEnd)
		{
			Debug.LogWarning("SaveDataForServerFunc タイムアウト : " + saveType);
			yield break;
		}

		if(error != null)
		{
			Debug.LogWarning("SaveDataForServerFunc 失敗 : " + error.ErrorCode);
			yield break;
		}

		// The save time is recorded only after a successful save.
		_dataManager.SetSaveForServerDateTimeFunc(DateTime.Now);
		Debug.Log("SaveDataForServerFunc 保存完了 : " + saveType + " " + nurieNum);
	}

	//------------------------------------------------------------------------
	//	サーバーのセーブデータで端末のデータを上書き（引き継ぎ）
	//------------------------------------------------------------------------
	public IEnumerator RecoveryDataFromServerFunc(Action callback)
	{
		NCMBUser user = NCMBUser.CurrentUser;
		if(user == null)
		{
			Debug.Log("RecoveryDataFromServerFunc 未ログイン");
			yield break;
		}

		yield return StartCoroutine(GetDataManagerFunc());

		//最新のデータを取得
		bool isEnd = false;
		NCMBException error = null;
		// Fetching first makes the fields read below come from the server rather than from the
		// local copy of the user.
		user.FetchAsync((NCMBException e) =>
		{
			error = e;
			isEnd = true;
		});

		yield return StartCoroutine(WaitServerFunc(() => isEnd));
		if(!isEnd)
		{
			Debug.LogWarning("RecoveryDataFromServerFunc タイムアウト");
			yield break;
		}

		if(error != null)
		{
			Debug.LogWarning("RecoveryDataFromServerFunc 失敗 : " + error.ErrorCode);
			if(_dialogLoginError)
			{
				_dialogLoginError.ShowErrorDialogFunc(error.ErrorCode);
			}
			yield break;
		}

		// Every save writes inkValue, so its absence means this account has never saved, and the
		// device data is left unchanged.
		if(!user.ContainsKey(KEY_INK))
		{
			Debug.Log("RecoveryDataFromServerFunc サーバーにデータなし");
			yield break;
		}

		//インク
		_dataManager.SetTotalInkNumFunc(Convert.ToInt32(user[KEY_INK]));

		//ぬりえのクリア情報
		Dictionary<string, object> nurieClearDic = GetNurieClearDicFunc(user);
		foreach(KeyValuePair<string, object> pair in nurieClearDic)
		{
			// A value that is not a Dictionary<string, object> becomes null and is skipped by
			// RecoveryNurieClearDataFunc.
			RecoveryNurieClearDataFunc(Convert.ToInt32(pair.Key), pair.Value as Dictionary<string, object>);
		}

		//プレミアムギャラリー
		if(user.ContainsKey(KEY_UNLOCK_PREMIUM))
		{
			IList premiumList = user[KEY_UNLOCK_PREMIUM] as IList;
			for(int i = 0; premiumList != null && i < premiumList.Count; i++)
			{
				int state = Convert.ToInt32(premiumList[i]);
				// Only nonzero states are written, so a gallery unlocked on this device is not
				// locked again; i + 1 because index 0 is gallery 1.
				if(state != 0)
				{
					_dataManager.SetUnLockPremiumGalleryNum(i + 1, state);
				}
			}
		}

		//スペシャルぬりえ
		if(user.ContainsKey(KEY_UNLOCK_SPECIAL))
		{
			IList specialList = user[KEY_UNLOCK_SPECIAL] as IList;
			for(int i = 0; specialList != null && i < specialList.Count; i++)
			{
				// Each listed nurie number is marked unlocked with 1.
				_dataManager.SetUnLockSpecialNurieNum(Convert.ToInt32(specialList[i]), 1);
			}
		}

		//デイリーボーナス
		if(user.ContainsKey(KEY_DAILY_SHEET) && user.ContainsKey(KEY_DAILY_STAMP))
		{
			// Both keys must be present; the stored and the displayed sheet/stamp values get the
			// same numbers.
			int sheetNum = Convert.ToInt32(user[KEY_DAILY_SHEET]);
			int stampNum = Convert.ToInt32(user[KEY_DAILY_STAMP]);
			_dataManager.SetDailyBonusSheetNumFunc(sheetNum);
			_dataManager.SetDailyBonusStampNumFunc(sheetNum, stampNum);
			_dataManager.SetDspDailyBonusSheetNumFunc(sheetNum);
			_dataManager.SetDspDailyBonusStampNumFunc(sheetNum, stampNum);
		}

		//タイトルのインク表示を更新
		GameObject inkManagerGO = GameObject.Find("inkManager");
		if(inkManagerGO)
		{
			// Refreshes the ink display only when an active "inkManager" object is in the scene.
			inkManagerGO.GetComponent<InkManager>().UpdateInkNumFunc();
		}

		Debug.Log("RecoveryDataFromServerFunc 復元完了");
		if(callback != null)
		{
			callback();
		}
	}

	//------------------------------------------------------------------------
	//	サーバーの古いデータを消して、今のデータで上書き
	//------------------------------------------------------------------------
	public void InitCurrentUserServerDataFunc()
	{
		// StopAllCoroutines stops every coroutine started on this component, including a running
		// save or recovery, before this full save starts.
		StopAllCoroutines();
		StartCoroutine(SaveDataForServerFunc("allData"));
	}

	//------------------------------------------------------------------------
	//	端末の全データをユーザーにセット（クリア情報は作り直すので古いものは残らない）
	//------------------------------------------------------------------------
	void SetAllDataFunc(NCMBUser user)
	{
		// Built anew each time, so entries for nurie that no longer qualify on the device drop out
		// of the server data when it is assigned.
		Dictionary<string, object> nurieClearDic = new Dictionary<string, object>();
		List<int> specialList = new List<int>();
		for(int i = 0; i < _nurieNumRangeArr.Length; i++)
		{
			// Ranges are inclusive: {30001, 30001} covers one nurie, and the seven ranges cover
			// 374 numbers in all.
			for(int nurieNum = _nurieNumRangeArr[i][0]; nurieNum <= _nurieNumRangeArr[i][1]; nurieNum++)
			{
				// A nurie gets an entry when it is cleared or its color edit is unlocked, even if
				// not cleared.
				if(_dataManager.GetIsStageClearFunc(nurieNum) == 1 || _dataManager.GetUnLockColorEditNurieNum(nurieNum))
				{
					nurieClearDic[nurieNum.ToString()] = GetNurieClearDataFunc(nurieNum);
				}
				//10001 は最初から解放済み
				if(nurieNum > 10001 && nurieNum < 20000 && _dataManager.GetUnLockSpecialNurieNum(nurieNum))
				{
					specialList.Add(nurieNum);
				}
			}
		}
		user[KEY_NURIE_CLEAR] = nurieClearDic;
		user[KEY_UNLOCK_SPECIAL] = specialList;
		user[KEY_UNLOCK_PREMIUM] = GetUnLockPremiumGalleryListFunc();

		int sheetNum = _dataManager.GetDailyBonusSheetNumFunc();
		user[KEY_DAILY_SHEET] = sheetNum;
		// The stamp count belongs to the sheet number read just above.
		user[KEY_DAILY_STAMP] = _dataManager.GetDailyBonusStampNumFunc(sheetNum);
		user[KEY_INK] = _dataManager.GetTotalInkNumFunc();
	}

	//ぬりえ１枚分のクリア情報
	Dictionary<string, object> GetNurieClearDataFunc(int nurieNum)
	{
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic["isStageClear"] = _dataManager.GetIsStageClearFunc(nurieNum);
		dic["clearColorNumStr"] = _dataManager.GetStageClearBlockPartsColorFunc(nurieNum);
		dic["clearTime"] = _dataManager.GetStageClearTimeFunc(nurieNum);
		dic["bestTime"] = _dataManager.GetStageClearBestTimeFunc(nurieNum);
		// Booleans are sent as 1/0, which RecoveryNurieClearDataFunc compares against 1.
		dic["unLockColorEdit"] = _dataManager.GetUnLockColorEditNurieNum(nurieNum) ? 1 : 0;
		dic["dspColorEdit"] = _dataManager.GetIsDspColorEditModeFunc(nurieNum) ? 1 : 0;
		return dic;
	}

	//ぬりえ１枚分のクリア情報を端末に戻す。完成画像が端末にないときは、ぬりえ画面で作り直せるようにする
	void RecoveryNurieClearDataFunc(int nurieNum, Dictionary<string, object> dic)
	{
		if(dic == null)
		{
			return;
		}

		// Unlock flags are restored before the clear check, so they come back even for a nurie
		// that is not cleared.
		if(dic.ContainsKey("unLockColorEdit") && Convert.ToInt32(dic["unLockColorEdit"]) == 1)
		{
			_dataManager.SetUnLockColorEditNurieNum(nurieNum, 1);
		}
		if(dic.ContainsKey("dspColorEdit") && Convert.ToInt32(dic["dspColorEdit"]) == 1)
		{
			_dataManager.SetIsDspColorEditModeFunc(nurieNum, 1);
		}

		// Clear time, best time and colors are restored only for a cleared nurie.
		if(!dic.ContainsKey("isStageClear") || Convert.ToInt32(dic["isStageClear"]) != 1)
		{
			return;
		}

		// A missing or non-string value leaves this empty or null, which skips the color and image
		// steps below.
		string colorNumStr = dic.ContainsKey("clearColorNumStr") ? dic["clearColorNumStr"] as string : string.Empty;

		_dataManager.SetIsStageClearFunc(nurieNum, 1);
		if(dic.ContainsKey("clearTime"))
		{
			_dataManager.SetStageClearTimeFunc(nurieNum, Convert.ToSingle(dic["clearTime"]));
		}
		if(dic.ContainsKey("bestTime"))
		{
			_dataManager.SetStageClearBestTimeFunc(nurieNum, Convert.ToSingle(dic["bestTime"]));
		}

		if(!string.IsNullOrEmpty(colorNumStr))
		{
			_dataManager.SetStageClearBlockPartsColorFunc(nurieNum, colorNumStr);

			// For nurieNum 25 this is persistentDataPath + "/nurieClearImg25.png".
			string nurieClearImgPath = Application.persistentDataPath + "/nurieClearImg" + nurieNum + ".png";
			if(!File.Exists(nurieClearImgPath))
			{
				_dataManager.SetCanRecoveryNurieClearImageGenFunc(nurieNum, 1);
			}
		}
	}

	//プレミアムギャラリーの解放状態（1番から順に）
	List<int> GetUnLockPremiumGalleryListFunc()
	{
		List<int> list = new List<int>();
		// Nine entries in gallery order: index i - 1 holds gallery i.
		for(int i = 1; i <= PREMIUM_GALLERY_NUM; i++)
		{
			list.Add(_dataManager.GetUnLockPremiumGalleryNum(i));
		}
		return list;
	}

	//サーバーのクリア情報（ぬりえ番号 → 情報）
	Dictionary<string, object> GetNurieClearDicFunc(NCMBUser user)
	{
		Dictionary<string, object> dic = null;
		if(user.ContainsKey(KEY_NURIE_CLEAR))
		{
			// The as cast gives null when the stored value is not that dictionary type, and an
			// empty dictionary replaces it below.
			dic = user[KEY_NURIE_CLEAR] as Dictionary<string, object>;
		}
		if(dic == null)
		{
			dic = new Dictionary<string, object>();
		}
		return dic;
	}

	void GetDataManagerCompFunc()
	{
		// Unity's null check is also true for a destroyed component, so a new lookup happens then
		// as well.
		if(!_dataManager)
		{
			GameObject dataManagerGO = GameObject.Find("DataManager");
			if(dataManagerGO)
			{
				_dataManager = dataManagerGO.GetComponent<DataManager>();
			}
		}
	}

	//	NCMB の応答を待つ（SERVER_TIME_OUT 秒まで）
	IEnumerator WaitServerFunc(Func<bool> isEndFunc)
	{
		float deltaTime = 0f;
		// Adds each frame's Time.deltaTime and stops once the flag is set or the sum exceeds 10 s;
		// at 60 fps that is about 600 frames.
		while(!isEndFunc() && deltaTime <= SERVER_TIME_OUT)
		{
			deltaTime += Time.deltaTime;
			yield return null;
		}
	}

	IEnumerator GetDataManagerFunc()
	{
		GetDataManagerCompFunc();
		// Polls once a frame with no time limit until the object is found.
		while(!_dataManager)
		{
			yield return null;
			GetDataManagerCompFunc();
		}
	}
}
