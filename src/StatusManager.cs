/*
 * Lives for the whole session as one persistent object that holds static game state: scene names,
 * language, debug flags and gallery flags. Start and every resume launch CheckVersionFunc. That
 * coroutine fetches the server's version JSON, compares it with the app version and, when the
 * server is newer, builds an update dialog on the current scene's canvas. A separate public
 * coroutine fetches server time and runs one of two callbacks, depending on whether that time
 * falls inside the event window. SetCanvasAcceptValFunc fits a canvas to a camera and to the
 * screen's shape.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

using UnityEngine.UI;

public class StatusManager : MonoBehaviour
{

	public int StageNum = 0;	//現在のステージ番号

	public bool IsGameResetStart;		//ゲームが完了してるか

	[HideInInspector]
	public static bool IsInited = false;

	public static bool IsDebugDsp = false;
	public static bool IsDebugReadContactTxt = false;

	[HideInInspector] public static string OldScene;
	[HideInInspector] public static string NowScene;
	[HideInInspector] public static float TmpStageClearTime;
	[HideInInspector] public static float TmpStageClearBestTime;

	public static string LanguageStr;

	bool _isDevVerUpUrl;
	public static bool IsDevServerTimeUrl;


	/// <summary>
	/// Set only when an object named DataManager exists; the language value then comes from that
	/// object instead of the default.
	/// </summary>
	DataManager _dataManager;

	public static bool IsIPhoneX = false;

	public static bool IsDebugDailyBonus = true;
	public static bool IsDailyBonus = false;        //デイリーボーナス

	[Serializable]
	public class VersionJson
	{
		//　jsonファイルのitem変数名と一致させれれば使える
		public string version;
	}

	public static bool IsSpecialGallery = false;
	public static bool IsPremiumGallery = false;
	public static bool IsCaldevanGallery = false;
	public static bool IsBelledexGallery = false;

	public enum IsReleaseState { CLEAR = 1 }	//1が解放済

	string _serverURL = "http://203.0.113.10/game/unity/nurie/";
	string _serverTimeUrl;


	public static bool IsShowDialogColorEditAnnounce = false;


	public static DateTime BelledexStartDate = new DateTime(2018, 8, 10, 10, 0, 0);
	public static DateTime BelledexEndDate = new DateTime(2018, 10, 10, 14, 0, 0);



	void Start()
	{
		StageNum = 0;

		// Keeps this object, and the state it holds, alive across scene loads.
		DontDestroyOnLoad(gameObject);

		_isDevVerUpUrl = false;

		IsDevServerTimeUrl = false;						//ステータス内でのサーバー日時URL

		NowScene = SceneManager.GetActiveScene().name;
		// Start replaces the system-language value set in Awake with a fixed default, which
		// DataManager then overrides if that object is present.
		LanguageStr = "Japanese";
		GameObject dataMG = GameObject.Find("DataManager");
		if(dataMG)
		{
			_dataManager = dataMG.GetComponent<DataManager>();
			LanguageStr = _dataManager.GetLanguageFunc();
		}

		IsGameResetStart = false;

		// Debug mode is detected only in the Title scene, by finding an object named DEBUG_Root;
		// it sends the version check to the dev folder and the time request to the dev endpoint.
		if(NowScene == "Title")
		{
			//デバッグボタン表示時はDevURL
			GameObject debugBtn = GameObject.Find("DEBUG_Root");
			if(debugBtn)
			{
				_isDevVerUpUrl = true;

				IsDevServerTimeUrl = true;
			}
		}

		// Unity logging stays off unless that debug object was found.
		Debug.unityLogger.logEnabled = IsDevServerTimeUrl;


		StartCoroutine(CheckVersionFunc());


		IsInited = true;
	}


	/// <summary>
	/// Awake runs before Start, so other objects can read LanguageStr in their own Start; it begins
	/// as the system language name and is replaced by DataManager's value when that object exists.
	/// </summary>
	void Awake()
	{
		LanguageStr = Application.systemLanguage.ToString();
		GameObject dataMG = GameObject.Find("DataManager");
		if(dataMG)
		{
			_dataManager = dataMG.GetComponent<DataManager>();
			LanguageStr = _dataManager.GetLanguageFunc();
		}
	}


	void OnApplicationPause(bool pauseStatus)
	{
		// 復帰時
		if (pauseStatus == false)
		{
			LanguageStr = Application.systemLanguage.ToString();
			GameObject dataMG = GameObject.Find("DataManager");
			if(dataMG)
			{
				_dataManager = dataMG.GetComponent<DataManager>();
				LanguageStr = _dataManager.GetLanguageFunc();
			}


			// Stops every coroutine started on this component, such as a version check still
			// waiting for its reply, so checks do not pile up across resumes.
			StopAllCoroutines();
			StartCoroutine(CheckVersionFunc());
		}
	}






	void GenDailyBonusManagerGOFunc()
	{
		GameObject tmpDailyBonusManagirGO = new GameObject("DailyBonusManager");
		tmpDailyBonusManagirGO.AddComponent<DailyBonusManager>();
	}



	IEnumerator CheckVersionFunc()
	{
		// Waiting until the end of the frame lets the scene's objects exist before they are looked
		// up by name below.
		yield return new WaitForEndOfFrame();

		//デイリーボーナスマネージャーGame object 生成
		GameObject dailyManagerGO = GameObject.Find("DailyBonusManager");
		if (!dailyManagerGO)
		{
			GenDailyBonusManagerGOFunc();
		}


		//ダイアログ表示中は実行しない
		if(GameObject.Find("DialogVerUp"))
		{
			yield break;
		}



		if(NowScene == null)
		{
			NowScene = SceneManager.GetActiveScene().name;
		}

		//デバッグ時サーバーURLにdevを入れる
		string tmpDevUrlOption = string.Empty;

		if(_isDevVerUpUrl)
		{
			tmpDevUrlOption += "dev/";
		}


		//アプリバージョン
		string appVerStr = Application.version;

		//ファイル名
		string url = "version_android.json";

		//サーバに置いた最新バージョン情報と比較して違っていたらダイアログ表示
		WWW www = new WWW(_serverURL + tmpDevUrlOption + url + "?" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 100));

		while (!www.isDone)
		{
			yield return null;
		}

		//エラーがない場合
		if (www.error == null)
		{
			// Jsonから変換する
			VersionJson tmpJsonData = JsonUtility.FromJson<VersionJson>(www.text);


			//アプリの基礎データ------------------------------
			string[] tmpOldVerAry = appVerStr.Split('.');
			// Both version strings need at least three dot-separated integer parts; fewer parts or
			// non-numeric text throws here.
			int oldToshiVal = Convert.ToInt32(tmpOldVerAry[0]);
			int oldIchiVal = Convert.ToInt32(tmpOldVerAry[1]);
			int oldHasuVal = Convert.ToInt32(tmpOldVerAry[2]);

			//サーバーの基礎データ------------------------------
			string[] tmpNewVerAry = tmpJsonData.version.Split('.');
			int newToshiVal = Convert.ToInt32(tmpNewVerAry[0]);
			int newIchiVal = Convert.ToInt32(tmpNewVerAry[1]);
			int newHasuVal = Convert.ToInt32(tmpNewVerAry[2]);



			// Each version is folded into one number, two digits a part. For example, app 1.2.3 gives
			// 10203 and server 1.3.0 gives 10300, so 10203 < 10300 shows the dialog; because the middle
			// part rose from 2 to 3, it is also a forced update.
			int appVerNum = (oldToshiVal * 10000) + (oldIchiVal * 100) + (oldHasuVal);
			int newVerNum = (newToshiVal * 10000) + (newIchiVal * 100) + (newHasuVal);

			//バージョンが違ったらダイアログ表示
			if (appVerNum < newVerNum)
			{
				//年 or 位置のが違ったら強制アップデート（ダイアログ閉じない）
				bool isForceUpdate = false;
				if((oldToshiVal < newToshiVal) ||	//新年(2.0.0 -> 3.0.0)
				   (oldIchiVal < newIchiVal))	//新１位置(2.1.0 -> 2.9.0)
				{
					isForceUpdate = true;
				}

				// The dialog is parented to a canvas object chosen per scene and found by name;
				// Title and any scene not listed use titleCanvas.
				string tmpTagNameStr = "titleCanvas";


				if(NowScene == "SelectStage")
				{
					tmpTagNameStr = "bgCanvas";
				}
				else if(NowScene == "Tutorial")
				{
					tmpTagNameStr = "bgCanvas";
				}
				else if(NowScene == "Game")
				{
					tmpTagNameStr = "ToolCanvas";
				}

			
				GameObject tmpObj = GameObject.Find(tmpTagNameStr);


				//ダイアログプレハブの指定
				GameObject dialogGO = Instantiate(Resources.Load<GameObject>("DialogErrorPrefab"));

				dialogGO.SetActive(true);
				dialogGO.transform.SetParent(tmpObj.transform);

				dialogGO.name = "DialogVerUp";

				// Position and scale are set after parenting, so they are relative to the chosen
				// canvas.
				dialogGO.transform.localPosition = new Vector3(0, 216.0f, 0);
				dialogGO.transform.localScale = Vector3.one;


				//タイトルテキストの変更
				dialogGO.transform.Find("Text").GetComponent<Text>().text = "新しいバージョンがリリースされました。\nバージョンアップしてください。";
				// Japanese text is the default; English is shown whenever the stored language is
				// not Japanese.
				if (LanguageStr != SystemLanguage.Japanese.ToString())
				{
					dialogGO.transform.Find("Text").GetComponent<Text>().text = "A new version has been released.\nPlease upgrade your version.";
				}


				//ダイアログ-OKボタンにストアを開くスクリプトを与える
				dialogGO.transform.Find("btnOK").GetComponent<Button>().onClick.AddListener(() =>
				{
					string tmpUrlStr = "https://play.google.com/store/apps/details?id=com.example.game.nuriepuzzle";

					Application.OpenURL(tmpUrlStr);
				});



				// A forced update hides the close button and leaves only the store button, so the
				// dialog cannot be dismissed. Otherwise, closing destroys the dialog, which lets a
				// later check show it again.
				if(isForceUpdate)
				{
					dialogGO.transform.Find("btnClose").gameObject.SetActive(false);
				}
				else
				{
					//ダイアログ-閉じるボタンにダイアログを閉じるスクリプトを与える
					dialogGO.transform.Find("btnClose").GetComponent<Button>().onClick.AddListener(() =>
					{
						Destroy(dialogGO);
					});
				}
			}
		}
	}






	/// <summary>
	/// Runs action when server time is inside the event window and action2 otherwise; after a
	/// 5-second timeout or a request error, neither callback is called.
	/// </summary>
	public IEnumerator IsPeriodBelledexCollaboFunc(Action action, Action action2 = null)
	{
		//リリースPC
		_serverTimeUrl = "https://api.example/appli/api/release/time.php?" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 100);

		
		GameObject debugBtn = GameObject.Find("DEBUG_Root");
		// The dev endpoint is used when the status flag is set or when the debug object exists in
		// the current scene.
		if(IsDevServerTimeUrl || (bool)debugBtn)
		{
			_serverTimeUrl = "https://api.example/appli/api/dev/time.php?" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0, 100);
		}


		float delta = 0f;
		WWW www = new WWW(_serverTimeUrl);

		while (!www.isDone)
		{
			delta += Time.deltaTime;

			if(5.0f < delta)
			{
				//時刻取得タイムアウト
				yield break;
			}

			yield return null;
		}
		
		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.Log("error : " + www.error);
			yield break;
		}
		
		//サーバーから取得した時間
		int hourNum = 9;
		
		if (LanguageStr != Application.systemLanguage.ToString())
		{
			hourNum = 0;
		}
		
		DateTime tmpStartD = new DateTime(1970, 1, 1, hourNum, 0, 0, 0, DateTimeKind.Local);
		DateTime nowTime = tmpStartD.AddSeconds(Convert.ToDouble(www.text));
		
		Debug.LogWarning("nowTime : " + nowTime);
		Debug.LogWarning("BelledexStartDate : " + BelledexStartDate);
		Debug.LogWarning("BelledexEndDate : " + BelledexEndDate);
		
		if ((nowTime >= BelledexStartDate) &&
		    (nowTime < BelledexEndDate))
		{
			Debug.Log("すみっこ　期間中----------");
			
			if(action != null)
			{
				action();
			}
		}
		else
		{
			Debug.Log("すみっこ　no    期間中----------");
			
			if(action2 != null)
			{
				action2();
			}
		}
		
		
	}
	
	
	
	
	//Canvasの合わせるカメラを指定して貰って調整も行う
	public void SetCanvasAcceptValFunc(Canvas canvas, Camera camera)
	{
		// Uses the camera passed in, or the object named Main Camera when none is given; the
		// canvas must carry a CanvasScaler.
		if(camera)
		{
			canvas.worldCamera = camera;
		}
		else
		{
			Camera mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
			canvas.worldCamera = mainCamera;
		}
		
		canvas.planeDistance = 1.0f;
		
		CanvasScaler tmpCanScaler = canvas.GetComponent<CanvasScaler>();
		
		// Height over width decides what the scaler matches. A 1920x1080 portrait screen gives
		// about 1.78, which is above 1.65, so width is matched (0); 1280x800 gives 1.6, so height
		// is matched (1).
		float tmpWH = (float)Screen.height / (float)Screen.width;
		
		if(tmpWH > 1.65f)
		{
			//Dog Miniがこちら
			tmpCanScaler.matchWidthOrHeight = 0;
		}
		else
		{
			//TAB3がこちら
			tmpCanScaler.matchWidthOrHeight = 1;
		}
	}
	
	
}
