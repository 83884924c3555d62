/*
 * Judges a coloring puzzle from NurieManager.NurieContactBlockInfoStr, which holds one line per
 * block. Init turns each line's slash list after the colon into neighbor numbers and hands them to
 * the GameBlockPartsInfo on the matching blockParts child. The judge methods then scan those
 * blocks and compare their material colors with NuriePutColorManager's default color and with
 * their neighbors. JudgeHintFunc toggles a hint view that hides blocks and later restores them.
 * Init reads NurieNum, so NurieManager must already hold it.
 */
using UnityEngine;
using System;



public class NurieJudegeManager : MonoBehaviour {
	NurieManager _nurieManager;
	NuriePutColorManager _nuriePutColorManager;
	int[][] _blockPartsJudegeInfoArr;
	int _nurieNum;
	[SerializeField] GameObject _nuriePartsGO;
	[SerializeField] GameObject _hintTxtGO;
	string _folderPathStr;
	GameObject[] _blockPartsGOArr;
	string _blockPartsInfoFilePathStr;
	Vector3[] _oldPosArr;
	NurieSetParts _nurieSetParts;
	const float _hintActivePosZ = -1f;
	GameObject _nurieHintBG;

	void Start () {
		// The background is found by its scene path and shown at start whatever the hint state.
		_nurieHintBG = GameObject.Find("bgCanvas/root/nurieBG");
		_nurieHintBG.SetActive(true);
	}

	public bool IsHintMode {get; set;}

	public void Init () {
		_nurieManager = GetComponent<NurieManager>();
		_nurieSetParts = GetComponent<NurieSetParts>();
		_nuriePutColorManager = GetComponent<NuriePutColorManager>();
		_nurieNum = _nurieManager.NurieNum;
		_blockPartsInfoFilePathStr = "nurieBlockPartsInfo" + _nurieNum;
		_folderPathStr = "Assets/AssetBundleSources/game/nurieData/release201704/nurie" + _nurieNum + "/images";
		ReadContactFileFunc();
		// The hint text stays hidden until JudgeHintFunc turns hint mode on.
		_hintTxtGO.SetActive(false);
	}

	void ReadContactFileFunc () {
		char[] splitChar = { '\n' };
		string[] splitArr = NurieManager.NurieContactBlockInfoStr.Split(splitChar);

		bool isLoadPrefab = _nurieSetParts.GetIsLoadPrefabFunc();

		string[] blockInfoLineArr = new string[]{};
		for (var i = 0; i < splitArr.Length; i++) {
			// Drops empty lines and one-character lines, such as a lone carriage return left by
			// CRLF text.
			if (splitArr[i] != string.Empty && splitArr[i].Length > 1) {
				Array.Resize(ref blockInfoLineArr, blockInfoLineArr.Length + 1);
				blockInfoLineArr[blockInfoLineArr.Length - 1] = splitArr[i];
			}
		}

		_blockPartsJudegeInfoArr = new int[blockInfoLineArr.Length][];
		_blockPartsGOArr = new GameObject[blockInfoLineArr.Length];

		char[] blockSplitChar = { ':' };
		char[] contactSplitChar = { '/' };
		for (var i = 0; i < blockInfoLineArr.Length; i++) {
			string[] blockSplitArr = blockInfoLineArr[i].Split(blockSplitChar);
			// Only the text after the colon is used. A block is identified by its line order, not
			// by the number before the colon.
			string[] contactArr = blockSplitArr[1].Split(contactSplitChar);

			_blockPartsJudegeInfoArr[i] = new int[]{};
			for (var j = 0; j < contactArr.Length; j++) {
				Array.Resize(ref _blockPartsJudegeInfoArr[i], _blockPartsJudegeInfoArr[i].Length + 1);
				// Empty entries and a trailing carriage return become -1. For example, "3:2/5/\r"
				// gives [2, 5, -1].
				if (contactArr[j] == string.Empty || contactArr[j] == "\r") {
					_blockPartsJudegeInfoArr[i][_blockPartsJudegeInfoArr[i].Length - 1] = -1;
				} else {
					_blockPartsJudegeInfoArr[i][_blockPartsJudegeInfoArr[i].Length - 1] = Convert.ToInt32(contactArr[j]);
				}
			}
		}

		for(int i=0;i<_blockPartsJudegeInfoArr.Length;i++){
			// Parsed line i is tied to the child named blockParts(i+1), so the line order must
			// match the child numbering.
			Transform t = _nuriePartsGO.transform.Find("blockParts"+(i+1));
			_blockPartsGOArr[i] = t.gameObject;

			GameBlockPartsInfo gbpi = t.gameObject.GetComponent<GameBlockPartsInfo>();
			if(!gbpi){
				gbpi = t.gameObject.AddComponent<GameBlockPartsInfo>();
			}
			gbpi.SetContactBlockPartsArrFunc(_blockPartsJudegeInfoArr[i]);
		}
	}

	/// <summary>
	/// Fails as soon as any block still has the default color or has a neighbor that breaks the
	/// color rule. It returns true only when every block passes.
	/// </summary>
	public bool IsJudgeClearFunc(){
		int cnt = _blockPartsGOArr.Length;
		for(int i=0;i<cnt;i++){
			GameBlockPartsInfo gbpi = _blockPartsGOArr[i].GetComponent<GameBlockPartsInfo>();
			Color c = gbpi.GetMaterialColorFunc();
			if(c == _nuriePutColorManager.GetDefaultColorFunc()){
				return false;
			}
			if(!_blockPartsGOArr[i]){
				continue;
			}
			if(!gbpi){
				continue;
			}
			if(!gbpi.CheckIsCorrectContactBlockColorFunc()){
				Debug.LogWarning("JudgeClearFunc : " + _blockPartsGOArr[i].name);
				return false;
			}
		}
		return true;
	}


	/// <summary>
	/// Returns true as soon as one block still holds the default color.
	/// </summary>
	public bool GetIsRemainWhiteFunc(){
		int cnt = _blockPartsGOArr.Length;

		GameObject[] whiteBlockPartsGOArr = new GameObject[cnt];
		for(int i=0;i<cnt;i++){
			Color c = _blockPartsGOArr[i].GetComponent<GameBlockPartsInfo>().GetMaterialColorFunc();
			if(c == _nuriePutColorManager.GetDefaultColorFunc()){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// In hint mode, each block is hidden and its local position saved. A block is shown again only
	/// if some neighbor shares its color, and it is counted only if that color is not the default.
	/// For example, two touching red blocks are both shown and counted, while two touching
	/// default-colored blocks are shown but not counted. Leaving hint mode reshows every block and
	/// restores the saved positions, so an earlier hint-mode call must have filled _oldPosArr.
	/// </summary>
	public int JudgeHintFunc(bool isHintMode){
		IsHintMode = isHintMode;
		_hintTxtGO.SetActive(IsHintMode);
		if(IsHintMode){
			int cnt = _blockPartsGOArr.Length;
			_oldPosArr = new Vector3[cnt];
			bool[] contactBlockColorArr = new bool[cnt];
			for(int i=0;i<cnt;i++){
				GameObject hjeckBlockGO = _blockPartsGOArr[i];
				GameBlockPartsInfo gbp = hjeckBlockGO.GetComponent<GameBlockPartsInfo>();
				_blockPartsGOArr[i].SetActive(false);

				// The saved slot comes from the number in the name: blockParts7 uses index 6.
				// Names must therefore run from blockParts1 up to the block count.
				int num = Convert.ToInt32(_blockPartsGOArr[i].name.Replace("blockParts",string.Empty));
				_oldPosArr[num - 1] = _blockPartsGOArr[i].transform.localPosition;

				if(!gbp.CheckIsHintContactBlockColorFunc() ){
					_blockPartsGOArr[i].SetActive(true);
					bool isNoColor = _blockPartsGOArr[i].GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor") == _nuriePutColorManager.GetDefaultColorFunc();
					if(!isNoColor){
						contactBlockColorArr[i] = true;
					}
				}
			}
			int contactBlockCnt = 0;
			for(int i=0;i<contactBlockColorArr.Length;i++){
				if(contactBlockColorArr[i]){
					contactBlockCnt++;
				}
			}
			Debug.Log("contactBlockCnt : " + contactBlockCnt);

			return contactBlockCnt;
		}else{
			int cnt = _blockPartsGOArr.Length;
			for(int i=0;i<cnt;i++){
				int num = Convert.ToInt32(_blockPartsGOArr[i].name.Replace("blockParts",string.Empty));
				_blockPartsGOArr[i].SetActive(true);
				_blockPartsGOArr[i].transform.localPosition = _oldPosArr[num - 1];
			}
			return 0;
		}
	}

	/// <summary>
	/// Returns an array as long as the block list, with null in every slot whose block is colored,
	/// so callers must skip nulls. Colors are read from the material directly.
	/// </summary>
	public GameObject[] CheckWhiteBlockFunc(){
		int cnt = _blockPartsGOArr.Length;

		GameObject[] whiteBlockPartsGOArr = new GameObject[cnt];
		for(int i=0;i<cnt;i++){
			Color c = _blockPartsGOArr[i].GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor");
			if(c == _nuriePutColorManager.GetDefaultColorFunc()){
				whiteBlockPartsGOArr[i] = _blockPartsGOArr[i];
			}
		}
		return whiteBlockPartsGOArr;
	}

}
