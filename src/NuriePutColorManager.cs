/*
 * Stores, restores and undoes the colors painted on the block parts of one coloring picture. Each
 * part holds a color number in its GameBlockPartsInfo: an index into GamePuzzleColorList's
 * palette, or -1 for unpainted. Its material's "_DecalColor" shows either that palette color or
 * the current default background color. Start must run before InitColorArrFunc, because restoring
 * saved progress reads _defaultColorArr and _selectBgColorNum. SetPutColorFunc appends a snapshot
 * of every part's number and saves it, while UndoFunc reapplies the snapshot before the last one.
 * DataManager and ES2 keep progress per picture number.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class NuriePutColorManager : MonoBehaviour {

	/// <summary>
	/// Index-aligned with _childBlockPartsGameBlockPartsInfoArr; both are filled from the same
	/// GameObject array in InitColorArrFunc.
	/// </summary>
	private Renderer[] _childBlockPartsRendereArr; // パーツを塗る


	/// <summary>
	/// Undo history, oldest first: each entry holds one color number per part, and entry 0 is the
	/// state right after loading.
	/// </summary>
	private int[][] _putColorNumHistoryArr;
	// 何色目を塗ったかを保存する

	private int[] _putColorNumArr; // 塗った色番号を保存する、配列は、配置番号で保存しているので、100とか入る場合がある。

	private GameBlockPartsInfo[] _childBlockPartsGameBlockPartsInfoArr;
	private GamePuzzleColorList _gamePuzzleColorList;
	private NurieManager _nurieManager;
	private DataManager _dataManager;
	// デフォルト塗りようのカラー
	private Color[] _defaultColorArr;

	/// <summary>
	/// Index into _defaultColorArr; it is loaded from DataManager and flipped between 0 and 1 by
	/// ChangeBGColorFunc.
	/// </summary>
	private int _selectBgColorNum;

	private GameObject _nurieHintBG;

	void Start () {
		_nurieManager = GetComponent<NurieManager>();
		_dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
		_gamePuzzleColorList = GetComponent<GamePuzzleColorList>();
		_nurieHintBG = GameObject.Find("bgCanvas/root/nurieBG");
		SetBGColorFunc();
	}
	private void SetBGColorFunc() {
		// The stored choice picks one of the two defaults; the same color is applied to the hint
		// background image.
		_selectBgColorNum = _dataManager.GetBGColorNumFunc(_nurieManager.NurieNum);

		Color[] bgColorArr = GetBGColorFromNurieNumFunc(_nurieManager.NurieNum);
		_defaultColorArr = new Color[2];
		_defaultColorArr[0] = bgColorArr[0];
		_defaultColorArr[1] = bgColorArr[1];
		_nurieHintBG.GetComponent<Image>().color = _defaultColorArr[_selectBgColorNum];
	}


	public void ChangeBGColorFunc () {
		// The flip reads the saved value, not the field: 0 becomes 1, and any other value becomes
		// 0. The result is then saved.
		int currentBgColorNum = _dataManager.GetBGColorNumFunc(_nurieManager.NurieNum);

		if (currentBgColorNum == 0) {
			_selectBgColorNum = 1;
		}else{
			_selectBgColorNum = 0;
		}
		_dataManager.SetBGColorNumFunc(_nurieManager.NurieNum, _selectBgColorNum);

		// Only parts whose color number is -1 are repainted, so painted parts keep their colors.
		for (int i = 0; i < _childBlockPartsRendereArr.Length; i++) {
			if (_childBlockPartsGameBlockPartsInfoArr[i].GetPutColorNumFunc() == -1) {
				_childBlockPartsRendereArr[i].sharedMaterial.SetColor("_DecalColor", _defaultColorArr[_selectBgColorNum]);
			}
		}
		_nurieHintBG.GetComponent<Image>().color = _defaultColorArr[_selectBgColorNum];
	}
	// 黒縁と背景で色がついており、黒縁の色が薄い(_defaultColorArr[1]) 背景が純白(_defaultColorArr[0])の場合がある。(背景が白色の場合になる)
	private Color[] GetBGColorFromNurieNumFunc(int nurieNum)
	{
		// Index 0 is pure white and index 1 is 180/255 gray; for the picture numbers listed below
		// the two are swapped. For example, nurieNum 16 gives {gray, white}, so choice 0 fills
		// unpainted parts with gray.
		Color[] tmpDefaultColorArr = new Color[2];
	    Color defaultWhite = new Color(180 / 255f, 180 / 255f, 180 / 255f);
		tmpDefaultColorArr[0] = Color.white;
		tmpDefaultColorArr[1] = defaultWhite;
		if (nurieNum == 16 || nurieNum == 105 || nurieNum == 106 || nurieNum == 107 || nurieNum == 108 || nurieNum == 109 || nurieNum == 111 || nurieNum == 112 || nurieNum == 115 || nurieNum == 119 || nurieNum == 120 || nurieNum == 121 || nurieNum == 125 || nurieNum == 127 || nurieNum == 132 || nurieNum == 133 || nurieNum == 135 || nurieNum == 136 || nurieNum == 141 || nurieNum == 143 || nurieNum == 144 || nurieNum == 151 || nurieNum == 154 || nurieNum == 155 || nurieNum == 156 || nurieNum == 157 || nurieNum == 159 || nurieNum == 161 || nurieNum == 163 || nurieNum == 164 || nurieNum == 166 || nurieNum == 169 || nurieNum == 146 || nurieNum == 148 || nurieNum == 10018 || nurieNum == 10020 || nurieNum == 10022 || nurieNum == 10023 || nurieNum == 10026 || nurieNum == 10028 || nurieNum == 10030 || nurieNum == 10031 || nurieNum == 10032 || nurieNum == 10033 || nurieNum == 10034 || nurieNum == 10035 || nurieNum == 10036 || nurieNum == 10037 || nurieNum == 10039 || nurieNum == 10041 || nurieNum == 10043 || nurieNum == 10048 || nurieNum == 10049 || nurieNum == 10050 || nurieNum == 10051 || nurieNum == 10053 || nurieNum == 10055 || nurieNum == 10056 || nurieNum == 10059 || nurieNum == 10063 || nurieNum == 10065 || nurieNum == 10067 || nurieNum == 10068 || nurieNum == 10069 || nurieNum == 10071 || nurieNum == 10072 || nurieNum == 10073 || nurieNum == 10075 || nurieNum == 10078 || nurieNum == 20002 || nurieNum == 20007 || nurieNum == 20008 || nurieNum == 20010 || nurieNum == 20011 || nurieNum == 20014 || nurieNum == 20015 || nurieNum == 20016 || nurieNum == 20017 || nurieNum == 20020 || nurieNum == 20025 || nurieNum == 20032 || nurieNum == 20034 || nurieNum == 20036 || nurieNum == 20037 || nurieNum == 20044 || nurieNum == 20045 || nurieNum == 20046 || nurieNum == 20051 || nurieNum == 20058 || nurieNum == 20060 || nurieNum == 20068 || nurieNum == 20071 || nurieNum == 20074 || nurieNum == 20076 || nurieNum == 20080 || nurieNum == 20081 || nurieNum == 30001 || nurieNum == 40001 || nurieNum == 40002 || nurieNum == 40004 || nurieNum == 50002 || nurieNum == 50005 || nurieNum == 50006 || nurieNum == 50008 || nurieNum == 50009 || nurieNum == 60001 || nurieNum == 60002 || nurieNum == 60003 || nurieNum == 60004 || nurieNum == 60005 || nurieNum == 60006 || nurieNum == 60007 || nurieNum == 60008 || nurieNum == 60009 || nurieNum == 60010) {
			tmpDefaultColorArr[0] = defaultWhite;
			tmpDefaultColorArr[1] = Color.white;
		}
		return tmpDefaultColorArr;
	}

	// 配列を初期化するメソッド
	public void InitColorArrFunc (GameObject[] goArr) {
		// 履歴保存場所リセット
		_putColorNumHistoryArr = new int[1][];
		// 色を塗った番号を保存する配列を準備する
		_putColorNumArr = new int[goArr.Length];
		_childBlockPartsRendereArr = new Renderer[goArr.Length];
		_childBlockPartsGameBlockPartsInfoArr = new GameBlockPartsInfo[goArr.Length];
		for (int i = 0; i < goArr.Length; i++) {
			_childBlockPartsRendereArr[i] = goArr[i].GetComponent<Renderer>();
			_childBlockPartsGameBlockPartsInfoArr[i] = goArr[i].GetComponent<GameBlockPartsInfo>();
		}
		// 塗り絵画像を復元する
		SetNurieProgressColorFunc ();
		// SetNurieProgressColorFunc has already written the restored numbers into each part, so
		// reading them back here makes history entry 0 the loaded state.
		for (int i = 0; i < goArr.Length; i++) {
			_putColorNumArr[i] = _childBlockPartsGameBlockPartsInfoArr[i].GetPutColorNumFunc();
		}
		// The history holds this same array instance, not a copy.
		_putColorNumHistoryArr[0] = _putColorNumArr;
	}

	private void ConvertColorToColorNumFunc () {
		Debug.Log("ConvertColorToColorNumFunc");
		// Progress saved as raw colors is migrated to color numbers. The old palette is fetched
		// with NurieNum - 1, and part i is read under key i + 1.
		Color[] colorArr = _gamePuzzleColorList.GetOldColorArrFunc(_nurieManager.NurieNum - 1);
		for (int i=0; i<_childBlockPartsRendereArr.Length; i++) {
			Color putColor = _dataManager.GetNurieNrieProgressColorFunc(_nurieManager.NurieNum, i + 1);
			int colorNum = -1;
			for (int j=0; j<colorArr.Length; j++) {
				// The match uses exact Color equality; a saved color with no palette match is
				// stored as -1.
				if (colorArr[j] == putColor) {
					colorNum = j;
					break;
				}
			}
			_dataManager.SetNurieNrieProgressColorNumFunc(_nurieManager.NurieNum, i + 1, colorNum);
		}
		// Marks this picture as converted so SetNurieProgressColorFunc skips the migration next
		// time.
		_dataManager.SetIsConvertColoToColorNumEndFunc(_nurieManager.NurieNum, 1);
	}

	// 現在塗っている色を保存するメソッド
	public void SetPutColorFunc (GameObject go) {
		// C#の配列がコピーで渡せないので、仕方なくここはfor文で行います
		int length = _childBlockPartsGameBlockPartsInfoArr.Length;
		// A fresh array is built, so later painting cannot change a snapshot already stored in the
		// history.
		int[] copyArr = new int[length];
		for (int i=0; i<length; i++) {
			copyArr[i] = _childBlockPartsGameBlockPartsInfoArr[i].GetPutColorNumFunc();
		}
		// The history grows by one each call. For example, init plus two paints gives length 3.
		System.Array.Resize(ref _putColorNumHistoryArr, _putColorNumHistoryArr.Length + 1);


		_putColorNumHistoryArr[_putColorNumHistoryArr.Length - 1] = copyArr;
		_dataManager.SaveColorNumArr(copyArr, _nurieManager.NurieNum);
	}

	// 元に戻すメソッド
	public void UndoFunc () {
		// Targets the second-to-last snapshot. With length 3, target is 1 and the history then
		// shrinks to 2. With only the init entry (length 1), target clamps to 0 and the loaded
		// state is reapplied.
		int target = _putColorNumHistoryArr.Length - 2;
		if (target < 0) {
			target = 0;
		}
		// 全てのパーツに色を戻す
		int[] historyColorNumArr = _putColorNumHistoryArr[target];
		Color[] colorArr = _gamePuzzleColorList.GetColorArrFunc();

		for (int i=0; i<_childBlockPartsGameBlockPartsInfoArr.Length; i++) {
			// Unpainted parts (-1) get the current default color; others get the palette color at
			// their number.
			Color tmpColor = _defaultColorArr[_selectBgColorNum];
			int num = historyColorNumArr[i];
			if (num != -1) {
				tmpColor = colorArr[num];
			}
			_childBlockPartsGameBlockPartsInfoArr[i].SetPutColorNumFunc(num);
			GameObject go = _childBlockPartsRendereArr[i].gameObject;
			Renderer renderer = _childBlockPartsRendereArr[i];
			renderer.sharedMaterial.SetColor("_DecalColor", tmpColor);
			int putNum = _childBlockPartsGameBlockPartsInfoArr[i].GetPutColorNumFunc();
			int nameChangeNum = System.Convert.ToInt32(go.name.Replace("blockParts",string.Empty));
		}
		// The restored snapshot also becomes the saved progress.
		_dataManager.SaveColorNumArr(historyColorNumArr, _nurieManager.NurieNum);

		// Entry 0 is never removed, so repeated undo keeps returning to the loaded state.
		if (_putColorNumHistoryArr.Length > 1) {
			System.Array.Resize(ref _putColorNumHistoryArr, _putColorNumHistoryArr.Length - 1);
		}
	}

	// 塗り絵画像を復元するメソッド
	public void SetNurieProgressColorFunc () {

		// Only picture numbers up to 40 are checked for the color-to-number migration, and it runs
		// once per picture.
		if (_nurieManager.NurieNum <= 40) {
			Debug.LogWarning ("IsConvertColoToColorNumEndFunc : " + _dataManager.GetIsConvertColoToColorNumEndFunc(_nurieManager.NurieNum));
			if (!_dataManager.GetIsConvertColoToColorNumEndFunc(_nurieManager.NurieNum)) {
				bool isColorNum = false;
				Debug.LogWarning ("isColorNum : " + isColorNum);
				if (!isColorNum) {
					ConvertColorToColorNumFunc ();
				}
			}
		}
		// 本にある塗り絵か特定して、今はPlayerPrefs、将来Es2で保存しているものを使うのか特定する処理
		_dataManager.ConvertPlayerPrefasToES2Func (_nurieManager.NurieNum, _childBlockPartsRendereArr.Length, _defaultColorArr[_selectBgColorNum], true);
		// One color number is read per part and used by index i in the loop below.
		int[] colorNumArr = _dataManager.ReadColorNumArrFunc (_nurieManager.NurieNum, _childBlockPartsRendereArr.Length, _defaultColorArr[_selectBgColorNum], false);

		// 本来の色をちゃんと取得する
		Color[] colorArr = _gamePuzzleColorList.GetColorArrFunc();
		// An all-black palette is replaced with GetOriginalColorArr; an empty palette also counts
		// as all black here.
		bool isArrBlack = true;
		for (int i=0; i<colorArr.Length; i++) {
			if (colorArr[i] != Color.black) {
				isArrBlack = false;
				break;
			}
		}
		if (isArrBlack) {
			colorArr = _gamePuzzleColorList.GetOriginalColorArr();
		}

		// Each part gets the palette color for its number, or the default for -1. The number is
		// stored on the part so later snapshots and GetBlockPartsColorNumArrFunc see it.
		for (int i = 0; i < _childBlockPartsRendereArr.Length; i++) {
			int num = colorNumArr[i];
			Color color = _defaultColorArr[_selectBgColorNum];
			Debug.Log("SetNurieProgressColorFunc colorNum : " + num);
			if (num != -1) {
				color = colorArr[num];
			}
			if (color == Color.black) {
				color = colorArr[num];
			}
			Debug.Log("color : " + color);


			_childBlockPartsRendereArr[i].sharedMaterial.SetColor("_DecalColor", color);
			//色を塗ったという情報を保存する
			_childBlockPartsGameBlockPartsInfoArr[i].SetPutColorNumFunc(num);
		}
	}

	public void AttachColorFromColorEditModeFunc () {
		// Repaints every part from its stored number using the current palette, without changing
		// the stored numbers.
		Color[] colorArr = _gamePuzzleColorList.GetColorArrFunc();
		for (int i = 0; i < _childBlockPartsRendereArr.Length; i++) {
			int num = _childBlockPartsGameBlockPartsInfoArr[i].GetPutColorNumFunc();
			Color color = _defaultColorArr[_selectBgColorNum];
			if (num != -1) {
				color = colorArr[num];
				// A palette color exactly equal to the default is shown as 254/255 gray, so a
				// painted part differs from unpainted ones in GetIsNurieAllWhiteFunc's exact
				// comparison.
				if (color == _defaultColorArr[_selectBgColorNum]) {
					float defaultColorDivNum = 254/255f;
					Color tmpColor = new Color(defaultColorDivNum, defaultColorDivNum, defaultColorDivNum, 1);
					color = tmpColor;
				}
			}
			_childBlockPartsRendereArr[i].sharedMaterial.SetColor("_DecalColor", color);
			// 色を塗ったという情報は、変だとおもい保存しないことにした
		}
	}

	public bool GetIsNurieAllWhiteFunc () {
		// Returns true only if every part's "_DecalColor" exactly equals the current default; with
		// zero parts it returns true.
		for (int i = 0; i < _childBlockPartsRendereArr.Length; i++) {
			if (_childBlockPartsRendereArr[i].sharedMaterial.GetColor("_DecalColor") != _defaultColorArr[_selectBgColorNum]) {
				return false;
			}
		}
		return true;
	}
	public Color GetDefaultColorFunc () {
		return _defaultColorArr[_selectBgColorNum];
	}

	// テストプレイするための処理
	public void GameClearToSetBlockPartsInfoPutColorNumFunc () {
		// Derives each part's number from its material color: the first palette index with an
		// exactly equal color, or -1 when none matches, such as the default color.
		Color[] colorArr = _gamePuzzleColorList.GetColorArrFunc();
		for (int i = 0; i < _childBlockPartsGameBlockPartsInfoArr.Length; i++) {
			int colorNum = -1;
			for (int j = 0; j < colorArr.Length; j++) {
				Color c = colorArr[j];
				if (c == _childBlockPartsRendereArr[i].sharedMaterial.GetColor("_DecalColor")) {
					colorNum = j;
					break;
				}
			}
			_childBlockPartsGameBlockPartsInfoArr[i].SetPutColorNumFunc(colorNum);
		}
	}
	public int[] GetBlockPartsColorNumArrFunc () {
		// Returns a new array, so callers cannot alter the parts' stored numbers through it.
		int[] colorNumArr = new int[_childBlockPartsGameBlockPartsInfoArr.Length];
		for (int i=0; i<_childBlockPartsGameBlockPartsInfoArr.Length; i++) {
			colorNumArr[i] = _childBlockPartsGameBlockPartsInfoArr[i].GetPutColorNumFunc();
		}
		return colorNumArr;
	}

	public void ResetColorFunc () {
		// Only stored data change: the ES2 file for this picture is replaced with white for every
		// part, and -1 is saved for every part. Materials, part numbers and history stay as they
		// are.
		Color[] tmpColorArr = new Color[_childBlockPartsRendereArr.Length];
		int[] tmpIntArr = new int[_childBlockPartsRendereArr.Length];
		for (int i = 0; i < _childBlockPartsRendereArr.Length; i++) {
			tmpColorArr[i] = Color.white;
			tmpIntArr[i] = -1;
		}
		string str = "nurieProgressColor" + _nurieManager.NurieNum + ".es";
		if (ES2.Exists(str)) {
			ES2.Delete(str);
		}
		ES2.Save(tmpColorArr, str);
		_dataManager.SaveColorNumArr(tmpIntArr, _nurieManager.NurieNum);
	}
}
