/*
 * Ends a coloring stage and produces its clear image. GameClearFunc records the clear and the
 * per-part color numbers. It plays the caption tweens, updates clear and best times with
 * analytics, then starts ShowInterstitialFunc, which after a delay shows either a periodic request
 * panel or the share, Instagram, camera-roll and OK buttons. Each button runs
 * SetReadySaveClearImagePngFunc and then SaveClearImagePngFunc, which captures a square around the
 * coloring from the screen, writes it as a PNG and passes the texture to a callback before
 * destroying it. A negative play time switches to an image-generation mode that skips the
 * celebration, timing and analytics and hands over to a NurieManager dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DG.Tweening;
using SA.Analytics.Google;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;
using UnityEngine.UI;

/// <summary>
/// Needs NurieManager, NuriePutColorManager and NurieNameList on the same GameObject, since it
/// fetches them with GetComponent; the other managers are found by GameObject name when they are
/// used.
/// </summary>
public class GameClearManager : MonoBehaviour
{
	[SerializeField]
	private GameObject _btnColorRootGO;
	[SerializeField]
	private GameObject _btnBottomRootGO;
	[SerializeField]
	private GameObject _gameClearRootGO;
	[SerializeField]
	private GameObject _illustRequestRootGO;
	[SerializeField]
	private Button _btnOK;
	[SerializeField]
	private Button _btnShare;
	[SerializeField]
	private Button _btnInsta;
	[SerializeField]
	private Button _btnCameraRoll;
	[SerializeField]
	private Image _txtGameClear1;
	[SerializeField]
	private Image _txtGameClear2;
	private Image _btnOKImg;
	/// <summary>
	/// Stage number used for every save and for the PNG file name; it is set from
	/// NurieManager.NurieNum in GameClearFunc, or in SetReadySaveClearImagePngFunc on the
	/// browse-mode path.
	/// </summary>
	private int _nurieNum;
	private NurieManager _nurieManager;
	private DataManager _dataManager;
	private ParticleManager _particleManager;
	private int _galleryNum;
	/// <summary>
	/// Cleared during the 2-second share cooldown and while a gallery save waits for OnImageSaved;
	/// only the share and camera-roll handlers check it.
	/// </summary>
	private bool _canBtnTouch;
	private string _galleryName;
	/// <summary>
	/// True when GameClearFunc got a negative playTime; ShowInterstitialFunc then opens the
	/// NurieManager clear-image dialog instead of the result buttons.
	/// </summary>
	private bool _isNurieClearImageGenMode;

	private AllAnalyticsManager _allAnalyticsManager;

	private void Start()
	{
		_isNurieClearImageGenMode = false;

		_galleryName = "normal";
		if (StatusManager.IsSpecialGallery) _galleryName = "specialGellery";
		// This is checked after the special flag, so when both flags are true the premium key
		// wins.
		if (StatusManager.IsPremiumGallery) _galleryName = "premiumGellery";

		_nurieManager = GetComponent<NurieManager>();

		_canBtnTouch = true;

		// The clear panel stays hidden until GameClearFunc activates it.
		_gameClearRootGO.SetActive(false);

		// 閉じるボタン押下
		_btnOK.onClick.AddListener(() => {
			// ボタン押下時処理
			OnClickBtnOKFunc();
		});

		// シェアボタン押下
		_btnShare.onClick.AddListener(() => {
			// ボタン押下時処理
			OnClickBtnShareFunc(_btnShare.name);
		});

		// インスタボタン押下
		_btnInsta.onClick.AddListener(() => {
			// ボタン押下時処理
			OnClickBtnShareFunc(_btnInsta.name);
		});

		// カメラロールボタン押下
		_btnCameraRoll.onClick.AddListener(() => {
			// ボタン押下時処理
			OnClickCameraRollFunc();
		});

		_illustRequestRootGO.SetActive( false );
	}

	public void GameClearFunc(int nurieNum, float playTime)
	{
		// These are looked up on every clear; SetReadySaveClearImagePngFunc repeats the lookup
		// only when they are still null.
		_dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
		_allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();

		// The stage number comes from NurieManager, and the nurieNum argument is used only for the
		// color-string save below.
		_nurieNum = _nurieManager.NurieNum;
		_nurieManager.ResetContentScaleAndPosFunc();
		_dataManager.SetIsStageClearFunc(_nurieNum, 1);

		_isNurieClearImageGenMode = false;
		// A negative playTime selects image-generation mode: -1 sets the flag true, while 0 or
		// 83.2 leave it false.
		_isNurieClearImageGenMode = (playTime < 0) ? true : false;


		NuriePutColorManager nurieColorManager = GetComponent<NuriePutColorManager>();

		string blockPartsColorNumArrStr = string.Empty;

		// This runs before the array is read; the array it fills is then joined into the saved
		// color string.
		nurieColorManager.GameClearToSetBlockPartsInfoPutColorNumFunc();
		int[] blockPartsColorNumArr = nurieColorManager.GetBlockPartsColorNumArrFunc();
		// Values are joined with commas and no trailing comma, so [3,0,5] gives "3,0,5"; an empty
		// array leaves the string empty.
		for(int i = 0; i < blockPartsColorNumArr.Length; i++)
		{
			if (i != (blockPartsColorNumArr.Length - 1))
			{
				blockPartsColorNumArrStr = blockPartsColorNumArrStr + blockPartsColorNumArr[i] + ",";
			}
			else
			{
				blockPartsColorNumArrStr += blockPartsColorNumArr[i];
			}
		}

		Debug.Log("blockPartsColorNumArrStr : " + blockPartsColorNumArrStr);

		_dataManager.SetStageClearBlockPartsColorFunc(nurieNum, blockPartsColorNumArrStr);
		Debug.Log("_dataManager.GetStageClearBlockPartsColorFunc(nurieNum) : " + _dataManager.GetStageClearBlockPartsColorFunc(nurieNum));

		// The caption, time records, analytics and server save are skipped in image-generation
		// mode; the clear flag and color string above are saved in both modes.
		if (!_isNurieClearImageGenMode)
		{
			_gameClearRootGO.SetActive(true);

			_btnColorRootGO.SetActive(false);
			_btnBottomRootGO.SetActive(false);

			_txtGameClear1.gameObject.SetActive(true);

			Sequence mySequence = DOTween.Sequence();
			// Alpha is forced to 0 first, so the caption starts invisible and fades to full over 1
			// second.
			_txtGameClear1.color = new Color(_txtGameClear1.color.r, _txtGameClear1.color.g, _txtGameClear1.color.b, 0);
			mySequence.Append(_txtGameClear1.DOFade(0, 0f));
			mySequence.Append(_txtGameClear1.DOFade(1f, 1f));
			mySequence.Play();

			// The second caption starts at scale and alpha zero. Its fade-in, a scale-to-1 tween
			// delayed 1s and a fade-out delayed 2.5s run joined, and the fade-in's completion sets
			// scale 2 so it shrinks into place.
			_txtGameClear2.transform.localScale = Vector3.zero;
			Sequence mySequence2 = DOTween.Sequence();
			_txtGameClear2.color = new Color(_txtGameClear2.color.r, _txtGameClear2.color.g, _txtGameClear2.color.b, 0);
			mySequence2.Append(_txtGameClear2.DOFade(1f, 1f).OnComplete(()=> {
				_txtGameClear2.transform.localScale = Vector3.one * 2;
			}));
			mySequence2.Join(_txtGameClear2.transform.DOScale(1f, 1f).SetEase(Ease.OutCubic).SetDelay(1f));
			mySequence2.Join(_txtGameClear2.DOFade(0,1f).SetEase(Ease.OutCubic).SetDelay(2.5f));
			mySequence2.Play();

			_dataManager.SetIsPlayClearEffectFunc(_nurieNum, 1);

			// A best time of 0 or less is treated as no best yet; both values are stored in
			// StatusManager for other screens.
			float bestTime = _dataManager.GetStageClearBestTimeFunc(_nurieNum);

			StatusManager.TmpStageClearTime = playTime;
			StatusManager.TmpStageClearBestTime = bestTime;

			Debug.LogWarning("playTime : " + playTime);
			Debug.LogWarning("bestTime : " + bestTime);

			_dataManager.SetStageClearTimeFunc(_nurieNum, playTime);

			// With no previous best, this time is stored. A faster run (best 90, play 75) replaces
			// the best. Otherwise (play 95) the best is kept and a re-clear event is sent. Every
			// branch also sends a "gameclear" custom event with the ink total.
			if (bestTime <= 0)
			{
				_dataManager.SetStageClearBestTimeFunc(_nurieNum, playTime);
                SA.Analytics.Google.Manager.Client.SendEventHit("clearTime", "stage" + _nurieNum, playTime.ToString(), 1, false);
                Dictionary<string, string> screenDic = new Dictionary<string, string>();
                screenDic.Add("clear_time", playTime.ToString());
                screenDic.Add("nurie_num", _nurieNum.ToString());
                screenDic.Add("first_clear_time", _nurieNum.ToString());
                screenDic.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());

                _allAnalyticsManager.CustomEventFunc("gameclear", screenDic);
            }
			else if (playTime < bestTime)
			{
				_dataManager.SetStageClearBestTimeFunc(_nurieNum, playTime);
				SA.Analytics.Google.Manager.Client.SendEventHit("updateClearTime", "stage" + _nurieNum, bestTime.ToString() + "to" + playTime.ToString(), 1, false);
                Dictionary<string, string> screenDic = new Dictionary<string, string>();
                screenDic.Add("clear_time", playTime.ToString());
                screenDic.Add("nurie_num", _nurieNum.ToString());
                screenDic.Add("update_best_time", _nurieNum.ToString());
                screenDic.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());

                _allAnalyticsManager.CustomEventFunc("gameclear", screenDic);
            }
			else
			{
				SA.Analytics.Google.Manager.Client.SendEventHit("reClearTime", "stage" + _nurieNum, playTime.ToString(), 1, false);
                Dictionary<string, string> screenDic = new Dictionary<string, string>();
                screenDic.Add("clear_time", playTime.ToString());
                screenDic.Add("nurie_num", _nurieNum.ToString());
                screenDic.Add("re_clear_nurie_num", _nurieNum.ToString());
                screenDic.Add("no_update_best_time", _nurieNum.ToString());
                screenDic.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());

                _allAnalyticsManager.CustomEventFunc("gameclear", screenDic);
            }

			// The server save runs only when a NiftyNCMBManager object exists, and its coroutine
			// runs on that manager rather than on this component.
			if (GameObject.Find("NiftyNCMBManager"))
			{
				// クリアサーバー保存用
				NiftyNCMBManager niftyNCMBManager = GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();
				niftyNCMBManager.StartCoroutine(niftyNCMBManager.SaveDataForServerFunc("gameClear", _nurieNum));
			}
		}

		// All four result buttons are hidden here and shown again only by SetBtnShareActiveFunc.
		_btnOK.gameObject.SetActive(false);
		_btnShare.gameObject.SetActive(false);
		_btnInsta.gameObject.SetActive(false);
		_btnCameraRoll.gameObject.SetActive(false);

		// This starts in both modes; the coroutine branches on _isNurieClearImageGenMode.
		StartCoroutine(ShowInterstitialFunc());
	}

	// いらすとリクエスト更新
	public IEnumerator ShowInterstitialFunc()
	{		
		if(!_isNurieClearImageGenMode) {
			// The 2-second wait lets the caption animation play before anything else appears.
			yield return new WaitForSeconds(2f);

			bool isPurchasedUnlockAd = _dataManager.GetIsPurchasedUnlockAdFunc();

			_illustRequestRootGO.SetActive( false );

			// The counter is read and stored plus one on every clear. The panel opens only when
			// the value read is 5 or more, which resets it to 0. Starting from 0, clears one to
			// five only count up and the sixth shows the panel.
			int stageClearCntForIllustRequest = _dataManager.GetStageClearCntForIllustRequestFunc();
			_dataManager.SetStageClearCntForIllustRequestFunc( stageClearCntForIllustRequest + 1 );

			if( stageClearCntForIllustRequest >= 5 ) 
			{
				yield return new WaitForSeconds( 1f );

				_dataManager.SetStageClearCntForIllustRequestFunc(0);

				_illustRequestRootGO.SetActive( true );

				Button btnRequest = _illustRequestRootGO.transform.Find("illustRequestBG/btnRequest").GetComponent<Button>();
				Sequence mySequence = DOTween.Sequence();
				mySequence.Append( btnRequest.transform.DOScale(1.5f, 0.75f).SetEase(Ease.InBack) );
				mySequence.Append( btnRequest.transform.DOScale(1f, 0.75f).SetEase(Ease.InBack) );
				mySequence.AppendInterval(2.5f);
				// The request button pulses three times: each loop is 1.5 seconds of scaling plus
				// a 2.5-second pause.
				mySequence.SetLoops(3);
				mySequence.Play();

				btnRequest.onClick.AddListener(()=> {

					TwitterManager twitterManager = GameObject.Find("TwitterManager").GetComponent<TwitterManager>();
					twitterManager.StartCoroutine(twitterManager.TweetFunc("【】をリクエスト！", "#塗り絵パズル #イラストリクエスト https://share.example/app", null));

					Dictionary<string, string> screenDic = new Dictionary<string, string>();
					screenDic.Add("share_twitter_request", "nurie_num" + _nurieNum.ToString());
					screenDic.Add("share_timing", "game_clear");
					screenDic.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());

					_allAnalyticsManager.CustomEventFunc("share", screenDic);

				}); 

				Button btnClose = _illustRequestRootGO.transform.Find("illustRequestBG/btnClose").GetComponent<Button>();
				btnClose.onClick.AddListener( ()=>{ 
					// The grandparent of btnClose is _illustRequestRootGO, so this hides the whole
					// panel before revealing the result buttons.
					btnClose.transform.parent.parent.gameObject.SetActive(false);
					SetBtnShareActiveFunc();
				});


			}
			else
			{
				SetBtnShareActiveFunc();
			}
		} 
		else 
		{
			// In image-generation mode no result buttons appear, and the NurieManager dialog takes
			// over.
			_nurieManager.ShowDialogNurieClearImageGenFunc();
		}

	}

	// シェア・カメラロールのボタンアクティブ状態にする
	private void SetBtnShareActiveFunc() {
		// Each button's visibility is reset on every call, and any tweens on _btnOK are killed
		// before the pulse sequence is rebuilt.
		_btnShare.gameObject.SetActive(true);
		_btnInsta.gameObject.SetActive(true);
		_btnCameraRoll.gameObject.SetActive(true);
		_btnOK.gameObject.SetActive(true);

		_btnOK.DOKill(_btnOK);

		Sequence btnOKSequence = DOTween.Sequence();
		btnOKSequence.Append(_btnOK.transform.DOScale(1.5f, 0.75f).SetEase(Ease.InBack));
		btnOKSequence.Append(_btnOK.transform.DOScale(1f, 0.75f).SetEase(Ease.InBack));
		btnOKSequence.AppendInterval(2.5f);
		btnOKSequence.SetLoops(-1);

	}

	// クリア画像保存準備
	private void SetReadySaveClearImagePngFunc() {
		
		// These lookups are done here because the browse path can reach this method without
		// GameClearFunc having run.
		if(!_dataManager) {
			_dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
		}
		if(!_allAnalyticsManager) {
			_allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
		}

		// In browse mode only the stage number is refreshed, and no saved state changes.
		if (_nurieManager.GetBrowseMode())
		{
			/// ステージセレクトからみた過去のクリアステージの場合はこちら
			/// 
			_nurieNum = _nurieManager.NurieNum;
		}
		else
		{
			/// ゲーム終了後クリアした場合のみこちら
			/// 
			_particleManager = GameObject.Find("ParticleManager").GetComponent<ParticleManager>();
			_particleManager.OffGameClearParticleFunc();
			// The panel is hidden before the capture and turned back on at the end of
			// SaveClearImagePngFunc, so it is off while pixels are read.
			_gameClearRootGO.SetActive(false);

			_dataManager.SetNuriePlayingStatusFunc(_nurieNum, 0);
			_galleryNum = _dataManager.GetLastPlayGalleryNum(_galleryName);


			// The color-edit announcement is requested only when the stage was not yet in
			// color-edit mode; the mode is then set for it.
			if(!_dataManager.GetIsDspColorEditModeFunc(_nurieNum)) {
				StatusManager.IsShowDialogColorEditAnnounce = true;
			}

			_dataManager.SetIsDspColorEditModeFunc(_nurieNum, 1);

			GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);


		}
	}

	// クリアイメージ生成再開した人の対応
	public void RecoveryCompleteAndSavePngFunc() {

		// クリアイメージ生成フラグ
		_dataManager.SetCanRecoveryNurieClearImageGenFunc(_nurieNum, 0);

		// After the recovery flag is cleared, this takes the same capture-then-leave path as the
		// OK button.
		OnClickBtnOKFunc();

	}

	// 閉じるボタン押下時処理
	private void OnClickBtnOKFunc()
	{
		// Preparation must come before the capture, because it hides the panel and fixes
		// _nurieNum, which names the PNG file.
		SetReadySaveClearImagePngFunc();
		// The capture is scaled to 1024, and the scene changes only in the callback, after the PNG
		// is written.
		StartCoroutine(SaveClearImagePngFunc(1024, delegate(Texture2D tex) {
			// メイン画面へ
			StatusManager.OldScene = "Game";
			StatusManager.NowScene = "SelectStage";
			SceneManager.LoadScene("SelectStage");
		}));
	}

	// シェアボタン押下時処理
	public void OnClickBtnShareFunc(string btnName)
	{


		if (!_canBtnTouch) return;

		Debug.LogWarning("OnClickBtnShareFunc");

		SetReadySaveClearImagePngFunc();

		StartCoroutine(SaveClearImagePngFunc(1024, delegate(Texture2D tex) {

			// The flag is cleared inside the callback, after the capture, and DelayMethod restores
			// it 2 seconds later.
			_canBtnTouch = false;
			StartCoroutine(DelayMethod(2f, delegate()
			{
				_canBtnTouch = true;
			}));

			NurieNameList nurieNameListComponent = this.GetComponent<NurieNameList>();
			string nurieName = nurieNameListComponent.GetNurieNameFunc(_nurieNum);

			float clearTime = _dataManager.GetStageClearTimeFunc(_nurieNum);

			// In browse mode the message uses the stored best time instead of the last clear time.
			if (_nurieManager.GetBrowseMode())
			{
				clearTime = _dataManager.GetStageClearBestTimeFunc(_nurieNum);
			}

			string oldUrl = "https://share.example/app";
			string tagStr = "#塗り絵パズル ";

			if (StatusManager.IsCaldevanGallery) {
				oldUrl = "https://share.example/app-a";
				tagStr = "#スヌーピー #塗り絵パズル ";
			}
			else if (StatusManager.IsBelledexGallery) {
				oldUrl = "https://share.example/app-b";
				tagStr = "#すみっコぐらし #塗り絵パズル ";
			}


			// Whole seconds only: 125.7 becomes 125, so minute 2 and second 5 give "2分05秒でクリア！ ",
			// or "clearTime 2:05 #Coloring puzzle" when the language is not Japanese.
			clearTime = (int)Math.Floor(clearTime);

			double minute = Math.Floor(clearTime / 60);//分

			double second = Math.Floor(clearTime % 60);//秒


			string clearStr = minute + "分" + second.ToString().PadLeft(2, '0') + "秒でクリア！ ";

			if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
			{
				clearStr = "clearTime " + minute + ":" + second.ToString().PadLeft(2, '0') + " #Coloring puzzle";
			}

			Debug.Log("clearStr : " + clearStr);

			// The pixels are copied into a new texture because tex is destroyed right after this
			// callback returns, while the tweet and share calls may use the image later.
			Texture2D newTexture2d = new Texture2D(tex.width, tex.height, tex.format, (tex.mipmapCount > 1) );
			newTexture2d.LoadRawTextureData(tex.GetRawTextureData());

			// The share target is chosen by the button's GameObject name; if neither substring
			// matches, nothing is shared, but the PNG is still written.
			if (btnName.Contains("Twitter"))
			{
				TwitterManager twitterManager = GameObject.Find("TwitterManager").GetComponent<TwitterManager>();
				twitterManager.StartCoroutine(twitterManager.TweetFunc(nurieName + "\n" + clearStr, tagStr + oldUrl, newTexture2d));

				Dictionary<string, string> screenDic = new Dictionary<string, string>();
                screenDic.Add("share_twitter", "nurie_num" + _nurieNum.ToString());

                screenDic.Add("share_timing", "game_clear");

                screenDic.Add("clear_time", clearStr);
				screenDic.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());

				_allAnalyticsManager.CustomEventFunc("share", screenDic);
			} 
			else if(btnName.Contains("Insta")) {

				UM_ShareUtility.InstagramShare(nurieName + "\n" + clearStr + tagStr + oldUrl, newTexture2d);

				Dictionary<string, string> screenDic = new Dictionary<string, string>();
                screenDic.Add("share_instagram", "nurie_num" + _nurieNum.ToString());

                screenDic.Add("share_timing", "game_clear");

                screenDic.Add("clear_time", clearStr);
				screenDic.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());

				_allAnalyticsManager.CustomEventFunc("share", screenDic);
			}

		}));
	}

	// カメラロールボタン押下時処理
	public void OnClickCameraRollFunc()
	{
		if (!_canBtnTouch) return;

		Debug.LogWarning("OnClickCameraRollFunc");

		SetReadySaveClearImagePngFunc();

		// A scale of 0 keeps the captured size unscaled.
		StartCoroutine(SaveClearImagePngFunc(0, delegate(Texture2D tex) {

			_canBtnTouch = false;

			// The handler is added on each save and removed in OnImageSaved, so only one
			// subscription is live per save.
			Singleton<UM_Camera>.Instance.OnImageSaved += OnImageSaved;
			Singleton<UM_Camera>.Instance.SaveImageToGalalry(tex);

		}));

		// カメラロールのみの場合、画像の取得はとってない。nativeが難しいため。
		Dictionary<string, string> screenDic = new Dictionary<string, string>();
        // This event is logged immediately, outside the callback; clear_time is the raw seconds
        // value from StatusManager rather than the formatted string.
        screenDic.Add("share_camera_roll", "nurie_num" + _nurieNum.ToString());

        screenDic.Add("clear_time", StatusManager.TmpStageClearTime.ToString());
		screenDic.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());

		_allAnalyticsManager.CustomEventFunc("share", screenDic);
	}

	void OnImageSaved(UM_ImageSaveResult result)
	{
		// Success and failure each show a one-button popup, with English text when the language is
		// not Japanese.
		if (result.IsSucceeded)
		{
			string popUpHeatderStr = "画像を保存しました。";

			if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
			{
				popUpHeatderStr = "Image Saved";
			}

			MNPopup nPopUp = new MNPopup(string.Empty, popUpHeatderStr);

			// OKボタンの追加
			nPopUp.AddAction("OK", () => {
				Debug.Log("Ok action callback");
			});

			// ポップアップの表示
			nPopUp.Show();
		}
		else
		{
			string popUpHeatderStr = string.Empty;
			string popUpBodyStr = "Picturesフォルダを\nご確認ください";

			if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
			{
				popUpHeatderStr = string.Empty;
				popUpBodyStr = "Image Save Failed";
			}

			MNPopup nPopUp = new MNPopup(popUpHeatderStr, popUpBodyStr);

			// OKボタンの追加
			nPopUp.AddAction("OK", () => {
				Debug.Log("OK action callback");
			});

			// ポップアップの表示
			nPopUp.Show();
		}
		// In both outcomes the button guard is restored and the handler is unsubscribed.
		_canBtnTouch = true;
		Singleton<UM_Camera>.Instance.OnImageSaved -= OnImageSaved;
	}


	// クリア画像生成
	public IEnumerator SaveClearImagePngFunc (int textureScaleNum, System.Action<Texture2D> action)
	{
		Debug.LogWarning("0 Screen.width : " + Screen.width);
		Debug.LogWarning("0 Screen.height : " + Screen.height);

		GameObject nurieGO = GameObject.Find("nuriePartsRoot");

		// ReadPixels reads the current render target, so waiting until the end of the frame makes
		// sure the frame, with the panel already hidden, is fully rendered.
		yield return new WaitForEndOfFrame();

		Debug.LogWarning("Screen.width : " + Screen.width);
		Debug.LogWarning("Screen.height : " + Screen.height);
		
		// On a 1080x1920 screen the aspect is 0.5625 and scaleVal is about 1.0016, so wh =
		// floor(1081.7) = 1081, which is clamped to 1080. On a 1536x2048 screen scaleVal is about
		// 0.751, giving wh = 1153.
		float screenAspect = Screen.width * 1f / Screen.height;
		float scaleVal = 0.5633802816901409f / screenAspect;

		Debug.Log("screenAspect : " + screenAspect);
		Debug.Log("scaleVal : " + scaleVal);

		int posX = 0;

		Camera camera = GameObject.Find("nurieCamera").GetComponent<Camera>();
		Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(
			camera,
			nurieGO.transform.position
		);

		Debug.LogWarning("screenPos : " + screenPos);


		int posY = 0;

		Debug.LogWarning("posY : " + posY);

		float adjustX = 0;
		float adjustY = 0;
		float adjustW = 0;
		float adjustH = 0;

		int wh =(int) Mathf.Floor(Screen.width * scaleVal);

		if (wh > Screen.width) wh = Screen.width;

		// The rect is a wh-sized square whose corner is offset from the screen position of
		// nuriePartsRoot. The offset is half the screen width when scaleVal is at least 1, or half
		// of width times scaleVal otherwise.
		Rect rect = new Rect(screenPos.x - (Screen.width/2) + adjustX, screenPos.y - (Screen.width/2) + adjustY, wh - adjustW, wh - adjustH);
		if (scaleVal < 1f)
		{
			rect = new Rect(screenPos.x - (Screen.width* scaleVal / 2f) + adjustX, screenPos.y - (Screen.width * scaleVal / 2f) + adjustY, wh - adjustW, wh - adjustH);
		} 
		
		Debug.LogWarning("wh : " + wh);
		Debug.LogWarning("Screen.width : " + Screen.width);
		Debug.LogWarning("scaleVal : " + scaleVal);
		Debug.LogWarning("rect : " + rect);

		// The texture matches the rect size, so ReadPixels fills it starting at (0,0).
		Texture2D texture = new Texture2D((int)(wh - adjustW), (int)(wh - adjustH));
		texture.ReadPixels(rect, 0, 0);
		texture.Apply();

		// テクスチャの縮小
		if (textureScaleNum != 0) {
			// The texture is resized only when a target is given; the share and OK paths pass
			// 1024.
			TextureScale.Point (texture, textureScaleNum, textureScaleNum);
		}

		texture.Apply();

		byte[] bytes = texture.EncodeToPNG();
		string nurieName = "nurieClearImg" + _nurieNum + ".png";
		 

		string path = string.Empty;

		// There is one file per stage in persistentDataPath, and it is overwritten on every
		// capture.
		path = Application.persistentDataPath + "/" + nurieName;


		File.WriteAllBytes(path, bytes);

		yield return new WaitForEndOfFrame();

		// The callback runs before Destroy, so a callback that needs the texture later must copy
		// it.
		if (action != null) action(texture);

		Destroy(texture);

		// This reactivates the clear panel hidden during the capture, except in browse mode.
		if (!_nurieManager.GetBrowseMode()) {
			_gameClearRootGO.SetActive(true);
		}


	}

	/// <summary>
	/// Waits waitTime seconds of scaled time, then calls action once; it is used for the
	/// share-button cooldown.
	/// </summary>
	private IEnumerator DelayMethod(float waitTime, Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}

}
