/*
 * Builds the row of palette buttons for the coloring screen and switches between painting and
 * palette-edit modes. SetBtnColorFun loads the palette from GamePuzzleColorList, falls back to the
 * original palette when every entry is black, then destroys the old buttons and creates one
 * BtnColorClass button per color. The buttons call ClickBtnClorFunc, which sets SelectColorNum,
 * the index that GetSelectColorFunc reads and GetNextColorFunc advances. ChangeColorModeFunc flips
 * IsColorEditMode, sends an analytics event, and swaps the visible roots, the touch camera and the
 * picture's scale. Leaving edit mode pushes the edited palette into the existing buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BitBenderGames;
using System;
using UnityEngine.Networking;
using DG.Tweening;

public class ToolManager : MonoBehaviour {
	[SerializeField] private NurieManager _nurieManager;
	private DataManager _dataManager;
	// カラーボタン関係
	[SerializeField] private GameObject _btnColorPrefab, _btnColorParent;
	[SerializeField] private ScrollRect _scrollRect;
	[SerializeField] private GameObject _scrollHBar, _scrollVBar;
	[SerializeField] private GameObject[] _btnColorArr;
	private bool _isPuzzle; // パズルモードかどうか
	private GamePuzzleColorList _puzzleColorList;

	public Color[] ColorArr; // 色の配列
	public int SelectColorNum; // 現在選択されている色の配列番号
	[SerializeField] private GameObject _toolRootGO, _colorPutRootGO;
	[SerializeField] private MobileTouchCamera _mobileTouchCamera;
	[SerializeField] private ColorEditModeManager _colorEditModeManager;
	[SerializeField] private GameObject _colorEditRootGO;
	[SerializeField] private GamePuzzleColorList _gamePuzzleColorList;
	[SerializeField] private GameObject _nuriePartsRoot;
	[SerializeField] private Button _btnChangeColorMode;
	[SerializeField] private GameObject _btnSettingGO, _btnBackGO;

	public bool IsColorEditMode;
	void Start () {
		// Set to true right here, so scrolling and both scrollbars are always disabled below.
		_isPuzzle = true;
		_dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
		_btnChangeColorMode.gameObject.SetActive(false);
		_colorPutRootGO.SetActive(true);
		_mobileTouchCamera.enabled = true;
		_colorEditRootGO.SetActive(false);
		if (_isPuzzle)
		{
			_scrollRect.vertical = false;
			_scrollRect.horizontal = false;
			_scrollRect.horizontalScrollbar = null;
			_scrollRect.verticalScrollbar = null;
			_scrollHBar.SetActive(false);
			_scrollVBar.SetActive(false);
		}
		if (!StatusManager.IsDebugDsp)
		{
			// Only direct children of the tool root are checked; those whose name contains "Debug"
			// or "debug" are hidden unless debug display is on.
			for (int i = 0; i < _toolRootGO.transform.childCount; i++)
			{
				Transform childTF = _toolRootGO.transform.GetChild(i);
				if (!childTF)
				{
					continue;
				}
				if (childTF.name.IndexOf("Debug") != -1 || childTF.name.IndexOf("debug") != -1)
				{
					childTF.gameObject.SetActive(false);
				}
			}
		}
		_btnChangeColorMode.onClick.AddListener(() => {
			ChangeColorModeFunc();
		});
	}
	void Update () {
	}

	public void SetBtnColorFun () {
		bool isUnLockColorEditNurie = _dataManager.GetUnLockColorEditNurieNum(_nurieManager.NurieNum);
		bool isStageClear = _dataManager.GetIsStageClearFunc(_nurieManager.NurieNum) != 0;
		// The mode button appears only for pictures with color editing unlocked and a stage-clear
		// value of 0.
		bool isShowChangeModeBtn = !isStageClear && isUnLockColorEditNurie;
		if (isShowChangeModeBtn)
		{
			_btnChangeColorMode.gameObject.SetActive(true);
			// The first time the button is shown, the current colors are saved once. The flag
			// takes no picture number, so this happens once overall.
			if (!_dataManager.GetIsFirstSavedDefColorInEditColorFunc())
			{
				_colorEditModeManager.SaveColorFunc();
				_dataManager.SetIsFirstSavedDefColorInEditColorFunc(true);
			}
		}else{
			_btnChangeColorMode.gameObject.SetActive(false);
		}

		_puzzleColorList = GetComponent<GamePuzzleColorList> ();
		GetColorArrFunc ();
		bool isArrBlack = true;
		for (int i = 0; i < ColorArr.Length; i++) {
			if (ColorArr[i] != Color.black) {
				isArrBlack = false;
				break;
			}
		}
		// When the palette is all black, or empty, the original palette replaces it and each color
		// is written back as this picture's edit-mode color.
		if (isArrBlack) {
			ColorArr = _puzzleColorList.GetOriginalColorArr();
			for (int i = 0; i < ColorArr.Length; i++) {
				Color color = ColorArr[i];
				_dataManager.SetColorEditModeColorStr(_nurieManager.NurieNum, i, color);
			}
		}
		// Existing buttons are destroyed before the array is replaced; Unity defers Destroy to the
		// end of the frame.
		for (int i = 0; i < _btnColorArr.Length; i++) {
			Destroy(_btnColorArr[i]);
		}
		int colorArrLength = ColorArr.Length;
		_btnColorArr = new GameObject[colorArrLength];
		for (int i = 0; i < colorArrLength; i++) {
			Color color = ColorArr[i];
			int baseXNum = -220;
			int paddingXNum = 110;
			// x = -220 + 110 * i + 55, so i = 0 gives -165, i = 1 gives -55 and i = 4 gives 275.
			// The row shifts 50 left when the mode button is shown.
			int tmpX = baseXNum + paddingXNum * i + paddingXNum / 2;
			if (isShowChangeModeBtn)
			{
				tmpX -= 50;
			}
			int tmpY = -86;
			GameObject btnColorTmpGO = Instantiate (_btnColorPrefab);
			btnColorTmpGO.transform.SetParent (_btnColorParent.transform);
			btnColorTmpGO.transform.localPosition = new Vector3 (tmpX, tmpY, 0);
			btnColorTmpGO.transform.localScale = Vector3.one;
			btnColorTmpGO.name = "btnColor" + i.ToString ();
			BtnColorClass btnColorClass = btnColorTmpGO.AddComponent<BtnColorClass> ();
			// Each button is given this ToolManager and its index, which it passes back to
			// ClickBtnClorFunc.
			btnColorClass.InitFunc (GetComponent<ToolManager> (), i, color);
			_btnColorArr[i] = btnColorTmpGO;
		}
	}
	void GetColorArrFunc () {
		ColorArr = _puzzleColorList.GetColorArrFunc ();
	}

	// ボタンクリック時のメソッド
	public void ClickBtnClorFunc (int btnNum) {
		 SelectColorNum = btnNum;
		 // Every button, not only the clicked one, gets SelectBtnFunc after SelectColorNum is
		 // updated.
		 for (int i = 0; i < _btnColorArr.Length; i++) {
			 GameObject tmpGO = _btnColorArr[i];
			 tmpGO.GetComponent<BtnColorClass> ().SelectBtnFunc ();
		 }
	}

	// 選択している色を返すメソッド
	public Color GetSelectColorFunc () {
		return ColorArr[SelectColorNum];
	}
	// 次の色を返すメソッド
	public Color GetNextColorFunc (Color color) {
		Debug.Log ("GetNextColorFunc -------------");
		SelectColorNum++;
		// Wraps to the first color after the last one: with 5 colors, index 4 advances to 0.
		if (SelectColorNum > ColorArr.Length - 1) {
			SelectColorNum = 0;
		}
		for (int i = 0; i < _btnColorArr.Length; i++) {
			GameObject tmpGO = _btnColorArr[i];
			tmpGO.GetComponent<BtnColorClass>().SelectBtnFunc ();
		}
		return ColorArr[SelectColorNum];
	}

	public void ChangeColorModeFunc()
	{
		IsColorEditMode = !IsColorEditMode;

		// Analytics
		DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
		AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
		// The analytics event records the picture number, the new mode state and the total ink
		// count.
		Dictionary<string, string> contentsDic = new Dictionary<string, string>();
		contentsDic.Add("nurie_num", _nurieManager.NurieNum.ToString());
		contentsDic.Add("set_state", IsColorEditMode.ToString());
		contentsDic.Add("has_ink", dataManager.GetTotalInkNumFunc().ToString());
		allAnalyticsManager.CustomEventFunc("btn_colorEdit", contentsDic);


		// The picture's zoom and position are reset before either branch changes its scale.
		_nurieManager.ResetContentScaleAndPosFunc();
		if (IsColorEditMode)
		{
			// カラー編集
			_btnSettingGO.SetActive(false);
			_btnBackGO.SetActive(false);
			// Play time is not counted while editing colors, and the touch camera is disabled.
			_nurieManager.IsCountPlayTime = false;
			_colorEditModeManager.Init();
			// ぬりモード
			_colorPutRootGO.SetActive(false);
			_mobileTouchCamera.enabled = false;
			// 色リストモード
			_colorEditRootGO.SetActive(true);
	
			// In edit mode the picture is shown at half the painting scale (0.0014 against 0.0028)
			// and moved to (-150, 144); leaving edit mode restores it to the origin.
			_nuriePartsRoot.transform.localScale = Vector3.one * 0.0014f;
			_nuriePartsRoot.transform.localPosition = new Vector2(-150, 144);
		}else{
			_nurieManager.IsCountPlayTime = true;
			_btnSettingGO.SetActive(true);
			_btnBackGO.SetActive(true);
			// ぬりモード
			_colorPutRootGO.SetActive(true);
			_mobileTouchCamera.enabled = true;
			// 色リストモード
			_colorEditRootGO.SetActive(false);
	
			_nuriePartsRoot.transform.localScale = Vector3.one * 0.0028f;
			_nuriePartsRoot.transform.localPosition = Vector3.zero;
	
			Color[] newColorArr = _gamePuzzleColorList.GetColorArrFunc();
			// Button i takes palette entry i, so edited colors appear without rebuilding the
			// buttons.
			for (int i = 0; i < _btnColorArr.Length; i++)
			{
				_btnColorArr[i].GetComponent<BtnColorClass>().UpdateColorFromColorEditModeFunc(newColorArr[i]);
			}
		}
	}
}
