/*
 * Holds one puzzle block's neighbor numbers, the sibling objects found for them and a stored color
 * index. The checks read each block's live color from the shared material's _DecalColor property
 * and compare it with the neighbors' colors. SetContactBlockPartsArrFunc must run before the
 * checks, because they iterate the neighbor object array it builds.
 */
using UnityEngine;

public class GameBlockPartsInfo : MonoBehaviour {

	[SerializeField] int[] _contactBlockPartsArr;
	[SerializeField] GameObject[] _contactBlockPartsGOArr;
	[SerializeField] int _putColorNum;
	Color _materialColor;
	int _nurieNum;
	NurieManager _nurieManager;
	void Start () {
		_nurieManager = GameObject.Find("NurieManager").GetComponent<NurieManager>();
		_nurieNum =_nurieManager.NurieNum ;
	}
	
	void Update () {
	}

	/// <summary>
	/// Can run before Start, so it fetches NurieManager itself if needed. Neighbors are siblings
	/// named blockParts plus the number. A number with no sibling, such as -1, leaves a null slot
	/// that the checks skip.
	/// </summary>
	public void SetContactBlockPartsArrFunc(int[] arr){
		if(!_nurieManager){
			_nurieManager = GameObject.Find("NurieManager").GetComponent<NurieManager>();
		}
		_nurieNum =_nurieManager.NurieNum ;
		_contactBlockPartsArr = arr;
		Transform parentRT = transform.parent;
		_contactBlockPartsGOArr = new GameObject[arr.Length];
		for(int i=0;i<arr.Length;i++){
			if(parentRT.Find("blockParts" + arr[i])){
				_contactBlockPartsGOArr[i] = parentRT.Find("blockParts" + arr[i]).gameObject;
			}
		}
	}

	public int[] GetContactBlockPartsArrFunc(){
		return _contactBlockPartsArr;
	}

	public GameObject[] GetContactBlockPartsGOArrFunc(){
		return _contactBlockPartsGOArr;
	}

	public Color GetMaterialColorFunc(){
		return _materialColor = GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor");
	}

	public void SetPutColorNumFunc(int colorNum){
		_putColorNum = colorNum;
	}
	public int GetPutColorNumFunc(){
		return _putColorNum;
	}

	/// <summary>
	/// Passes only when every neighbor's color differs from this block's and neither color is
	/// white. For example, red next to blue passes, while red next to red or next to white fails.
	/// </summary>
	public bool CheckIsCorrectContactBlockColorFunc(){
		_materialColor = GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor");
		int cnt = _contactBlockPartsGOArr.Length;
		for(int i=0;i<cnt;i++){
			if(!_contactBlockPartsGOArr[i]){
				continue;
			}
			if(gameObject.name == _contactBlockPartsGOArr[i].name){
				continue;
			}
			Color _checkMaterialColor = _contactBlockPartsGOArr[i].GetComponent<GameBlockPartsInfo>().GetMaterialColorFunc();
			if(_materialColor == _checkMaterialColor || _materialColor == Color.white ||  _checkMaterialColor == Color.white){
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Looser than the correctness check: only equal colors fail, and white is allowed.
	/// </summary>
	public bool CheckIsHintContactBlockColorFunc(){
		_materialColor = GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor");
		int cnt = _contactBlockPartsGOArr.Length;
		for(int i=0;i<cnt;i++){
			if(!_contactBlockPartsGOArr[i]){
				continue;
			}
			if(gameObject.name == _contactBlockPartsGOArr[i].name){
				continue;
			}
			Color _checkMaterialColor = _contactBlockPartsGOArr[i].GetComponent<GameBlockPartsInfo>().GetMaterialColorFunc();
			if(_materialColor == _checkMaterialColor){
				return false;
			}
		}
		return true;
	}
}
