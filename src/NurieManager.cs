/*
 * Runs one coloring-page session in the Game scene. Start finds the scene-wide managers and checks
 * that the page's saved data can be read. It then starts a coroutine that loads the block-contact
 * text and the color list, from a dev server in debug mode or from a downloaded asset bundle
 * otherwise. After NurieSetParts builds the page, InitFunc collects the numbered blocks and their
 * outlines, then restores a finished picture, offers a reset for a cleared page, or starts the
 * play timer. Update saves play time and runs the tap blink effects; clearing ends in
 * GameClearFunc, which hands off to GameClearManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BitBenderGames;
using DG.Tweening;
using SA.Analytics.Google;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//--------------------------
// ゲームメインのマネージャー
//--------------------------
public class NurieManager : MonoBehaviour
{
	/// <summary>
	/// Set true by GameClearFunc and false by InitFunc; ResetContentScaleAndPosFunc reads it to
	/// lock the camera after a clear.
	/// </summary>
	public bool IsGameClear;
	public bool GenNurieScreenW;
	/// <summary>
	/// Never written in this class; Update copies it into _debugIsInDrawArea each frame so the
	/// value shows in the inspector.
	/// </summary>
	public static bool IsInDrawArea;
	/// <summary>
	/// Static, so the value outlives this instance. Start, the error dialogs, the recovery path and
	/// browse mode clear it; InitFunc and ResetStageDataFunc set it.
	/// </summary>
	public static bool IsCanTouchBlockParts = false;

	private Color _premiumColor = new Color(195/255.0f, 192/255.0f, 63/255.0f, 1);
	[SerializeField] private bool _debugIsInDrawArea;
	/// <summary>
	/// Update adds frame time to _playTime only while this is true; GameClearFunc clears it before
	/// the final time is handed on.
	/// </summary>
	public bool IsCountPlayTime;

	// 塗り絵の番号を生成時にセットできるように
	[SerializeField] private int _nurieNum;
	/// <summary>
	/// The page number goes into every asset bundle name, ES2 path and DataManager key used here.
	/// Start replaces the inspector value with the last played stage when the previous scene was
	/// SelectStage or Title.
	/// </summary>
	public int NurieNum {
		get { return _nurieNum; }
		set { _nurieNum = value; }
	}

	/// <summary>
	/// Filled from the saved playing status in InitFunc, where only a stored 1 gives true.
	/// </summary>
	public bool _isPlaying;

	private StatusManager _statusManager;
	private DataManager _dataManager;
	/// <summary>
	/// Only its length is used here: it sets how many progress-color slots (numbered from 1)
	/// IsEs2FileBrokenFunc tries to read.
	/// </summary>
	[SerializeField] private GameObject[] _nuriePartsArr;
	[SerializeField] private GameObject _nuriePartsRoot;

	private NurieJudegeManager _judeManager;
	private NurieHintCntManager _hintCntManager;
	private GameClearManager _gameClearManager;

	private NurieSetParts _nurieSetParts;
	private NurieJudegeManager _nurieJudgeManager;
	private NurieLineManager _nurieLineManager;
	private ParticleManager _particleManager;
	private DialogManager _dialogManager;

	// アクティブの塗り絵のブロックパーツ
	[SerializeField] private GameObject[] _childBlockPartsGOArr;
	// アクティブの塗り絵のブロックパーツのライン
	[SerializeField] private GameObject[] _childLineGOArr;

	private NuriePutColorManager _nuriePutColorManager;

	private NurieLoadAssetBundle _nurieLoadAssetBundle;
	[SerializeField] private GameObject _nowLoadingGO;

	[SerializeField] private Camera _nurieCamera;
	/// <summary>
	/// Camera position and size are captured in InitFunc, before the player can pan or zoom, and
	/// restored by ResetContentScaleAndPosFunc.
	/// </summary>
	private Vector3 _defCameraVector3;
	private float _defCameraSize;
	/// <summary>
	/// Play time in seconds, resumed from saved data. The value -1 marks a picture rebuilt by
	/// RecoveryNurieClearImageGenFunc, so GameClearFunc skips the particles and the clear sound.
	/// </summary>
	[SerializeField] private float _playTime;
	/// <summary>
	/// Counts seconds since the last save of play time; Update resets it after each save.
	/// </summary>
	private float _waitDeltaTime;
	private SoundManager _soundManager;

	// ブロックパーツ点滅フラグ
	private bool _isBlinkBlockParts;
	// ライン点滅フラグ
	private bool _isBlinkLine;
	/// <summary>
	/// Master switch for line blinking, flipped by SetIsBlinkeLineFunc. BlinkLineFunc does nothing
	/// unless this is true, even when _isBlinkLine is set.
	/// </summary>
	private bool _isActiveBlinkLine;
	// 点滅するブロックパーツのGO
	private GameObject[] _blinkBlockPartsGOArr;
	// 点滅させるラインのGO
	private GameObject[] _blinkLineGOArr;
	/// <summary>
	/// Separate half-second timers for the block blink and the line blink, so the two can run at
	/// once without sharing a phase.
	/// </summary>
	private float _waitBlinkDeltaTime;
	private float _waitBlinkLineDeltaTime;
	// 点滅回数カウント
	private int _blinkCnt;
	// 点滅回数カウント
	private int _blinkLineCnt;

	/// <summary>
	/// Static text of block contacts for the current page. Start clears it, and the loading
	/// coroutine fills it from a debug download or from the bundle.
	/// </summary>
	public static string NurieContactBlockInfoStr;
	public string NurieColorListStr;
	/// <summary>
	/// Holds the bundle download. It stays null when LoadNurieDataAssetFile fails, and
	/// ResourcesLoadFunc then stops before building the page.
	/// </summary>
	public WWW AssetNurieInfoData;

	/// <summary>
	/// Shared by both download helpers and reset at the start of each; a download is abandoned once
	/// it reaches 10 seconds.
	/// </summary>
	private float _loadWaitDeltaTime;
	/// <summary>
	/// Its active state also acts as the failure signal that ResourcesLoadFunc checks before
	/// building the page.
	/// </summary>
	[SerializeField] private GameObject _dialogErrorGO;
	[SerializeField] private GameObject _dialogPinchGO;

	// デバッグ
	private GameObject _debugRootGO;
	private string _debugNurieInfoDataTextURL;

	[SerializeField] private GameObject _browseModeRootGO;
	[SerializeField] private GameObject _btnColorRoot;
	[SerializeField] private GameObject _bottomBtnRoot;

	AllAnalyticsManager _allAnalyticsManager;

	/// <summary>
	/// Finds the persistent manager root by name, or creates one with a DontDestroyManager, then
	/// calls GenDontDestroyFunc on it on every scene load. The Find keeps a second root from being
	/// made when the scene is reloaded.
	/// </summary>
	void Awake ()
	{
		GameObject dontDestroyManagerRootGO = GameObject.Find ("ManagerRootGO");
		if (!dontDestroyManagerRootGO) {
			dontDestroyManagerRootGO = new GameObject ("ManagerRootGO");
			dontDestroyManagerRootGO.AddComponent<DontDestroyManager> ();
		}

		dontDestroyManagerRootGO.GetComponent<DontDestroyManager> ().GenDontDestroyFunc ();
	}

	// Use this for initialization
	void Start ()
	{
		// Clears statics that outlive the scene, so state left by an earlier session cannot leak
		// into this one.
		StatusManager.IsShowDialogColorEditAnnounce = false;
		IsCanTouchBlockParts = false;
		IsCountPlayTime = false;
		NurieContactBlockInfoStr = null;

		_loadWaitDeltaTime = 0;

		_gameClearManager = GetComponent<GameClearManager> ();
		_nurieSetParts = GetComponent<NurieSetParts> ();
		_nuriePutColorManager = GetComponent<NuriePutColorManager> ();
		_nurieLineManager = GetComponent<NurieLineManager> ();
		_particleManager = GameObject.Find ("ParticleManager").GetComponent<ParticleManager> ();
		_dialogManager = GameObject.Find ("DialogManager").GetComponent<DialogManager> ();

		_allAnalyticsManager = GameObject.Find ("AllAnalyticsManager").GetComponent<AllAnalyticsManager> ();

		_browseModeRootGO.SetActive (false);

		// 戻る対応時にNurieNumがいれこまれていなかったので修正
		GameObject DataManagerGO = GameObject.Find ("DataManager");
		_dataManager = DataManagerGO.GetComponent<DataManager> ();
		Debug.Log ("StatusManager.OldScene : " + StatusManager.OldScene);
		// When coming from the stage list or the title, the page number comes from DataManager
		// rather than from the inspector.
		if (StatusManager.OldScene == "SelectStage" || StatusManager.OldScene == "Title") {
			NurieNum = _dataManager.GetLastPlayStageNum ();
		}

		GameObject StatusManagerGO = GameObject.Find ("StatusManager");
		_statusManager = StatusManagerGO.GetComponent<StatusManager> ();

		GameObject SoundManagerGO = GameObject.Find ("SoundManager");
		_soundManager = SoundManagerGO.GetComponent<SoundManager> ();
		_soundManager.ChangeBGMFunc ();

		// Checks that the saved data can be read before any loading starts. If a read throws, the
		// broken-file dialog is shown and the page is never built.
		if (IsEs2FileBrokenFunc ()) {
			return;
		}

		// The pinch explanation dialog is shown only while the stored flag reads 0.
		if (_dataManager.GetIsDspEndPinchExplainFunc () == 0) {
			_dialogPinchGO.SetActive (true);
		}

		// Base address for debug text downloads; DebugReadTextNurieDataLoadFile appends the page
		// number and the file name.
		_debugNurieInfoDataTextURL = "https://assets.example/game/unity/nurie/dev/nurie";

		// ブロック情報・色リストのリソースロード
		StartCoroutine (ResourcesLoadFunc ());

		// Premium gallery pages swap five background and button sprites, each found by its full
		// hierarchy path.
		if (StatusManager.IsPremiumGallery) {
			GameObject.Find ("bgCanvas/root/gameBg").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Common/premiumNurieBg");
			GameObject.Find ("ToolCanvas/colorEditModeRoot/colorPutRoot/toolBg/gameBg").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Common/premiumNurieBg");
			GameObject.Find ("colorPutRoot/toolBg").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Common/premiumToolBg");
			GameObject.Find ("colorEditRoot/toolBg").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Common/premiumToolBg");
			GameObject.Find ("ToolCanvas/root/btnSetting").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Common/btn/btnResetPremium");
		}

		// 解析ログ
		Manager.Client.SendScreenHit ("Game");
		// Sends a screen hit and a play event with the page number. A custom event also records
		// the page and the player's total ink.
		Manager.Client.SendEventHit ("playGame", "stageNum", NurieNum.ToString (), 1, false);

		var analyticsParamDictionary = new Dictionary<string, string> ();
		analyticsParamDictionary.Add ("nurie_num", NurieNum.ToString ());
		analyticsParamDictionary.Add ("has_ink", _dataManager.GetTotalInkNumFunc ().ToString ());
		_allAnalyticsManager.CustomEventFunc ("play_game", analyticsParamDictionary);

	}

	/// <summary>
	/// Blocks touch and spawns a new broken-file dialog from Resources. Each call adds another
	/// instance, and it is called from both Start and InitFunc.
	/// </summary>
	private void ShowDialogFileDeleteByNurieLocalFileFunc ()
	{
		IsCanTouchBlockParts = false;

		GameObject dialogGO = Instantiate (Resources.Load<GameObject> ("Dialog/CanvasDialogNurieStatusFileBroken"));
		dialogGO.transform.localPosition = Vector3.zero;
		dialogGO.transform.localScale = Vector3.one;
		dialogGO.SetActive (true);
	}

	public void StartGenNurieInEditorModeFunc ()
	{

	}

	// ブロック情報・色リストのリソースロード
	private IEnumerator ResourcesLoadFunc ()
	{
		// Hides the page camera and shows the loading object until the page is built. The
		// following yield puts off the rest of the work until the end of the current frame.
		_nurieCamera.enabled = false;
		_nowLoadingGO.SetActive (true);

		yield return new WaitForEndOfFrame ();

		float startTime = Time.time;
		Debug.LogWarning ("ResourcesLoadWaitFunc startTime : " + startTime);
		// アセットをダウンロードする間アセットバンドルから情報を取ってくる
		if (_nurieSetParts.GetIsLoadAssetBundleFunc ()) {
			// The asset download runs only when NurieSetParts asks for it. This is also where
			// _nurieLoadAssetBundle is set, and LoadNurieDataAssetFile takes its base URL from
			// that component.
			_nurieLoadAssetBundle = GetComponent<NurieLoadAssetBundle> ();
			yield return StartCoroutine (_nurieLoadAssetBundle.AssetDownLoadStartFunc ());
		}
		Debug.LogWarning ("ResourcesLoadWaitFunc asset read end : " + Time.time);

		// The debug path downloads the two text files one after the other. Each callback writes
		// its result into the matching field.
		if (StatusManager.IsDebugReadContactTxt) {
			DebugDspTextFunc ();
			// テキストをゲーム開発環境から取ってくる
			yield return StartCoroutine (DebugReadTextNurieDataLoadFile ("nurieBlockPartsInfo", r => {
				NurieContactBlockInfoStr = r;
			}));

			yield return StartCoroutine (DebugReadTextNurieDataLoadFile ("nuriePuzzleColor", r => {
				NurieColorListStr = r;
			}));
		} else {
			// アセットバンドルから情報を取ってくる
			yield return StartCoroutine (LoadNurieDataAssetFile ("nurieContactBlockText", r => {
				AssetNurieInfoData = r;
			}));

			// A null value means the helper timed out or got an error and has already shown the
			// error dialog.
			if (AssetNurieInfoData == null) {
				yield break;
			}

			// テキストファイルを取ってくる
			TextAsset assetGO = AssetNurieInfoData.assetBundle.LoadAsset<TextAsset> ("nurieBlockPartsInfo" + NurieNum);
			// Asset names are a prefix followed by the page number; for page 12 the name is
			// nurieBlockPartsInfo12. On a missing asset, the bundle is unloaded before the error
			// dialog appears.
			if (assetGO == null) {
				// error
				Debug.LogError ("TEST: BuiltBundles ERORR bundleName : " + "nurieBlockPartsInfo" + NurieNum);
				AssetNurieInfoData.assetBundle.Unload (false);
				ShowDialogErrorFunc ();

				yield break;
			}
			NurieContactBlockInfoStr = assetGO.text;

			assetGO = AssetNurieInfoData.assetBundle.LoadAsset<TextAsset> ("nuriePuzzleColor" + NurieNum);
			if (assetGO == null) {
				// error
				Debug.LogError ("TEST: BuiltBundles ERORR bundleName : " + "nuriePuzzleColor" + NurieNum);
				AssetNurieInfoData.assetBundle.Unload (false);
				ShowDialogErrorFunc ();

				yield break;
			}
			NurieColorListStr = assetGO.text;

			// Unload(false) frees the bundle but keeps the loaded TextAssets. By now both texts
			// have been copied into strings.
			AssetNurieInfoData.assetBundle.Unload (false);
		}

		float endTime = Time.time;
		Debug.LogWarning ("ResourcesLoadWaitFunc endTime : " + endTime);
		float elapseTime = endTime - startTime;
		Debug.LogWarning ("ResourcesLoadWaitFunc elapseTime : " + elapseTime);

		// 読み込みに失敗してエラーダイアログを出した場合は塗り絵を作らない
		if (_dialogErrorGO.activeSelf) {
			// On the debug path, errors only show the dialog and do not stop the coroutine, so
			// this check is what keeps a half-loaded page from being built.
			yield break;
		}

		// Builds the page from the loaded data, then turns the camera back on.
		yield return StartCoroutine (_nurieSetParts.SetNurieFunc ());

		_nurieCamera.enabled = true;

		Debug.Log ("Screen.width : " + Screen.width);
		Debug.Log ("Screen.height : " + Screen.height);

		// InitFunc runs here only when the page was neither rewritten nor loaded as a prefab;
		// otherwise this coroutine ends without initializing.
		if (_nurieSetParts.IsReWritePrefab || _nurieSetParts.GetIsLoadPrefabFunc ()) {
		} else {
			InitFunc ();
		}
	}

	// デバッグ用
	// 　ゲーム開発環境からテキストファイルを読み込むコルーチン関数
	private IEnumerator DebugReadTextNurieDataLoadFile (string loadDataName, Action<string> action)
	{
		// Builds the debug URL as base + n + "/" + name + n + ".txt?" + current millisecond + a
		// random number from 0 to 99. For page 3 and nuriePuzzleColor, the path ends
		// nurie3/nuriePuzzleColor3.txt, and the varying query string makes each request look
		// different.
		WWW www = null;

		Debug.Log ("DebugReadTextNurieDataLoadFile loadDataName : " + loadDataName);

		www = new WWW (_debugNurieInfoDataTextURL + NurieNum + "/" 
			+ loadDataName + NurieNum + ".txt?"
			+ System.DateTime.Now.Millisecond + UnityEngine.Random.Range (0, 100));

		// Frame time adds up before each yield, so after about 10 seconds without completion the
		// error dialog opens and the callback is never called.
		_loadWaitDeltaTime = 0;
		while (!www.isDone) {
			print ("www.progress : " + Mathf.CeilToInt (www.progress * 100));
			_loadWaitDeltaTime += Time.deltaTime;
			Debug.Log ("_loadWaitDeltaTime : " + _loadWaitDeltaTime);
			if (_loadWaitDeltaTime >= 10.0f) {
				ShowDialogErrorFunc ();
				yield break;
			}
			yield return null;
		}

		// On an error the callback is skipped, so the target field keeps its earlier value.
		if (!string.IsNullOrEmpty (www.error)) {
			ShowDialogErrorFunc ();
			Debug.LogError (www.url);
			Debug.LogError (www.error);
		} else {
			string str = www.text;
			Debug.Log (str);
			action (str);
		}
	}

	// アセットバンドルから読み込むコルーチン関数
	private IEnumerator LoadNurieDataAssetFile (string loadDataName, Action<WWW> action)
	{
		// For page 5 and nurieContactBlockText, the bundle path is
		// nurie/nurie5/nurieContactBlockText5.assetBundle. The platform folder is always Android,
		// and a varying query string is appended.
		string assetBundleStr = "nurie/nurie" + NurieNum + "/" + loadDataName + NurieNum + ".assetBundle";
		string platform = "Android/";
		string assetURL = _nurieLoadAssetBundle.GetAssetURL ();
		string url = assetURL
			+ platform
		             + assetBundleStr
		             + "?" 
		             + System.DateTime.Now.Millisecond + UnityEngine.Random.Range (0, 100);
		// In debug display mode, every "release" in the URL becomes "dev".
		if (StatusManager.IsDebugDsp) {
			url = url.Replace ("release", "dev");
		}

		Debug.LogWarning ("LoadNurieDataAssetFile url : " + url);

		// LoadFromCacheOrDownload is called with version 0 for every page.
		WWW www = WWW.LoadFromCacheOrDownload (url, 0);

		// Here the yield comes before the time check, so the first frame's delta also counts
		// toward the 10-second limit.
		_loadWaitDeltaTime = 0;
		while (!www.isDone) {
			yield return null;

			_loadWaitDeltaTime += Time.deltaTime;
			if (_loadWaitDeltaTime >= 10.0f) {
				Debug.LogWarning ("_loadWaitDeltaTime >= 10.0f");
				ShowDialogErrorFunc ();
				yield break;
			}
		}

		// On an error or a timeout the action is never invoked, which leaves AssetNurieInfoData
		// null for the caller.
		if (!string.IsNullOrEmpty (www.error)) {
			ShowDialogErrorFunc ();
			Debug.LogWarning (www.url);
			Debug.LogWarning (www.error);
			yield break;
		}

		action (www);
	}

	// デバッグの為画面にテキストを表示する
	private void DebugDspTextFunc ()
	{
		// Adds a red label near the top of the background canvas, so it is visible that text came
		// from the dev server.
		GameObject obj = new GameObject ("debugTextLocal");
		obj.transform.SetParent (GameObject.Find ("bgCanvas/root").transform);
		obj.transform.localPosition = new Vector3 (0.0f, 555.0f, 0);
		obj.transform.localScale = Vector3.one;
		Text objText = obj.AddComponent<Text> ();
		objText.text = "DEBUG read dev contact text file";
		objText.font = Font.CreateDynamicFontFromOSFont ("debug", 30);
		objText.fontSize = 30;
		objText.alignment = TextAnchor.MiddleCenter;
		objText.color = Color.red;
		obj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (600, 50);
	}

	public void ShowDialogNurieClearImageGenFunc ()
	{
		_dialogManager.ShowDialogNurieClearImageGenFunc ();
	}

	/// <summary>
	/// Shows the shared error dialog as a one-way exit back to the gallery.
	/// </summary>
	void ShowDialogErrorFunc ()
	{
		_dialogErrorGO.SetActive (true);
		// Index 100 moves the dialog's parent to the end of its siblings, so it draws over the
		// other UI there.
		_dialogErrorGO.transform.parent.SetSiblingIndex (100);
	
		// Hiding close leaves btnYes as the only way out of the dialog.
		_dialogErrorGO.transform.Find ("btnClose").gameObject.SetActive (false);

		// Any language other than Japanese gets the English message.
		if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString ()) {
			_dialogErrorGO.transform.Find ("Text").GetComponent<Text> ().text = "network error\nback to gallery.";
		} else {
			_dialogErrorGO.transform.Find ("Text").GetComponent<Text> ().text = "通信出来ませんでした。\nギャラリー画面に戻ります。";
		}

		var btnModeChange = _dialogErrorGO.transform.Find ("btnYes");
		// ボタンクリック時の処理呼び出し
		Button btnModeChangeButton = btnModeChange.gameObject.GetComponent<Button> ();
		if (!btnModeChangeButton) {
			btnModeChangeButton = btnModeChange.gameObject.AddComponent<Button> ();
		}
		// AddListener adds a handler on every call. The handler records the scene change and loads
		// SelectStage; the click sound still plays because LoadScene takes effect on the next
		// frame.
		btnModeChangeButton.onClick.AddListener (() => {

			StatusManager.OldScene = "Game";
			StatusManager.NowScene = "SelectStage";
			SceneManager.LoadScene ("SelectStage");

			GameObject SoundManagerGO = GameObject.Find ("SoundManager");
			SoundManager soundManager = SoundManagerGO.GetComponent<SoundManager> ();
			soundManager.PlayClickSEFunc (this.gameObject);
		});

	}



	/// <summary>
	/// Runs once the page exists. The order matters: default camera values first, then the judge
	/// and line managers, then block collection, the data check, color setup, and finally the
	/// choice of start mode.
	/// </summary>
	public void InitFunc ()
	{
		//画面サイズ比
		float obMatch = Screen.width * 1.0f / Screen.height;

		float s = 0.5633803f / obMatch;

		// Taken here, before any panning or zoom, so ResetContentScaleAndPosFunc can return to the
		// untouched view.
		_defCameraVector3 = _nurieCamera.gameObject.transform.localPosition;
		_defCameraSize = _nurieCamera.orthographicSize;

		IsGameClear = false;
		IsCanTouchBlockParts = true;

		_hintCntManager = GetComponent<NurieHintCntManager> ();
		_hintCntManager.Init ();

		// 塗り絵の接触画像を判定する
		_nurieJudgeManager = GetComponent<NurieJudegeManager> ();
		_nurieJudgeManager.Init ();

		// 途中で中断したかどうかのフラグを取得
		if (_dataManager.GetNuriePlayingStatusFunc (NurieNum) == 1) {
			// Only a stored 1 counts as an interrupted page.
			_isPlaying = true;
		} else {
			_isPlaying = false;
		}

		_nurieLineManager.Init ();

		// アクティブの塗り絵のブロックパーツを取得
		SetChildBlockPartsGOFunc ();

		// This second data check runs after the block array is filled, so ReadColorNumArrFunc gets
		// the real block count.
		if (IsEs2FileBrokenFunc ()) {
			return;
		}

		// 個別の画像用の色の初期化
		_nuriePutColorManager.InitColorArrFunc (_childBlockPartsGOArr);

		// Three start modes. If the clear image can be recovered, the finished picture is rebuilt
		// and touch is blocked. If the page is already cleared, a reset dialog is offered.
		// Otherwise the play timer starts.
		if (_dataManager.GetCanRecoveryNurieClearImageGenFunc (NurieNum)) {
			// 復元時はピンチのダイヤログを非表示に
			GameObject dialogPinchGO = GameObject.Find ("DialogPinch");
			if (dialogPinchGO) {
				dialogPinchGO.SetActive (false);
			}

			// ブロックに触れないように設定
			IsCanTouchBlockParts = false;

			// 完成画像を復元する
			RecoveryNurieClearImageGenFunc ();
		} else if (_dataManager.GetIsStageClearFunc (NurieNum) == 1) {
			// 完成画像を保持しているデータがないが、クリア済みの場合はこちらで対応を考える必要がある
			_dialogManager.ShowResetDialogInStageClearFunc ();
		} else {
			StartCountPlayTimeFunc ();
		}

		// スマホの場合
		if (SceneManager.GetActiveScene ().name == "Game") {
			// The parts root is scaled only when the active scene is named Game.
			_nuriePartsRoot.transform.localScale = 0.0028f * Vector3.one;
		}

		// 点滅処理
		_isBlinkBlockParts = false;
		_isBlinkLine = false;
		_isActiveBlinkLine = false;

		_waitBlinkDeltaTime = 0;
		_blinkCnt = 0;
		_blinkLineCnt = 0;

		_nowLoadingGO.SetActive (false);

		// インタースラッドの素材をロードしておく
		bool isPurchaseUnlockAd = _dataManager.GetIsPurchasedUnlockAdFunc ();
		// The interstitial ad is preloaded unless the player bought ad removal.
		if (!isPurchaseUnlockAd) {
			UM_AdManager.LoadInterstitialAd ();
		}

		_nurieCamera.GetComponent<AlphaTest> ().Init ();

		// IsGameResetStart applies once: the stage data is reset if it is set, then the flag is
		// cleared either way.
		if (_statusManager.IsGameResetStart) {
			ResetStageDataFunc ();
		}
		_statusManager.IsGameResetStart = false;

	}


	/// <summary>
	/// Each saved value for the page is read only to see whether reading throws; the results are
	/// thrown away. The first exception logs the error, shows the broken-file dialog and returns
	/// true. False means every read succeeded.
	/// </summary>
	private bool IsEs2FileBrokenFunc ()
	{

		// 途中でES2が壊れた場合はゲームの初期化を行う
		bool isGame = false;
		// 再生時間
		try {
			_dataManager.GetStagePlayTimeFunc (NurieNum);
		} catch (Exception e) {
			Console.WriteLine (e);
			Debug.LogError ("GetStagePlayTimeFunc error : " + e);
			ShowDialogFileDeleteByNurieLocalFileFunc ();
			return true;
		}

		// 背景色
		try {
			_dataManager.GetBGColorNumFunc (NurieNum);
		} catch (Exception e) {
			Console.WriteLine (e);
			Debug.LogError ("GetBGColorNumFunc error : " + e);
			ShowDialogFileDeleteByNurieLocalFileFunc ();
			return true;
		}

		// 塗り絵番号リスト
		try {
			Color[] colorList = {Color.white, Color.white};
			_dataManager.ReadColorNumArrFunc (NurieNum, _childBlockPartsGOArr.Length, colorList [0], isGame);
		} catch (Exception e) {
			Console.WriteLine (e);
			Debug.LogError ("ReadColorNumArrFunc error : " + e);
			ShowDialogFileDeleteByNurieLocalFileFunc ();
			return true;					
		}

		// 塗りあがる途中のデータ
		for (int i = 0; i < _nuriePartsArr.Length; ++i) {
			// Progress colors are stored per part from 1 to _nuriePartsArr.Length, hence i + 1.
			try {
				_dataManager.GetNurieNrieProgressColorFunc (NurieNum, i + 1);
			} catch (Exception e) {
				Console.WriteLine (e);
				Debug.LogError ("GetNurieNrieProgressColorFunc " + i + " error : " + e);
				ShowDialogFileDeleteByNurieLocalFileFunc ();
				return true;
			}
		}

		// 旧バージョンの色番号化対応のフラグ
		try {
			_dataManager.GetIsConvertColoToColorNumEndFunc (NurieNum);
		} catch (Exception e) {
			Console.WriteLine (e);
			Debug.LogError ("GetIsConvertColoToColorNumEndFunc error : " + e);
			ShowDialogFileDeleteByNurieLocalFileFunc ();
			return true;
		}

		// クリアしたかどうかのフラグ
		try {
			_dataManager.GetIsStageClearFunc (NurieNum);
		} catch (Exception e) {
			Console.WriteLine (e);
			Debug.LogError ("GetIsStageClearFunc error : " + e);
			ShowDialogFileDeleteByNurieLocalFileFunc ();
			return true;
		}

		// 途中かどうかのフラグ
		try {
			_dataManager.GetNuriePlayingStatusFunc (NurieNum);
		} catch (Exception e) {
			Console.WriteLine (e);
			Debug.LogError ("GetNuriePlayingStatusFunc error : " + e);
			ShowDialogFileDeleteByNurieLocalFileFunc ();
			return true;
		}

		// 完成画像生成やり直しかのフラグ
		try {
			_dataManager.GetCanRecoveryNurieClearImageGenFunc (NurieNum);
		} catch (Exception e) {
			Console.WriteLine (e);
			Debug.LogError ("GetCanRecoveryNurieClearImageGenFunc error : " + e);
			ShowDialogFileDeleteByNurieLocalFileFunc ();
			return true;
		}

		return false;
	}

	// 読み込みファイルのみを削除
	public void ResetOnlyDataFromFileBrokenFunc ()
	{
		// 塗りあがる途中のデータ
		string progressColorNumPathStr = "nurie/nurie" + NurieNum + "/nurieProgressColorNum" + NurieNum + ".es";
		// Deletes the page's save files, each at nurie/nurie{n}/{name}{n}.es; for page 7, one of
		// them is nurie/nurie7/nuriePlayingStatus7.es. Missing files are skipped by the Exists
		// checks, so the method can run repeatedly.
		if (ES2.Exists (progressColorNumPathStr)) {
			ES2.Delete (progressColorNumPathStr);
		}
		string progressColorPathStr = "nurie/nurie" + NurieNum + "/nurieProgressColor" + NurieNum + ".es";
		if (ES2.Exists (progressColorPathStr)) {
			ES2.Delete (progressColorPathStr);
		}

		// 再生時間
		string playTimePathStr = "nurie/nurie" + NurieNum + "/StagePlayTime_" + NurieNum + ".es";
		if (ES2.Exists (playTimePathStr)) {
			ES2.Delete (playTimePathStr);
		}

		// 背景色
		string bgColorNumPathStr = "nurie/nurie" + NurieNum + "/nurieBgColorNum" + NurieNum + ".es";
		if (ES2.Exists (bgColorNumPathStr)) {
			ES2.Delete (bgColorNumPathStr);
		}

		// 旧バージョンの色番号化対応のフラグ
		string convertColorNumEndPathStr = "nurie/nurie" + NurieNum + "/isConvertColoToColorNumEndFunc" + NurieNum + ".es";
		if (ES2.Exists (convertColorNumEndPathStr)) {
			ES2.Delete (convertColorNumEndPathStr);
		}

		// クリアしたかどうかのフラグ
		string stageClearPathStr = "nurie/nurie" + NurieNum + "/isStageClear_" + NurieNum + ".es";
		if (ES2.Exists (stageClearPathStr)) {
			ES2.Delete (stageClearPathStr);
		}

		// 途中かどうかのフラグ
		string playingStatusPathStr = "nurie/nurie" + NurieNum + "/nuriePlayingStatus" + NurieNum + ".es";
		if (ES2.Exists (playingStatusPathStr)) {
			ES2.Delete (playingStatusPathStr);
		}

		// 完成画像生成やり直しかのフラグ
		string recoveryClearImageGenPathStr = "nurie/nurie" + NurieNum + "/recoveryNurieClearImageGen" + NurieNum + ".es";
		if (ES2.Exists (recoveryClearImageGenPathStr)) {
			ES2.Delete (recoveryClearImageGenPathStr);
		}
	}

	// カメラ、塗り絵のスケールと位置を最初の状態に戻す
	public void ResetContentScaleAndPosFunc ()
	{
		// Depends on the defaults captured in InitFunc, and also resets the touch camera's bounds.
		_nurieCamera.gameObject.transform.localPosition = _defCameraVector3;
		_nurieCamera.orthographicSize = _defCameraSize;
		_nurieCamera.gameObject.GetComponent<MobileTouchCamera> ().ResetCameraBoundaries ();

		// 完成状態でカメラを初期にすると塗り絵がタップしてしまう事があったので画面を固定する
		if (IsGameClear) {
			_nurieCamera.gameObject.GetComponent<MobileTouchCamera> ().enabled = false;
		}
	}

	// アクティブの塗り絵のブロックパーツを取得
	private void SetChildBlockPartsGOFunc ()
	{
		// Finds the highest block number by stripping blockParts from the names of children that
		// have GameBlockPartsInfo. Children named blockParts1 to blockParts40 give 40.
		int MAX_NUM = _nuriePartsRoot.transform.childCount;
		Debug.Log ("len : " + MAX_NUM);
		int maxNum = 0;
		for (int i = 0; i < MAX_NUM; ++i) {
			Transform node = _nuriePartsRoot.transform.GetChild (i);
			if (node.GetComponent<GameBlockPartsInfo> ()) {
				string goStr = node.name.Replace ("blockParts", string.Empty);
				int goNum = Convert.ToInt32 (goStr);
				if (maxNum < goNum) {
					maxNum = goNum;
				}
			}
		}

		Debug.Log ("maxNum : " + maxNum);

		// Index i holds blockParts(i+1). Find expects every number from 1 to the maximum to exist
		// under the parts root.
		_childBlockPartsGOArr = new GameObject[maxNum];
		for (int i = 0; i < maxNum; ++i) {
			_childBlockPartsGOArr [i] = _nuriePartsRoot.transform.Find ("blockParts" + (i + 1)).gameObject;
		}

		// ブロックパーツのラインのGOを取得
		_childLineGOArr = new GameObject[maxNum];
		// Outlines are found by global path and start hidden. They share the block array's index,
		// which ContactBlockBlinkFunc and ResetBlinkFunc rely on.
		for (int i = 0; i < maxNum; ++i) {
			_childLineGOArr [i] = GameObject.Find ("blockPartsWakuRoot/lineblockParts" + (i + 1)).gameObject;
			_childLineGOArr [i].SetActive (false);
		}
	}

	/// <summary>
	/// Shown only in debug display mode. The first call builds a red number label for each block;
	/// later calls only toggle the labels.
	/// </summary>
	public void DebugDspBlockNumFunc ()
	{
		if (StatusManager.IsDebugDsp) {
			if (!_debugRootGO) {
				_debugRootGO = GameObject.Find ("debugRoot").gameObject;
			}

			// 中の子供があったら処理しない
			if (_debugRootGO.transform.childCount != 0) {
				// Labels already exist, so the root is shown or hidden instead of being built
				// again.
				_debugRootGO.SetActive (!_debugRootGO.active);
				return;
			}

			int MAX_NUM = _nuriePartsRoot.transform.childCount;
			int maxNum = 0;
			for (int i = 0; i < MAX_NUM; ++i) {
				Transform node = _nuriePartsRoot.transform.GetChild (i);
				if (node.GetComponent<GameBlockPartsInfo> ()) {
					string goStr = node.name.Replace ("blockParts", string.Empty);
					int goNum = Convert.ToInt32 (goStr);
					if (maxNum < goNum) {
						maxNum = goNum;
					}
				}
			}

			Font debugFont = Font.CreateDynamicFontFromOSFont ("debugFont", 24);

			// ブロックパーツのラインのGOを取得
			_childLineGOArr = new GameObject[maxNum];
			for (int i = 0; i < maxNum; ++i) {
				_childLineGOArr [i] = GameObject.Find ("blockPartsWakuRoot/lineblockParts" + (i + 1)).gameObject;

				// ブロックの番号をセットする
				GameObject obj = new GameObject ("blockText");
				obj.transform.SetParent (_debugRootGO.transform);
				obj.transform.localScale = Vector3.one;

				GameBlockPartsWH gameBlockPartsWH = _childBlockPartsGOArr [i].GetComponent<GameBlockPartsWH> ();
				Vector2 blockDefPos = gameBlockPartsWH.GetBlockDefPosFunc ();
				Vector2 blockWH = gameBlockPartsWH.GetBlockWHFunc ();
				Text objText = obj.AddComponent<Text> ();
				objText.text = (i + 1).ToString ();
				objText.font = debugFont;
				objText.fontSize = 24;
				objText.color = Color.red;
				obj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (30, 30);

				// Each label sits below the block's default position by 0.7 of half its height; a
				// block 100 units tall puts it 35 units down.
				Vector3 movePos = new Vector3 (blockDefPos.x, blockDefPos.y - blockWH.y / 2.0f * 0.7f, 0);
				obj.transform.localPosition = movePos;

			}
		}
	}

	/// <summary>
	/// Paints every block with the first palette color. The color is set on shared materials, so
	/// anything else using those materials changes too.
	/// </summary>
	public void DebugAllDrawSameColorFunc ()
	{
		Color[] colorArr = GetComponent<GamePuzzleColorList> ().GetColorArrFunc ();
		Color color = colorArr [0];
		for (int i = 0; i < _childBlockPartsGOArr.Length; ++i) {
			Debug.Log ("_blockPartsSetColorNumArr[" + i + "] : " + _childBlockPartsGOArr [i]);
			_childBlockPartsGOArr [i].GetComponent<Renderer> ().sharedMaterial.SetColor ("_DecalColor", color);
		}
	}

	/// <summary>
	/// 再生時間のカウントを開始
	/// </summary>
	public void StartCountPlayTimeFunc ()
	{
		// Resumes from the saved play time rather than from zero.
		Debug.Log ("StartCountPlayTimeFunc --------------");
		IsCountPlayTime = true;
		_playTime = _dataManager.GetStagePlayTimeFunc (NurieNum);
	}

	void Update ()
	{
		_debugIsInDrawArea = IsInDrawArea;
		if (IsCountPlayTime) {
			_playTime += Time.deltaTime; 
			_waitDeltaTime += Time.deltaTime; 
			// Saves play time once more than 5 seconds have built up, then starts over, so at most
			// about 5 seconds of play are lost on a crash.
			if (_waitDeltaTime > 5.0f) {
				_waitDeltaTime = 0f; 
				_dataManager.SetStagePlayTimeFunc (NurieNum, _playTime);
			}
		}

		BlinkBlockPartsFun ();
		BlinkLineFunc ();

	}

	/// <summary>
	/// Each 0.5 seconds the count goes up and the tapped neighbours switch opacity. They start
	/// transparent from ContactBlockBlinkFunc: count 1 is opaque, 2 transparent, 3 opaque, and then
	/// the blink stops, so they end visible.
	/// </summary>
	void BlinkBlockPartsFun ()
	{
		if (_isBlinkBlockParts) {
			_waitBlinkDeltaTime += Time.deltaTime;
			if (_waitBlinkDeltaTime > 0.5f) {
				_waitBlinkDeltaTime = 0.0f;
				++_blinkCnt;

				int alpha;
				if (_blinkCnt % 2 == 1) {
					alpha = 1;
				} else {
					alpha = 0;
				}
				for (int i = 0; i < _blinkBlockPartsGOArr.Length; ++i) {
					_blinkBlockPartsGOArr [i].GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Transparency", alpha);
				}

				if (_blinkCnt > 2) {
					_isBlinkBlockParts = false;
				}
			}
		}
	}

	/// <summary>
	/// Each 0.5 seconds every collected outline flips its active state. The outlines start hidden,
	/// so the four flips end hidden once the count passes 3. The stop check runs every frame,
	/// outside the timer.
	/// </summary>
	void BlinkLineFunc ()
	{
		if (_isActiveBlinkLine) {
			if (_isBlinkLine) {
				_waitBlinkLineDeltaTime += Time.deltaTime;
				if (_waitBlinkLineDeltaTime > 0.5f) {
					_waitBlinkLineDeltaTime = 0.0f;

					++_blinkLineCnt;

					for (int i = 0; i < _blinkLineGOArr.Length; ++i) {
						_blinkLineGOArr [i].SetActive (!_blinkLineGOArr [i].activeSelf);
					}
				}

				if (_blinkLineCnt > 3) {
					_isBlinkLine = false;
				}
			}
		}
	}

	/// <summary>
	/// Flips the line-blink master switch, cancels any blink in progress, and hides the outlines
	/// from the last tap. Before the first tap the array is null, so there is nothing to hide.
	/// </summary>
	public void SetIsBlinkeLineFunc ()
	{
		_isActiveBlinkLine = !_isActiveBlinkLine;

		_blinkLineCnt = 0;
		_isBlinkLine = false;

		if (_blinkLineGOArr == null) {
			return;
		}
		for (int i = 0; i < _blinkLineGOArr.Length; ++i) {
			_blinkLineGOArr [i].SetActive (false);
		}
	}

	/// <summary>
	/// Clears the saved clear flag, play time and clear-effect flag, then restarts counting from 0.
	/// Every block is painted white on its shared material before the color manager rebuilds its
	/// state.
	/// </summary>
	public void ResetStageDataFunc ()
	{
		_dataManager.SetIsStageClearFunc (NurieNum, 0);
		_dataManager.SetStagePlayTimeFunc (NurieNum, 0);
		_dataManager.SetIsPlayClearEffectFunc (NurieNum, 0);

		IsCanTouchBlockParts = true;
		IsCountPlayTime = true;
		_playTime = 0;

		for (int i = 0; i < _childBlockPartsGOArr.Length; ++i) {
			GameObject childBlockPartGO = _childBlockPartsGOArr [i];

			int nowColorNum = Convert.ToInt32 (childBlockPartGO.name.Replace ("blockParts", string.Empty));

			childBlockPartGO.GetComponent<Renderer> ().sharedMaterial.SetColor ("_DecalColor", Color.white);
		}

		_nuriePutColorManager.ResetColorFunc ();
		_nuriePutColorManager.InitColorArrFunc (_childBlockPartsGOArr);

		GetComponent<ToolManager> ().SetBtnColorFun ();

		_nurieCamera.gameObject.GetComponent<MobileTouchCamera> ().enabled = true;

		// Only in browse mode: restores the large frame texture if it exists and removes the
		// credit image added on clear.
		if (_browseModeRootGO.activeSelf) {
			GameObject wakuGO = GameObject.Find ("nuriePartsRoot/nurie" + NurieNum + "_waku");
			Debug.Log ("GetWakuGrayAreaFunc wakuGO : " + wakuGO);
			Texture2D tex = wakuGO.GetComponent<Renderer> ().sharedMaterial.GetTexture ("_DecalTex") as Texture2D;
			tex = null;
			Destroy (tex);
			tex = Resources.Load<Texture2D> ("game/wakuBig/nurie" + NurieNum + "_wakuBig");
			if (tex) {
				wakuGO.GetComponent<Renderer> ().sharedMaterial.SetTexture ("_DecalTex", tex);
			}

			GameObject gameClearCopyRightGO = GameObject.Find ("gameClearCopyRightGO");
			if (gameClearCopyRightGO) {
				Destroy (gameClearCopyRightGO);
			}
		}

		_btnColorRoot.SetActive (true);
		_bottomBtnRoot.SetActive (true);
		_browseModeRootGO.SetActive (false);
	}

	public void BtnClockFunc (GameObject go)
	{
		Debug.Log ("name : " + go.name);
	}

	/// <summary>
	/// Gets the judge manager on first use and calls GameClearFunc only when the judge reports a
	/// clear.
	/// </summary>
	public void JudgeClearFunc ()
	{
		if (!_judeManager) {
			_judeManager = GetComponent<NurieJudegeManager> ();
		}

		if (_judeManager.IsJudgeClearFunc ()) {
			Debug.LogWarning ("game clear-------------------");

			GameClearFunc ();
		} else {
			Debug.Log ("no game clear-------------------");
		}
	}

	// ゲームクリアの処理
	public void GameClearFunc ()
	{
		// Stops the timer first, so the time handed to GameClearManager is final. ResetBlinkFunc
		// then makes every block opaque and hides every outline.
		IsGameClear = true;
		IsCountPlayTime = false;

		_isBlinkBlockParts = false;

		ResetBlinkFunc ();

		GameClearWakuChangeFunc ();

		GameClearAddCopyRightFunc ();

		_gameClearManager.GameClearFunc (NurieNum, _playTime);

		// A play time of -1 comes only from RecoveryNurieClearImageGenFunc. A rebuilt picture
		// therefore clears quietly, without particles or sound.
		if (_playTime != -1f) {
			_particleManager.GameClearFunc ();
			_soundManager.PlayGameClearSEFunc ();
		}

		// 解析ログ
		Manager.Client.SendEventHit ("gameClear", "stageNum", NurieNum.ToString (), 1, false);

	}

	private void GameClearWakuChangeFunc ()
	{
		GameObject wakuGO = GameObject.Find ("nuriePartsRoot/nurie" + NurieNum + "_waku");
		Debug.Log ("GetWakuGrayAreaFunc wakuGO : " + wakuGO);
		Texture2D tex = wakuGO.GetComponent<Renderer> ().sharedMaterial.GetTexture ("_DecalTex") as Texture2D;
		tex = null;
		Destroy (tex);
		// Uses nurie{n}_gameClearWaku from Resources; when that texture is missing, the current
		// frame stays.
		Texture2D wakuTexObj = Resources.Load<Texture2D> ("game/gameClearWaku/nurie" + NurieNum + "_gameClearWaku");
		Debug.Log ("GetWakuGrayAreaFunc texture : " + wakuTexObj);
		if (wakuTexObj) {
			wakuGO.GetComponent<Renderer> ().sharedMaterial.SetTexture ("_DecalTex", wakuTexObj);
		}
	}

	/// <summary>
	/// 完成した塗り絵画像を再生成する
	/// </summary>
	public void RecoveryNurieClearImageGenFunc ()
	{
		// Rebuilds a cleared picture from the saved per-block color indices, then runs the normal
		// clear flow.
		Debug.Log ("RecoveryNurieClearImageGenFunc");
		// Color配列を取得
		Color[] colorArr = GetComponent<GamePuzzleColorList> ().GetColorArrFunc ();
		// 真っ黒だったら32色版を持ってくる
		bool isBlack = true;
		// If every palette entry is black, the original palette is used instead.
		for (int i = 0; i < colorArr.Length; ++i) {
			if (colorArr [i] != Color.black) {
				isBlack = false;
				break;
			}
		}
		if (isBlack) {
			colorArr = GetComponent<GamePuzzleColorList> ().GetOriginalColorArr ();
		}

		NuriePutColorManager nuriePutColorManager = GetComponent<NuriePutColorManager> ();
		string isClearColorIndexStr = _dataManager.GetStageClearBlockPartsColorFunc (NurieNum);
		Debug.Log ("blockPartsColorNumStr : " + isClearColorIndexStr);
		// The saved string holds comma-separated palette indices, with -1 for white. "3,-1,0"
		// gives block 1 palette[3], block 2 white and block 3 palette[0].
		int[] colorIndexArr = isClearColorIndexStr.Split (',').Select (int.Parse).ToArray ();
		for (int i = 0; i < colorIndexArr.Length; ++i) {
			Color changeColor;
			if (colorIndexArr [i] == -1) {
				changeColor = Color.white;
			} else {
				changeColor = colorArr [colorIndexArr [i]];
			}

			GameObject childBlockPartGO = _childBlockPartsGOArr [i];

			childBlockPartGO.GetComponent<Renderer> ().sharedMaterial.SetColor ("_DecalColor", changeColor);

			nuriePutColorManager.SetPutColorFunc (childBlockPartGO);
			Debug.Log ("color : " + changeColor);
		}

		// The indices are saved again in the current color-number format before clearing.
		_dataManager.SaveColorNumArr (colorIndexArr, NurieNum);

		_playTime = -1;
		GameClearFunc ();
	}

	private void GameClearAddCopyRightFunc ()
	{
		// Does nothing unless one of the two gallery flags is set. When the second flag is set,
		// its path and x position are used.
		if (!StatusManager.IsCaldevanGallery && !StatusManager.IsBelledexGallery) {
			return;
		}
		string pathStr = "Caldevan/game/gameClearCopyRight";
		if (StatusManager.IsBelledexGallery) {
			pathStr = "Belledex/game/gameClearCopyRight";
		}
		Sprite sprite = Resources.Load<Sprite> (pathStr);
		GameObject obj = new GameObject ("gameClearCopyRightGO");
		GameObject rootGO = GameObject.Find ("ToolCanvas/root");
		obj.transform.SetParent (rootGO.transform);
		obj.transform.localPosition = new Vector3 (228f, -133f, 0);
		if (StatusManager.IsBelledexGallery) {
			obj.transform.localPosition = new Vector3 (208f, -133f, 0);
		}
		obj.transform.localScale = Vector3.one;
		// Index 0 puts the image first under ToolCanvas/root, behind its siblings. Its name is
		// what ResetStageDataFunc looks for to remove it.
		obj.transform.SetSiblingIndex (0);
		Image bImage = obj.AddComponent<Image> ();
		bImage.sprite = sprite;
		bImage.SetNativeSize ();
	}

	public IEnumerator DebugRestoreClearColorFunc ()
	{
		yield return null;
	}

	private void DebugWriteClearTextFileFunc ()
	{
	}

	/// <summary>
	/// Undoes any blink: empty slots are skipped, every block is made fully opaque, any
	/// FloatPropertyChange is removed, and the outline with the same index is hidden.
	/// </summary>
	public void ResetBlinkFunc ()
	{
		int childLen = _childBlockPartsGOArr.Length;
		for (int i = 0; i < childLen; ++i) {
			GameObject childBlockPartGO = _childBlockPartsGOArr [i];
			if (!childBlockPartGO) {
				continue;
			}

			childBlockPartGO.GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Transparency", 1);
			FloatPropertyChange floatValue = childBlockPartGO.GetComponent<FloatPropertyChange> ();
			if (floatValue) {
				floatValue.time = 0;
				Destroy (floatValue);
			}
			_childLineGOArr [i].SetActive (false);
		}
	}

	/// <summary>
	/// Called with a tapped block. It stops every coroutine on this component, then rebuilds both
	/// blink lists from that block's contacts. Both blinks are armed only when the block has at
	/// least one contact.
	/// </summary>
	public void ContactBlockBlinkFunc (GameObject go)
	{
		GameBlockPartsInfo blockPartsInfo = go.GetComponent<GameBlockPartsInfo> ();
		GameObject[] objArr = new GameObject[0];
		if (blockPartsInfo) {
			objArr = blockPartsInfo.GetContactBlockPartsGOArrFunc ();
		}

		StopAllCoroutines ();

		_waitBlinkDeltaTime = 0;
		_blinkCnt = 0;
		_blinkLineCnt = 0;

		_blinkBlockPartsGOArr = new GameObject[0];
		_blinkLineGOArr = new GameObject[0];
		if (objArr.Length > 0) {
			_isBlinkBlockParts = true;
			_isBlinkLine = true;
		}

		Color selectColor = go.GetComponent<Renderer> ().sharedMaterial.GetColor ("_DecalColor");


		for (int i = 0; i < objArr.Length; i++) {
			GameObject obj = objArr [i];
			if (!obj) {
				continue;
			}
			Color lineColor = obj.GetComponent<Renderer> ().sharedMaterial.GetColor ("_DecalColor");

			// Block numbers map to outline slots by subtracting one: blockParts12 uses
			// _childLineGOArr[11].
			int objNum = Convert.ToInt32 (obj.name.Replace ("blockParts", string.Empty));
			GameObject lineObj = _childLineGOArr [objNum - 1].gameObject;

			Array.Resize (ref _blinkLineGOArr, _blinkLineGOArr.Length + 1);
			_blinkLineGOArr [_blinkLineGOArr.Length - 1] = lineObj;
			lineObj.SetActive (false);

			// 点滅するものはない
			if (lineColor != selectColor) {
				// Every contact's outline is added to the line blink, but only contacts with the
				// tapped color join the block blink, and never white ones. Tapping red next to
				// red, blue and white blinks three outlines but one block.
				continue;
			}

			// 点滅しない白の接触は対象外
			if (lineColor == Color.white) {
				continue;
			}

			// Made transparent now, so BlinkBlockPartsFun's first step brings the block back.
			obj.GetComponent<Renderer> ().sharedMaterial.SetFloat ("_Transparency", 0);

			Array.Resize (ref _blinkBlockPartsGOArr, _blinkBlockPartsGOArr.Length + 1);
			_blinkBlockPartsGOArr [_blinkBlockPartsGOArr.Length - 1] = obj;
		}
	}

	/// <summary>
	/// Locks touch and the camera, hides the color and bottom buttons, and applies the clear frame
	/// and credit. Activating the browse root is the state GetBrowseMode reports, and
	/// ResetStageDataFunc undoes it.
	/// </summary>
	public void SetNurieBrowseModeFunc ()
	{
		IsCanTouchBlockParts = false;
		_nurieCamera.gameObject.GetComponent<MobileTouchCamera> ().enabled = false;

		_btnColorRoot.SetActive (false);
		_bottomBtnRoot.SetActive (false);

		GameObject wakuGO = GameObject.Find ("nuriePartsRoot/nurie" + NurieNum + "_waku");
		Debug.Log ("GetWakuGrayAreaFunc wakuGO : " + wakuGO);
		Texture2D tex = Resources.Load<Texture2D> ("game/gameClearWaku/nurie" + NurieNum + "_gameClearWaku");
		Debug.Log ("GetWakuGrayAreaFunc texture : " + tex);
		if (tex) {
			wakuGO.GetComponent<Renderer> ().sharedMaterial.SetTexture ("_DecalTex", tex);
		}
		GameClearAddCopyRightFunc ();
		_browseModeRootGO.SetActive (true);
	}

	public bool GetBrowseMode ()
	{
		return _browseModeRootGO.activeSelf;
	}

	public void SetIsNuriePlayingFunc (bool isPlaying)
	{
		_isPlaying = isPlaying;
	}

	public bool GetIsNuriePlayingFunc ()
	{
		return _isPlaying;
	}

	/// <summary>
	/// Passes the judge manager's white-block result to the line manager, which shows outlines for
	/// those blocks.
	/// </summary>
	public void WhiteCheckFunc ()
	{
		if (!_judeManager) {
			_judeManager = GetComponent<NurieJudegeManager> ();
		}

		_nurieLineManager.ShowWhiteBlockPartsWakuFunc (_judeManager.CheckWhiteBlockFunc ());
	}

	/// <summary>
	/// Runs the action after waitTime seconds of scaled game time.
	/// </summary>
	private IEnumerator DelayMethod (float waitTime, Action action)
	{
		yield return new WaitForSeconds (waitTime);
		action ();
	}

	private IEnumerator WaitOneFrameFunc (Action action)
	{
		yield return new WaitForEndOfFrame ();
		action ();
	}

	/// <summary>
	/// Stops the download and loading coroutines when the component is disabled, so they cannot act
	/// after the scene is left.
	/// </summary>
	void OnDisable ()
	{
		StopAllCoroutines ();
	}
}
