/*
 * Builds and runs a stage-select screen. Start picks one of four page layouts from StatusManager
 * flags and fills _qNumArr with one array of stage numbers per gallery page. It then sets up and
 * scrolls the page-button strip and calls SetStageFunc for the saved page. SetStageFunc spawns one
 * prefab per stage, each finished by a SetStageImageFunc coroutine, and the last coroutine to
 * finish scrolls the row and re-enables dragging. ChangeGameLevelFunc, called from the page
 * buttons, saves the new page under _galleryName and rebuilds the row; the remaining public
 * methods open dialogs, send analytics events or start an ad-gated stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Linq;
using SA.Analytics.Google;
using System;
using System.IO;

/// <summary>
/// Expects objects named DataManager, SoundManager and AllAnalyticsManager, plus the gallery button
/// hierarchy, to exist in the scene. They are looked up by name and dereferenced without null
/// checks.
/// </summary>
public class StageSelectManager : MonoBehaviour
{
	public int SelectStageNum;

	[SerializeField] GameObject _bgCanvasRootGO;
	[SerializeField] GameObject _dialogReview;

	[SerializeField] GameObject _scrollViewGO;
	[SerializeField] GameObject _btnScrollViewGO;
	[SerializeField] GameObject _stagePrefabGO;
	[SerializeField] GameObject _stageSetRoot;
	[SerializeField] RectTransform _contentRT;
	[SerializeField] GameObject _btnGalleryRootGO;
	[SerializeField] GameObject _nowLoadingGO;

	[SerializeField] ParticleManager _particleManager;
	[SerializeField] DialogStageClearTime _dialogStageClearTime;

	public Sprite SpriteAdMovieNurieName;

	DataManager _dataManager;
	bool _isBtnClick;

	string _folderPathStr;

	/// <summary>
	/// Zero-based index into _qNumArr of the page on screen. Button names and the premium unlock
	/// calls use this value plus one.
	/// </summary>
	int _galleryLevel;
	/// <summary>
	/// Counts SetStageImageFunc coroutines that have finished for the current page. When it reaches
	/// the page length, the row is scrolled and unlocked.
	/// </summary>
	int _loadedStageCnt;
	/// <summary>
	/// Index within the current page of the last played stage, used as the scroll target. It is 0
	/// when that stage is not on the page.
	/// </summary>
	int _inGalleryStageNum;

	/// <summary>
	/// One inner array per gallery page, holding its stage numbers in display order. Every page
	/// lookup indexes it with _galleryLevel.
	/// </summary>
	private int[][] _qNumArr;
	/// <summary>
	/// Stage numbers that keep the ad lock icon. Start sets it to an empty array, so
	/// SetStageImageFunc hides that icon on every stage.
	/// </summary>
	private int[] _adMovieQNumArr;

	ScrollRect _scrollRect;
	/// <summary>
	/// Tint for premium gallery text, applied to the ink counter and the page-button labels.
	/// </summary>
	Color _premiumColor = new Color(195f / 255f, 192f / 255f, 63f / 255f, 255f / 255f);
	SoundManager _soundManager;

	[SerializeField] GameObject _dialogNetworkErrorGO;
	[SerializeField] GameObject _dialogShortageInkNumGO;
	[SerializeField] GameObject _dialogUnlcokColorEditGO;
	[SerializeField] GameObject _dialogUnlcokColorEditEndGO;
	[SerializeField] GameObject _dialogUnlcokColorEditAnnounceGO;
	[SerializeField] GameObject _dialogUnLockPremiumGallery;
	[SerializeField] GameObject _dialogAdMovieNurie;

	public Sprite BtnColorEditGray;
	public Sprite BtnColorEditNormal;

	/// <summary>
	/// Key under which DataManager stores the last page: normal, specialGellery, premiumGellery or
	/// caldevanGellery. With IsBelledexGallery alone it stays normal.
	/// </summary>
	string _galleryName;

	/// <summary>
	/// Holds stage numbers 131 to 170, filled in Start and queried by GetIsRequestNurieFunc.
	/// </summary>
	private List<int> _requestNurieArr;
	/// <summary>
	/// Runs before Start. It makes sure a ManagerRootGO with a DontDestroyManager exists, creating
	/// both when missing, then calls GenDontDestroyFunc on it.
	/// </summary>
	void Awake()
	{
		GameObject go = GameObject.Find("ManagerRootGO");
		if (!go)
		{
			go = new GameObject("ManagerRootGO");
			go.AddComponent<DontDestroyManager>();
		}
		go.GetComponent<DontDestroyManager>().GenDontDestroyFunc();
	}
	// Use this for initialization
	void Start()
	{
		Debug.Log("StatusManager.IsCaldevanGallery : " + StatusManager.IsCaldevanGallery);
		Debug.Log("StatusManager.IsBelledexGallery : " + StatusManager.IsBelledexGallery);
		Debug.Log("StatusManager.IsSpecialGallery : " + StatusManager.IsSpecialGallery);

		// DataManager and SoundManager are found by name here and used for the rest of the
		// screen's life.
		_dialogUnLockPremiumGallery.SetActive(false);
		GameObject goDM = GameObject.Find("DataManager");
		_dataManager = goDM.GetComponent<DataManager>();
		GameObject goSM = GameObject.Find("SoundManager");
		_soundManager = goSM.GetComponent<SoundManager>();
		_soundManager.ChangeBGMFunc();

		_dialogNetworkErrorGO.SetActive(false);
		_dialogShortageInkNumGO.SetActive(false);

		_dialogReview.GetComponent<DialogReview>().Init();

		_inGalleryStageNum = 0;
		_isBtnClick = false;

		// Stretches both scroll views to the background canvas width and keeps their heights. For
		// example, a canvas 720 wide gives both views a width of 720.
		RectTransform bgCanvasRT = _bgCanvasRootGO.GetComponent<RectTransform>();
		RectTransform svRT = _scrollViewGO.GetComponent<RectTransform>();
		float scrollW = bgCanvasRT.sizeDelta.x;
		Debug.Log("scrollW : " + scrollW);
		svRT.sizeDelta = new Vector2(scrollW, svRT.sizeDelta.y);
		//ScrollView本体を再生成しないとcontentサイズ反映されないので作業用OFFにする
		_scrollViewGO.SetActive(false);
		_scrollViewGO.SetActive(true);
		_scrollRect = _scrollViewGO.GetComponent<ScrollRect>();

		RectTransform btnSvRT = _btnScrollViewGO.GetComponent<RectTransform>();
		btnSvRT.sizeDelta = new Vector2(scrollW, btnSvRT.sizeDelta.y);

		// Page count for the premium gallery; both branches give 9.
		int maxGalleryLvCnt = 9;
		if(StatusManager.IsDevServerTimeUrl)
		{
			maxGalleryLvCnt = 9;
		}

		// galleryLvCnt ends up as the number of page buttons left visible by the button loop
		// further down.
		int galleryLvCnt = 1;
		if(StatusManager.IsSpecialGallery)
		{
			// Special gallery pages are built from stage numbers 10001 to 10083 that DataManager
			// reports as unlocked. allStageCnt starts at 1 and the loop starts at 2, so 10001
			// always counts. For example, 24 more unlocked stages give 25, and CeilToInt(25/10) =
			// 3 pages.
			int adjustMaxStageNum = 83;
			int startSpecialBaseNum = 10000;
			int allStageCnt = 1;
			for(int i=2;i<=adjustMaxStageNum;i++)
			{
				if(_dataManager.GetUnLockSpecialNurieNum(startSpecialBaseNum + i))
				{
					allStageCnt++;
				}
			}

			int oneGalleryStageCnt = 10;
			galleryLvCnt = Mathf.CeilToInt(allStageCnt/(oneGalleryStageCnt*1.0f));
			_qNumArr = new int[galleryLvCnt][];
			// Highest unlocked number in the range. It stays 10000 when none is unlocked.
			int galleryNurieMax = 10000;
			for(int i=1;i<=adjustMaxStageNum;i++)
			{
				int checkNurieNum = startSpecialBaseNum + i;
				if(_dataManager.GetUnLockSpecialNurieNum(checkNurieNum))
				{
					galleryNurieMax = checkNurieNum;
				}
			}
			// Each page takes ten consecutive numbers from 10001 upward, and the last page is
			// shorter: with 25 stages the pages hold 10, 10 and 5. A slot whose number is above
			// galleryNurieMax stays 0.
			for(int i=0;i<_qNumArr.Length;i++)
			{
				int arrCnt = allStageCnt - oneGalleryStageCnt*i;
				if(arrCnt > oneGalleryStageCnt)
				{
					arrCnt = oneGalleryStageCnt;
				}
				_qNumArr[i] = new int[arrCnt];
				for(int k=0;k<_qNumArr[i].Length;k++)
				{
					int nurieNum = startSpecialBaseNum+k+1 + oneGalleryStageCnt*i;
					if(nurieNum <= galleryNurieMax)
					{
						_qNumArr[i][k] = nurieNum;
					}
				}
			}


			// Two fixed single-stage pages go in front of the computed ones. With 3 computed
			// pages, _qNumArr ends with length 5 and galleryLvCnt is 5, matching buttons
			// btnGallery1 to btnGallery5.
			galleryLvCnt+=2;
			int [][] baseArr = new int[_qNumArr.Length][];
			Array.Copy(_qNumArr, baseArr, _qNumArr.Length);
			Debug.Log("baseArr.Length : " + baseArr.Length);
			int [][] lastArr = new int[baseArr.Length+1+1][];
			lastArr[0] = new int[]{40006};
			lastArr[1] = new int[]{30001};
			for(int i=2;i<lastArr.Length;i++)
			{
				lastArr[i] = baseArr[i-2];			
			}
			_qNumArr = new int[lastArr.Length][];
			Array.Copy(lastArr, _qNumArr, _qNumArr.Length);
		}
		//プレミアムギャラリー
		else if(StatusManager.IsPremiumGallery)
		{
			// Premium gallery: nine pages of ten, with page i holding 20001+10i to 20010+10i.
			// allStageCnt is exactly pages times ten, so arrCnt is always 10 and the inner loop
			// fills each array.
			galleryLvCnt = maxGalleryLvCnt;

			int startPremiumBaseNum = 20000;
			int onePageNum = 10;
			int allStageCnt = galleryLvCnt*onePageNum;
			_qNumArr = new int[galleryLvCnt][];
			for(int i=0;i<_qNumArr.Length;i++)
			{
				int arrCnt = allStageCnt - onePageNum*i;
				if(arrCnt > onePageNum)
				{
					arrCnt = onePageNum;
				}
				_qNumArr[i] = new int[arrCnt];

				for(int k=0;k<onePageNum;k++)
				{
					int nurieNum = startPremiumBaseNum+k+1 + onePageNum*i;
					_qNumArr[i][k] = nurieNum;
				}
			}
		}
		//すみっコぐらしギャラリー
		else if(StatusManager.IsBelledexGallery)
		{
			// A single fixed page, so galleryLvCnt is 1 and only btnGallery1 stays visible.
			galleryLvCnt = 1;
			_qNumArr = new int[1][];
			_qNumArr[0] = new int []{60010,60009,60008,60006,60007};
		}
		else
		{
			// Normal gallery: 17 pages of ten consecutive numbers from 1 to 170, plus an 18th
			// page. SetWakuFunc and the scroll checks tie that last page to btnGallery50000.
			_qNumArr = new int[18][];
			_qNumArr[0] = new int []{1,2,3,4,5,6,7,8,9,10};
			_qNumArr[1] = new int []{11,12,13,14,15,16,17,18,19,20};
			_qNumArr[2] = new int []{21,22,23,24,25,26,27,28,29,30};
			_qNumArr[3] = new int []{31,32,33,34,35,36,37,38,39,40};
			_qNumArr[4] = new int []{41,42,43,44,45,46,47,48,49,50};
			_qNumArr[5] = new int []{51,52,53,54,55,56,57,58,59,60};
			_qNumArr[6] = new int []{61,62,63,64,65,66,67,68,69,70};
			_qNumArr[7] = new int []{71,72,73,74,75,76,77,78,79,80};
			_qNumArr[8] = new int []{81,82,83,84,85,86,87,88,89,90};
			_qNumArr[9] = new int []{91,92,93,94,95,96,97,98,99,100};
			_qNumArr[10] = new int []{101,102,103,104,105,106,107,108,109,110};
			_qNumArr[11] = new int []{111,112,113,114,115,116,117,118,119,120};
			_qNumArr[12] = new int []{121,122,123,124,125,126,127,128,129,130};
			_qNumArr[13] = new int []{131,132,133,134,135,136,137,138,139,140};
			_qNumArr[14] = new int []{141,142,143,144,145,146,147,148,149,150};
			_qNumArr[15] = new int []{151,152,153,154,155,156,157,158,159,160};
			_qNumArr[16] = new int []{161,162,163,164,165,166,167,168,169,170};

			_qNumArr[17] = new int []{50001,50002,50003,50004,50005,50006,50007,50008,50009,50010};
		}

		// Filled for every gallery type; only GetIsRequestNurieFunc reads it.
		_requestNurieArr = new List<int>();

		_requestNurieArr.Add(131);
		_requestNurieArr.Add(132);
		_requestNurieArr.Add(133);
		_requestNurieArr.Add(134);
		_requestNurieArr.Add(135);

		_requestNurieArr.Add(136);
		_requestNurieArr.Add(137);
		_requestNurieArr.Add(138);
		_requestNurieArr.Add(139);
		_requestNurieArr.Add(140);

		_requestNurieArr.Add(141);
		_requestNurieArr.Add(142);
		_requestNurieArr.Add(143);
		_requestNurieArr.Add(144);
		_requestNurieArr.Add(145);

		_requestNurieArr.Add(146);
		_requestNurieArr.Add(147);
		_requestNurieArr.Add(148);
		_requestNurieArr.Add(149);
		_requestNurieArr.Add(150);

		_requestNurieArr.Add(151);
		_requestNurieArr.Add(152);
		_requestNurieArr.Add(153);
		_requestNurieArr.Add(154);
		_requestNurieArr.Add(155);

		_requestNurieArr.Add(156);
		_requestNurieArr.Add(157);
		_requestNurieArr.Add(158);
		_requestNurieArr.Add(159);
		_requestNurieArr.Add(160);

		_requestNurieArr.Add(161);
		_requestNurieArr.Add(162);
		_requestNurieArr.Add(163);
		_requestNurieArr.Add(164);
		_requestNurieArr.Add(165);

		_requestNurieArr.Add(166);
		_requestNurieArr.Add(167);
		_requestNurieArr.Add(168);
		_requestNurieArr.Add(169);
		_requestNurieArr.Add(170);

		// Outside the normal gallery the scene's page buttons are reused. Destroy takes effect
		// only at the end of the frame, so btnGallery50000 is still a child during the collection
		// loop and is skipped there by name.
		if(StatusManager.IsSpecialGallery || StatusManager.IsPremiumGallery || StatusManager.IsCaldevanGallery || StatusManager.IsBelledexGallery)
		{
			//通常以外のギャラリーでは通常ギャラリー用のボタンは消す
			Destroy(GameObject.Find("btnGallery50000"));
			GameObject galleryRoot = GameObject.Find("Scroll View btn gallery/Viewport/Content");


			Sprite galleryBaseSprite;

			if(StatusManager.IsPremiumGallery)
			{
				Destroy(GameObject.Find("btnGallery1000"));
				Destroy(GameObject.Find("btnGallery4000"));

				// The premium gallery also drops btnGallery1000 and btnGallery4000, swaps both
				// backgrounds, makes the scroll view's Image transparent and recolors the ink
				// text.
				galleryBaseSprite = Resources.Load<Sprite>("stageSelect/common/btnPremiumGallery");
				GameObject.Find("stageSelectBG").GetComponent<Image>().sprite = Resources.Load<Sprite>("Common/premiumNurieBg");
				GameObject.Find("toolBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("Common/premiumToolBg");
				GameObject.Find("Scroll View").GetComponent<Image>().color = new Color(0,0,0,0);
				GameObject.Find("bgCanvas/inkManager/inkText").GetComponent<Text>().color = _premiumColor;
			}
			else
			{
				galleryBaseSprite = Resources.Load<Sprite>("stageSelect/common/btnSpecialGallery");
			}

			List<GameObject> btnGalleryList = new List<GameObject>();
			int lvCnt = 1;
			for(int i=0;i<galleryRoot.transform.childCount;i++)
			{
				GameObject childGO = galleryRoot.transform.GetChild(i).gameObject;
				if(childGO.name == "btnGallery50000")
				{
					continue;
				}
				// Collects every child whose name contains btnGallery except the root. In the
				// special gallery they are renamed btnGallery1, btnGallery2 and so on in child
				// order, so the number parsed below is their position.
				if(childGO.name.IndexOf("btnGallery") != -1 && childGO.name.IndexOf("btnGalleryRoot") == -1)
				{
					btnGalleryList.Add(childGO);
					Debug.Log("go.name : " + childGO.name);
					if(StatusManager.IsSpecialGallery)
					{
						childGO.name = "btnGallery" + lvCnt;
						lvCnt++;
					}
				}
			}
			for(int i=0;i<btnGalleryList.Count;i++)
			{
				Debug.Log("btnGalleryList[i] : " + btnGalleryList[i].name);
				GameObject baseBtnGalleryGO = btnGalleryList[i];
				// The text after btnGallery must be an integer, or Convert.ToInt32 throws. lvNum
				// is one-based, so SetGameLevelFunc receives the zero-based page index.
				int lvNum = Convert.ToInt32(baseBtnGalleryGO.name.Replace("btnGallery",string.Empty));
				if(StatusManager.IsSpecialGallery)
				{
					baseBtnGalleryGO.GetComponent<BtnGameLevel>().SetGameLevelFunc(lvNum-1);
				}

				// Buttons numbered above galleryLvCnt are hidden; in the premium gallery that
				// means anything above 9.
				if(lvNum <= galleryLvCnt)
				{
					baseBtnGalleryGO.SetActive(true);

					if(StatusManager.IsSpecialGallery)
					{
						//スペシャルギャラリーは3個目以降別の画像が割り当てられる
						if(lvNum > 2)
						{
							baseBtnGalleryGO.GetComponent<Image>().sprite = galleryBaseSprite;
						}
					}
					else if(StatusManager.IsBelledexGallery)
					{
						baseBtnGalleryGO.GetComponent<Image>().sprite = Resources.Load<Sprite>("stageSelect/btnCollaboration");						Transform btnTextTF = baseBtnGalleryGO.transform.Find("Text");
						btnTextTF.gameObject.SetActive(false);

					}
					else
					{
						baseBtnGalleryGO.GetComponent<Image>().sprite = galleryBaseSprite;
					}

					if(StatusManager.IsPremiumGallery)
					{
						baseBtnGalleryGO.transform.Find("Text").GetComponent<Text>().color = _premiumColor;
						//解禁してないナンバーには画像かぶせる
						if(_dataManager.GetUnLockPremiumGalleryNum(lvNum) == 0)
						{
							Sprite lockImage = Resources.Load<Sprite>("stageSelect/common/iconLockImg");
							GameObject iconLockGO = new GameObject("iconLockImg");
							iconLockGO.transform.SetParent(baseBtnGalleryGO.transform);
							iconLockGO.transform.localPosition = new Vector3(0,-40,0);
							iconLockGO.transform.localScale = Vector3.one;
							Image lockImg = iconLockGO.AddComponent<Image>();
							lockImg.sprite = lockImage;
							lockImg.SetNativeSize();
							lockImg.raycastTarget = false;
						}
					}
				}
				else
				{
					baseBtnGalleryGO.SetActive(false);
				}
			}
		}
		else
		{
			Destroy(GameObject.Find("btnGallery1000"));
			Destroy(GameObject.Find("btnGallery4000"));
		}

		_galleryName = "normal";
		if(StatusManager.IsSpecialGallery)
		{
			_galleryName = "specialGellery";
		}
		if(StatusManager.IsPremiumGallery)
		{
			_galleryName = "premiumGellery";
		}

		if(StatusManager.IsCaldevanGallery)
		{
			_galleryName = "caldevanGellery";
		}

		// Restores the saved page for this gallery, then clamps it to the last index. For example,
		// a saved 17 in a special gallery with 5 pages becomes 4.
		_galleryLevel = _dataManager.GetLastPlayGalleryNum(_galleryName);

		// Places the purchase button for the restored page when that premium page is locked.
		if(StatusManager.IsPremiumGallery)
		{
			SetBtnPurchasePremiumGalleryFunc();
		}

		if(_galleryLevel > (_qNumArr.Length-1))
		{
			_galleryLevel = (_qNumArr.Length-1);
		}

		Debug.Log("_galleryLevel : " + _galleryLevel);
		// The coroutine yields one frame before reading the target button. By then the padding set
		// further down in Start has been applied.
		StartCoroutine(SetWakuFunc());

		RectTransform galleryRT = GameObject.Find("Scroll View btn gallery/Viewport/Content").GetComponent<RectTransform>();

		// Offset added to the strip positions below. Later checks win, so a btnGallery50000 that
		// is still found gives 160 whatever was set before.
		int centerPosAdjust = -200;
		//スペシャルギャラリーは別計算
		if(StatusManager.IsSpecialGallery)
		{
			centerPosAdjust = 60;
		}

		if(GameObject.Find("btnGallery1000"))
		{
			centerPosAdjust = 0;
		}

		if(GameObject.Find("btnGallery50000"))
		{
			centerPosAdjust = 160;
		}

		// Page 0 or 1, values of 999 or more, and the last normal page with btnGallery50000
		// present all start the strip at x 0. Other pages use the table below; for example, page 3
		// with centerPosAdjust -200 gives -320+200 = -120. Pages 17 and up share -3050.
		if(_galleryLevel <= 1
		   ||
		   _galleryLevel >= 999
		   ||
		   (
			   _galleryLevel == (_qNumArr.Length-1) &&
			   GameObject.Find("btnGallery50000") &&
			   _galleryName == "normal"
		   )
	   )
		{
			galleryRT.localPosition = new Vector3(0,0,0);
		}
		else if(_galleryLevel == 2)
		{
			galleryRT.localPosition = new Vector3(-160-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 3)
		{
			galleryRT.localPosition = new Vector3(-320-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 4)
		{
			galleryRT.localPosition = new Vector3(-480-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 5)
		{
			galleryRT.localPosition = new Vector3(-660-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 6)
		{
			galleryRT.localPosition = new Vector3(-840-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 7)
		{
			galleryRT.localPosition = new Vector3(-1060-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 8)
		{
			galleryRT.localPosition = new Vector3(-1240-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 9)
		{
			galleryRT.localPosition = new Vector3(-1450-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 10)
		{
			galleryRT.localPosition = new Vector3(-1650-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 11)
		{
			galleryRT.localPosition = new Vector3(-1850-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 12)
		{
			galleryRT.localPosition = new Vector3(-2050-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 13)
		{
			galleryRT.localPosition = new Vector3(-2250-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 14)
		{
			galleryRT.localPosition = new Vector3(-2450-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 15)
		{
			galleryRT.localPosition = new Vector3(-2650-centerPosAdjust,0,0);
		}
		else if(_galleryLevel == 16)
		{
			galleryRT.localPosition = new Vector3(-2850-centerPosAdjust,0,0);
		}
		else if(_galleryLevel >= 17)
		{
			galleryRT.localPosition = new Vector3(-3050-centerPosAdjust,0,0);
		}

		Debug.Log("_galleryLevel : " + _galleryLevel);

		//ギャラリー数に応じてボタンの位置がズレないようにpaddingで調整
		int leftPadding = 40;
		// A single page uses a left padding of 248, two use 176, three use 64, and four or more
		// keep 40. SetLayoutHorizontal applies the padding at once.
		if(_qNumArr.Length == 1)
		{
			leftPadding = 248;
		}
		else if(_qNumArr.Length == 2)
		{
			leftPadding = 176;
		}
		else if(_qNumArr.Length == 3)
		{
			leftPadding = 64;
		}
		GameObject galleryContentGO = GameObject.Find("Scroll View btn gallery/Viewport/Content");
		galleryContentGO.GetComponent<HorizontalLayoutGroup>().padding.left = leftPadding;
		galleryContentGO.GetComponent<HorizontalLayoutGroup>().SetLayoutHorizontal();

		// Must be non-null before SetStageFunc, because SetStageImageFunc calls Contains on it.
		_adMovieQNumArr = new int[0];

		_nowLoadingGO.SetActive(false);
		SetStageFunc();

		CheckDialogReviewFunc();

		_dialogStageClearTime.gameObject.SetActive(false);
		// Hidden first so the clear time dialog only appears when StageClearEffectFunc shows it.
		StartCoroutine(StageClearEffectFunc());

		// Screen hit plus a custom event carrying the current total ink count.
		Manager.Client.SendScreenHit("SelectStage");
		AllAnalyticsManager alm = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
		Dictionary<string, string> customDic = new Dictionary<string, string>();
		customDic.Add("has_ink",_dataManager.GetTotalInkNumFunc().ToString());
		alm.CustomEventFunc("play_selet_stage",customDic);
	}

	/// <summary>
	/// Hides the selection frame, waits a frame, then has the current page's BtnGameLevel move the
	/// frame onto itself. Names are one-based, so page 2 targets btnGallery3. On the last page,
	/// btnGallery50000 is used instead when it exists.
	/// </summary>
	IEnumerator SetWakuFunc()
	{
		GameObject wakuGO = GameObject.Find("selectWaku");
		wakuGO.SetActive(false);
		yield return null;
		Transform targetBtn = _btnGalleryRootGO.transform.Find("btnGallery" + (_galleryLevel + 1));
		if(_btnGalleryRootGO.transform.Find("btnGallery50000") && _galleryLevel == (_qNumArr.Length-1))
		{
			targetBtn = _btnGalleryRootGO.transform.Find("btnGallery50000");
		}

		targetBtn.GetComponent<BtnGameLevel>().SetWakuPosFunc(wakuGO);
		wakuGO.SetActive(true);
	}

	public int[] GetAdMovieQNumArr()
	{
		return _adMovieQNumArr;
	}

	//5枚以上クリアしているとき
	void CheckDialogReviewFunc()
	{
		// Does nothing once DataManager reports review handling done. Otherwise it counts cleared
		// stages across all pages, stopping early at five. At five the review dialog opens, and
		// its inner dialog grows from scale 0 to 1 over 0.5 s after a 1 s delay.
		if(_dataManager.GetIsReviewEndFunc() == 1)
		{
			return;
		}
		int stageClearCnt = 0;
		for(int i=0;i<_qNumArr.Length;i++)
		{
			if(_qNumArr[i] != null)
			{
				for(int k=0;k<_qNumArr[i].Length;k++)
				{
					int nurieNum = _qNumArr[i][k];
					if(_dataManager.GetIsStageClearFunc(nurieNum)==1)
					{
						stageClearCnt++;
					}
					if(stageClearCnt >= 5)
					{
						break;
					}
				}
			}
			if(stageClearCnt >= 5)
			{
				break;
			}
		}
		if(stageClearCnt >= 5)
		{
			_dialogReview.SetActive(true);

			Transform dialogTF = _dialogReview.transform.Find("dialog");
			// Stops a pop that is already running, so the scale restarts from 0.
			dialogTF.DOKill(false);
			dialogTF.DOScale(0,0);
			dialogTF.DOScale(1,0.5f).SetDelay(1f).SetEase(Ease.OutBack);
		}
	}

	/// <summary>
	/// Rebuilds the stage row for _galleryLevel. It creates a StatusManager object when none is
	/// found and resets the loaded count before spawning. The loading overlay stays on and dragging
	/// stays off until the last image coroutine finishes.
	/// </summary>
	void SetStageFunc()
	{
		Debug.Log("_galleryLevel : " + _galleryLevel);
		_nowLoadingGO.SetActive(true);
		// Stops any move on the content so a tween started for an earlier page cannot finish after
		// this rebuild.
		_contentRT.DOKill(_contentRT);
		foreach(Transform childTF in _stageSetRoot.transform)
		{
			Destroy(childTF.gameObject);
		}

		UnLoadFunc();

		GameObject statusManageGO = GameObject.Find("StatusManager");
		if(!statusManageGO)
		{
			statusManageGO = new GameObject("StatusManager");
			statusManageGO.AddComponent<StatusManager>();
		}

		_loadedStageCnt = 0;

		int stageSetCnt = 0;

		if(_qNumArr[_galleryLevel] != null)
		{
			for(int i=0;i<_qNumArr[_galleryLevel].Length;i++)
			{
				int nurieNum = _qNumArr[_galleryLevel][i];

				// A stage that is already cleared gets color edit display mode turned on in
				// DataManager before its button is set up.
				bool isDSPColorEdit = _dataManager.GetIsDspColorEditModeFunc(nurieNum);

				//色ぬり開放してないストーリーをクリアしていたらここで表示モード変更
				if(!isDSPColorEdit && _dataManager.GetIsStageClearFunc(nurieNum)==1)
				{
					_dataManager.SetIsDspColorEditModeFunc(nurieNum,1);
				}

				// Stages sit 520 apart starting at x 358, so index 2 lands at 1398. A page with a
				// single stage is placed at 320 instead.
				int xPos = 358 + 520 * stageSetCnt;

				if(_qNumArr[_galleryLevel].Length == 1)
				{
					xPos = 320;
				}

				GameObject stageGO = Instantiate(_stagePrefabGO);
				// Assigning parent keeps the world transform, so scale and local position are
				// reset right after.
				stageGO.transform.parent = _stageSetRoot.transform;
				stageGO.transform.localScale = Vector3.one;
				stageGO.transform.localPosition = new Vector3(xPos,-398,0);

				BtnStage btnIns = stageGO.AddComponent<BtnStage>();
				
				if(StatusManager.IsPremiumGallery)
				{
					btnIns.Init(nurieNum,_dataManager,this.gameObject,true);
				}
				else
				{
					btnIns.Init(nurieNum,_dataManager,this.gameObject,true);
				}

				StartCoroutine(SetStageImageFunc(stageGO,nurieNum));
				stageSetCnt++;
			}
		}

		// Content width is 520 per gap between stages; for example, 10 stages give 4680. The row
		// is reset to x 300 here and scrolled later by SetStageImageFunc.
		_contentRT.sizeDelta = new Vector2(520*(stageSetCnt-1),100);
		//初期位置を明示的に設定
		_contentRT.transform.localPosition = new Vector3(300,0,0);
		_scrollRect.horizontal = false;

		// Index of the last played stage within this page, read by SetStageImageFunc as the scroll
		// target.
		_inGalleryStageNum = GetInGalleryStageNumFunc();

		Debug.Log("_inGalleryStageNum : " + _inGalleryStageNum);

	}

	/// <summary>
	/// Chooses between an interstitial cadence and the clear celebration. The choice depends on the
	/// clear-effect flag that DataManager stores for the last played stage.
	/// </summary>
	IEnumerator StageClearEffectFunc()
	{
		int checkStageNum = _dataManager.GetLastPlayStageNum();
		int isPlayStageClearEffect = _dataManager.GetIsPlayClearEffectFunc(checkStageNum);

		Debug.Log("checkStageNum :" + checkStageNum + " ,isPlayStageClearEffect : " + isPlayStageClearEffect
			+ " ,StatusManager.OldScene : " + StatusManager.OldScene);
		
		// Without a pending effect, a visit counter cycles: a stored 0 saves 1, 1 saves 2, and 2
		// resets to 0. On the reset an interstitial shows unless the ad-removal purchase is
		// recorded, so the ad comes on every third such visit.
		if(isPlayStageClearEffect != 1)
		{
			int visitSelectStage = _dataManager.GetVisitSelectStageFunc();

			Debug.LogWarning("visitSelectStage : " + visitSelectStage);

			if(visitSelectStage >= 2)
			{
				visitSelectStage = 0;

				bool isPurchasedUnlockAd = _dataManager.GetIsPurchasedUnlockAdFunc();
				Debug.LogWarning("isPurchasedUnlockAd : " + isPurchasedUnlockAd);

				if(!isPurchasedUnlockAd)
				{
					Debug.LogWarning("ShowInterstitialAd visitSelectStage : " + visitSelectStage);

					UM_AdManager.ShowInterstitialAd();
					yield return new WaitForSeconds(0.1f);
				}
			}
			else
			{
				visitSelectStage++;
			}
			_dataManager.SetVisitSelectStageFunc(visitSelectStage);
		}
		
		//ゲームクリア直後ならクリアエフェクトを再生
		else if(isPlayStageClearEffect == 1
			&& StatusManager.OldScene == "Game")
		{
			// Reached only when the flag is set and the previous scene was Game. A set flag seen
			// after any other scene skips both branches and stays set. Here the flag is cleared to
			// 0 so the effect does not replay, and the clear time dialog gets the times from
			// StatusManager.
			bool isPurchasedUnlockAd = _dataManager.GetIsPurchasedUnlockAdFunc();

			if(!isPurchasedUnlockAd)
			{
				UM_AdManager.ShowInterstitialAd();
				yield return new WaitForSeconds(0.1f);
			}

			_particleManager.StaegeSelectGameClearFunc();

			float clearTime = StatusManager.TmpStageClearTime;
			float bestTime = StatusManager.TmpStageClearBestTime;

			//クリアエフェクト再生済みにする
			_dataManager.SetIsPlayClearEffectFunc(checkStageNum,0);

			//クリアタイムのダイアログ表示
			_dialogStageClearTime.gameObject.SetActive(true);
			_dialogStageClearTime.SetDialogClearTimeFunc(clearTime,bestTime);
		}
	}

	/// <summary>
	/// Fills one stage prefab: best time, clear background, picture, recovery button, ad lock icon
	/// and name image, then counts itself as loaded. The child objects it looks up by name must
	/// exist in the prefab.
	/// </summary>
	IEnumerator SetStageImageFunc(GameObject go,int nurieNum)
	{
		Transform stageImg = go.transform.Find("stageImg");
		Transform bestTimeText = go.transform.Find("bestTimeText");

		Transform stageBG2 = go.transform.Find("stageBG2");

		float bestTime = _dataManager.GetStageClearBestTimeFunc(nurieNum);
		// A best time of 0 or less means none is recorded. Otherwise whole seconds are formatted
		// as a TimeSpan; for example, 3725.8 becomes 01:02:05.
		if(bestTime <= 0f)
		{
			bestTimeText.gameObject.GetComponent<Text>().text = "--:--:--";
		}
		else
		{
			bestTimeText.gameObject.GetComponent<Text>().text = TimeSpan.FromSeconds((int)bestTime).ToString();
		}

		if(_dataManager.GetIsStageClearFunc(nurieNum)==0)
		{
			stageBG2.gameObject.SetActive(false);

			bestTimeText.gameObject.SetActive(false);
		}

		//クリア絵があればファイルから、なければリソースから読み込む
		string nurieClearImgPath = "nurieClearImg" + nurieNum + ".png";
		nurieClearImgPath = Application.persistentDataPath+"/"+nurieClearImgPath;

		Transform btnRecoveryClearImage = go.transform.Find("btnRecoveryClearImage");

		//一旦は非アクティブに
		btnRecoveryClearImage.gameObject.SetActive(false);

		// An uncleared stage, or a cleared one without a saved file in persistentDataPath, uses
		// the frame sprite from Resources. Otherwise the saved PNG is read through WWW and wrapped
		// in a sprite pivoted at the bottom-left.
		if(_dataManager.GetIsStageClearFunc(nurieNum)==0 || !File.Exists(nurieClearImgPath))
		{
			string nurieName = "stageSelect/nurie/nurie"+nurieNum+"/nurie"+nurieNum+"_waku";
			ResourceRequest resReq = Resources.LoadAsync<Sprite>(nurieName);
			while(!resReq.isDone)	yield return 0;
			
			stageImg.GetComponent<Image>().sprite = resReq.asset as Sprite;
		}
		else
		{
			WWW www = new WWW("file://"+nurieClearImgPath);
			yield return www;
			float scaleVal = (640f/(Screen.width*1f));
			int wh = (int)Mathf.Round(640*scaleVal);

			Texture2D wwwTexture = www.texture;
			Sprite texture_sprite = Sprite.Create(wwwTexture, new Rect(0,0,wwwTexture.width,wwwTexture.height), Vector2.zero );
			stageImg.GetComponent<Image>().sprite = texture_sprite;

			Destroy(www.texture);
			www = null;
		}

		// Shows the recovery button when DataManager allows regeneration and the stage is cleared
		// or its file is missing. The sprite comes from the English folder for any language but
		// Japanese, and the premium gallery has its own sprite and tint.
		if(_dataManager.GetCanRecoveryNurieClearImageGenFunc(nurieNum))
		{
			if(_dataManager.GetIsStageClearFunc(nurieNum)==1 || !File.Exists(nurieClearImgPath))
			{
				btnRecoveryClearImage.gameObject.SetActive(true);

				Image btnImg = btnRecoveryClearImage.Find("image").GetComponent<Image>();
				string langPath = StatusManager.LanguageStr != SystemLanguage.Japanese.ToString() ? "english/stageSelect/" :"stageSelect/common/";

				if(StatusManager.IsPremiumGallery)
				{
					btnImg.sprite = Resources.Load<Sprite>(langPath + "btnRecoveryPremium");
					btnRecoveryClearImage.GetComponent<Image>().color = new Color(72f/255f,74f/255f,48f/255f,85f/255f);
				}
				else
				{
					btnImg.sprite = Resources.Load<Sprite>(langPath + "btnRecovery");
					btnRecoveryClearImage.GetComponent<Image>().color = new Color(1f,1f,1f,85f/255f);
				}
				btnImg.SetNativeSize();
			}
		}

		string langOpstion = string.Empty;
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
		{
			langOpstion = "_en";
		}

		Transform iconLockAdMovie = go.transform.Find("iconLockAdMovie");
		// The ad lock icon stays visible only for stages listed in _adMovieQNumArr that
		// DataManager still reports as locked (0).
		if(_adMovieQNumArr.Contains(nurieNum))
		{
			//とっくに解禁していたら消す
			if(_dataManager.GetIsStageUnLockFunc(nurieNum)!=0)
			{
				iconLockAdMovie.gameObject.SetActive(false);
			}
		}
		else
		{
			iconLockAdMovie.gameObject.SetActive(false);
		}

		Transform stageNameGO = go.transform.Find("stageName");

		// For non-Japanese languages the name path ends in _en. For example, stage 12 loads
		// stageSelect/nurie/nurie12/txtStageName12_en.
		string txtImgStr = "stageSelect/nurie/nurie" + nurieNum + "/txtStageName" + nurieNum + langOpstion;

		ResourceRequest txtImgResReq = Resources.LoadAsync<Sprite>(txtImgStr);
		while(!txtImgResReq.isDone)	yield return 0;
		
		stageNameGO.GetComponent<Image>().sprite = txtImgResReq.asset as Sprite;
		stageNameGO.GetComponent<Image>().SetNativeSize();

		//動画で解禁かつ未解禁
		Debug.Log("動画解禁処理 : " + nurieNum);
		Debug.Log("動画解禁処理 偶数 : " + (nurieNum%2==0));
		Debug.Log("動画解禁処理 no.x9 : " + (nurieNum%10==9));
		Debug.Log("動画解禁処理 playstate: " + _dataManager.GetNuriePlayingStatusFunc(nurieNum));
		Debug.Log("動画解禁処理 hasColorEdit: " + _dataManager.GetIsDspColorEditModeFunc(nurieNum));
		Debug.Log("動画解禁処理 is clear : " + _dataManager.GetIsStageClearFunc(nurieNum));
		// A stage that passes IsAdMovieNurieFunc gets the shared ad-unlock name sprite and a
		// Button. Its click opens the ad dialog for the nurieNum captured by this call, and the
		// name background is hidden.
		if(IsAdMovieNurieFunc(nurieNum))
		{
			Debug.LogWarning("動画解禁処理 : " + nurieNum);
			Image txtStageNameImg = stageNameGO.GetComponent<Image>();
			txtStageNameImg.sprite = SpriteAdMovieNurieName;
			txtStageNameImg.raycastTarget = true;
			txtStageNameImg.SetNativeSize();

			UnityEngine.UI.Button btn = stageNameGO.gameObject.AddComponent<UnityEngine.UI.Button>();

			//ボタンへ登録する
			btn.onClick.AddListener(() => {
				ShowDialogAdMovieNurieFunc(nurieNum);
			});	

			//名前の背景表示を消す
			stageNameGO.parent.Find("nameBG").gameObject.SetActive(false);
		}

		//指定個数生成完了したらnowロード消して、x戻すアニメを実行
		_loadedStageCnt++;
		// Whichever coroutine brings the count up to the page length scrolls the row to put stage
		// _inGalleryStageNum in view; index 2 gives -520*2-40 = -1080. The move is instant on
		// first load and takes 0.75 s after a page button press. On completion it hides the
		// overlay and re-enables dragging.
		if(_loadedStageCnt == _qNumArr[_galleryLevel].Length)
		{
			float moveDuration = _isBtnClick == true ? 0.75f : 0;
			int posVal = -520*_inGalleryStageNum-40;
			_contentRT.DOLocalMoveX(posVal,moveDuration).SetEase(Ease.OutCubic).OnComplete(
				() => {
				_nowLoadingGO.SetActive(false);
				_scrollRect.horizontal = true;
				});
		}
	}

	/// <summary>
	/// True only for normal-gallery stages numbered 10000 or below, on page index 4 or later, with
	/// no ad-removal purchase recorded. The number must be even or end in 9, and the stage must be
	/// untouched: not playing, no color edit mode, not cleared and no ad shown. On page 5, stages
	/// 52 or 59 can qualify, but 51 never does.
	/// </summary>
	public bool IsAdMovieNurieFunc(int nurieNum)
	{
		if(nurieNum > 10000)
		{
			return false;
		}

		if(StatusManager.IsSpecialGallery)
		{
			return false;
		}

		if(StatusManager.IsPremiumGallery)
		{
			return false;
		}

		if(StatusManager.IsCaldevanGallery)
		{
			return false;
		}

		if(StatusManager.IsBelledexGallery)
		{
			return false;
		}

		if(_galleryLevel < 4)
		{
			return false;
		}

		if(_dataManager.GetIsPurchasedUnlockAdFunc())
		{
			return false;
		}

		if(nurieNum%2==0 || nurieNum%10==9)
		{
			if(_dataManager.GetNuriePlayingStatusFunc(nurieNum)==0
				&& !_dataManager.GetIsDspColorEditModeFunc(nurieNum)
				&& _dataManager.GetIsStageClearFunc(nurieNum)==0
				&& !_dataManager.GetIsShowedAdMovieFunc(nurieNum)
			)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Records the stage as last played before opening the dialog. ShowAdMovieNurieFunc reads it
	/// back, so this must run first.
	/// </summary>
	public void ShowDialogAdMovieNurieFunc(int nurieNum)
	{
		Debug.LogWarning("ShowDialogAdMovieNurieFunc");
		_dataManager.SetLastPlayStageNum(nurieNum);
		_dialogAdMovieNurie.gameObject.SetActive(true);
	}

	public GameObject GetDialogAdMovieNurieFunc()
	{
		return _dialogAdMovieNurie;
	}

	/// <summary>
	/// Asks AdMovieManager for a video and passes a callback. The callback re-finds DataManager if
	/// the reference was destroyed and marks the saved stage as ad-shown. It then sends an event,
	/// sets the scene statics and loads Game.
	/// </summary>
	public void ShowAdMovieNurieFunc()
	{
		AdMovieManager adMovieManager = GameObject.Find("AdMovieManager").GetComponent<AdMovieManager>();
		adMovieManager.ShowAdMovieNurieFunc(()=>
		{
			if(!_dataManager)
			{
				GameObject goDM = GameObject.Find("DataManager");
				if(goDM)
				{
					_dataManager = goDM.GetComponent<DataManager>();
				}
			}

			int nurieNum = _dataManager.GetLastPlayStageNum();
			_dataManager.SetIsShowedAdMovieFunc(true,nurieNum);

				AllAnalyticsManager alm = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
				Dictionary<string, string> customDic = new Dictionary<string, string>();
				customDic.Add("nurie_num",nurieNum.ToString());
				customDic.Add("has_ink",_dataManager.GetTotalInkNumFunc().ToString());
				alm.CustomEventFunc("unlock_nurie_ad_movie",customDic);
			
			StatusManager.OldScene = "SelectStage";
			StatusManager.NowScene = "Game";

			// LoadScene finishes after this frame, so the click sound and the deactivation below
			// still run.
			SceneManager.LoadScene("Game");
			
			GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(this.gameObject);
			this.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Takes a zero-based page index and returns at once for the current page. Otherwise it zeroes
	/// scroll velocity so inertia cannot carry into the new row, saves the page and rebuilds the
	/// row. The rebuild animates because _isBtnClick is now true, and the purchase button is
	/// refreshed.
	/// </summary>
	public void ChangeGameLevelFunc(int gameLevel)
	{
		if(gameLevel == _galleryLevel)
		{
			return;
		}

		Debug.Log("_galleryLevel : " + _galleryLevel + " , gameLevel : " + gameLevel);

		//ボタン実行したか、スワイプ実行したか
		_isBtnClick = true;

		//慣性を破壊する
		_scrollViewGO.GetComponent<ScrollRect>().velocity = Vector2.zero;

		_galleryLevel = gameLevel;

		_dataManager.SetLastPlayGalleryNum(_galleryName,_galleryLevel);

		UnLoadFunc();
		SetStageFunc();

		SetBtnPurchasePremiumGalleryFunc();
	}

	//プレミアムで購入されてないギャラリーのときは購入ボタンを設置する
	void SetBtnPurchasePremiumGalleryFunc()
	{
		// Acts only in the premium gallery. Any existing btnPurchaseBig is destroyed, and a new
		// one is built under bgCanvas/bottom when page _galleryLevel+1 is locked (0). Its click
		// opens the unlock dialog and, if PurchaseManager exists, passes that page number to its
		// PremiumGalleryManager.
		Debug.Log("SetBtnPurchasePremiumGalleryFunc _galleryLevel : " + _galleryLevel);
		if(StatusManager.IsPremiumGallery)
		{
			GameObject btnPurchaseLargeGO = GameObject.Find("btnPurchaseBig");
			if(btnPurchaseLargeGO)
			{
				Destroy(btnPurchaseLargeGO);
			}

			//購入されてないギャラリーのときは、購入ボタンを設置
			if(_dataManager.GetUnLockPremiumGalleryNum(_galleryLevel+1)==0)
			{
				Transform bottomTF = GameObject.Find("bgCanvas/bottom").transform;
				btnPurchaseLargeGO = new GameObject("btnPurchaseBig");
				btnPurchaseLargeGO.transform.SetParent(bottomTF);
				btnPurchaseLargeGO.transform.localPosition = new Vector3(0,-218,0);
				btnPurchaseLargeGO.transform.localScale = Vector3.one;
				Image img = btnPurchaseLargeGO.AddComponent<Image>();
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
				{
					img.sprite = Resources.Load<Sprite>("english/stageSelect/btnUnLockPremiumGallery");
				}
				else
				{
					img.sprite = Resources.Load<Sprite>("stageSelect/btnUnLockPremiumGallery");
				}
				img.SetNativeSize();

				UnityEngine.UI.Button btn = btnPurchaseLargeGO.AddComponent<UnityEngine.UI.Button>();

				//ボタンへ登録する
				btn.onClick.AddListener(() => {
					Debug.Log("SetBtnPurchasePremiumGalleryFunc btnPurchaseBig onClick");
					ShowDialogPurchasePremiumGalleryFunc();
					GameObject goPGM = GameObject.Find("PurchaseManager");
					if(goPGM)
					{
						PremiumGalleryManager pgmIns = goPGM.GetComponent<PremiumGalleryManager>();
						pgmIns.SetBtnPositionFunc(_galleryLevel+1);
					}

				});	
			}
		}
	}

	/// <summary>
	/// Sends an error hit, opens the network error dialog and sends a custom event tagged with the
	/// current scene.
	/// </summary>
	public void ShowDialogNetworkErrorFunc()
	{
		Manager.Client.SendEventHit("network_error",StatusManager.NowScene,"error",1,false);
		_dialogNetworkErrorGO.SetActive(true);
		AllAnalyticsManager alm = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
		Dictionary<string, string> customDic = new Dictionary<string, string>();
		customDic.Add("scene_name",StatusManager.NowScene);
		alm.CustomEventFunc("show_dialog_network_error",customDic);
	}

	/// <summary>
	/// Opens the color-edit unlock dialog and sends the same hit and custom event as
	/// ShowDialogNetworkErrorFunc.
	/// </summary>
	public void ShowDialogUnLockColorEditFunc()
	{
		Manager.Client.SendEventHit("network_error",StatusManager.NowScene,"error",1,false);
		_dialogUnlcokColorEditGO.SetActive(true);
		AllAnalyticsManager alm = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
		Dictionary<string, string> customDic = new Dictionary<string, string>();
		customDic.Add("scene_name",StatusManager.NowScene);
		alm.CustomEventFunc("show_dialog_network_error",customDic);
	}

	/// <summary>
	/// Replaces the clear particles with the color-edit unlock particles, then opens the end
	/// dialog.
	/// </summary>
	public void ShowDialogUnLockColorEditEndFunc()
	{
		_particleManager.OffGameClearParticleFunc();
		_particleManager.StaegeSelectUnLockColorEditFunc();
		_dialogUnlcokColorEditEndGO.SetActive(true);
	}

	public void ShowDialogShortageInkFunc()
	{
		Manager.Client.SendEventHit("network_error",StatusManager.NowScene,"error",1,false);
		_dialogShortageInkNumGO.SetActive(true);
		DataManager dmIns = GameObject.Find("DataManager").GetComponent<DataManager>();
		AllAnalyticsManager alm = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
		Dictionary<string, string> customDic = new Dictionary<string, string>();
		customDic.Add("scene_name",StatusManager.NowScene);
		customDic.Add("has_ink",dmIns.GetTotalInkNumFunc().ToString());
		alm.CustomEventFunc("show_dialog_shortage_ink",customDic);
	}

	public void ShowDialogUnLockColorEditAnnounceFunc()
	{
		_particleManager.OffGameClearParticleFunc();
		_particleManager.StaegeSelectUnLockColorEditFunc();
		_dialogUnlcokColorEditAnnounceGO.SetActive(true);
	}

	/// <summary>
	/// Reuses the network error dialog but replaces its Text with a no-video message, in Japanese
	/// or, for any other language, English.
	/// </summary>
	public void ShowDialogAdMovieErrorFunc()
	{
		Manager.Client.SendEventHit("adMovie_error",StatusManager.NowScene,"error",1,false);
		Text dlText = _dialogNetworkErrorGO.transform.Find("Text").GetComponent<Text>();
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
		{
			dlText.text = "Video ad did not exist.\nPlease try again in a few hours.";
		}
		else
		{
			dlText.text = "動画広告が存在しませんでした。\n数時間後に再度お試しください。";
		}
		_dialogNetworkErrorGO.SetActive(true);
		DataManager dmIns = GameObject.Find("DataManager").GetComponent<DataManager>();
		AllAnalyticsManager alm = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
		Dictionary<string, string> customDic = new Dictionary<string, string>();
		customDic.Add("scene_name",StatusManager.NowScene);
		customDic.Add("has_ink",dmIns.GetTotalInkNumFunc().ToString());
		alm.CustomEventFunc("show_dialog_shortage_ad_movie",customDic);
	}

	public void ShowDialogPurchasePremiumGalleryFunc()
	{
		_dialogUnLockPremiumGallery.SetActive(true);
	}

	//ギャラリー選択を保存
	public void SetSelectGalleryStateFunc()
	{
		// Saves the current page so the next Start restores it.
		Debug.Log("SetSelectGalleryStateFunc _galleryName : " + _galleryName + " , _galleryLevel : " + _galleryLevel);
		_dataManager.SetLastPlayGalleryNum(_galleryName,_galleryLevel);
	}

	/// <summary>
	/// True only for stage numbers 131 to 170.
	/// </summary>
	public bool GetIsRequestNurieFunc(int nurieNum)
	{
		return _requestNurieArr.Contains(nurieNum);
	}

	/// <summary>
	/// Searches the current page for the last played stage and returns its index. It returns 0 when
	/// the stage is absent, so the row scrolls to the first stage.
	/// </summary>
	int GetInGalleryStageNumFunc()
	{
		//現在ヶ所のステージナンバー
		int nowStageNum = _dataManager.GetLastPlayStageNum();
		if(_qNumArr[_galleryLevel] != null)
		{
			for(int i=0;i<_qNumArr[_galleryLevel].Length;i++)
			{
				if(_qNumArr[_galleryLevel][i] == nowStageNum)
				{
					return i;
				}
			}
		}

		return 0;
	}

	public int GetGalleryLevelNumFunc()
	{
		return _galleryLevel;
	}

	/// <summary>
	/// Ink cost to unlock the current premium page: 300 for index 8, the ninth page, and 150 for
	/// every other page.
	/// </summary>
	public int GetUnlockPremiumGalleryConsumeInkValFunc()
	{
		//ギャラリー9個目だけ300
		if(_galleryLevel == 8)
		{
			return 300;
		}

		return 150;
	}

	/// <summary>
	/// Waits waitTime seconds of scaled time, then invokes action.
	/// </summary>
	private IEnumerator DelayMethod(float waitTime, Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}

	/// <summary>
	/// Frees assets nothing references any longer and forces a garbage collection. SetStageFunc
	/// calls it right after destroying the old stage objects.
	/// </summary>
	void UnLoadFunc()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	/// <summary>
	/// The same cleanup runs whenever this component is disabled, including when the scene unloads.
	/// </summary>
	private void OnDisable()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
