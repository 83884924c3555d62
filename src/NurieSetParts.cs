using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using AdvancedColorPicker;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class NurieSetParts : MonoBehaviour
{
    public bool IsReWritePrefab;
    [SerializeField]
    private bool _isLoadAssetBundle;
    [SerializeField]
    private bool _isLoadPrefab;

    private int _targetScreenW = 2048;

    private InnerBlockPartsProp[] _innerBlockPartsPropArr;
    [SerializeField]
    private GameObject _partsRootGo;

    [SerializeField]
    private Material _blockPartsMaterial;
    [SerializeField]
    private BtnChangeWaku _btnChangeWaku;

    [SerializeField]
    private Material _unoMaterial;

    private string[] _posStrArr;
    private Vector2[] _posVec2Arr;

    private int _nurieNum;

    private string _folderPathStr;
    private string _textPathStr;
    private string _folderSavePrefabPathStr;
    private string _blockPartsPosFilePathStr;
    private string _wakuDotPosFilePathStr;
    private string _aroundBlockPartstPosFilePathStr;

    private NurieManager _nurieManager;

    private NurieLoadAssetBundle _nurieLoadAssetBundle;

    private GameObject _blockPartsWakuRoot;

    // Use this for initialization
    void Start()
    {

    }

    public IEnumerator SetNurieFunc()
    {
        Debug.Log("SetNurieFunc");

        if (IsReWritePrefab)
        {
            GameObject rootParent = new GameObject("nuriePartsRoot");
            rootParent.transform.SetParent(_partsRootGo.transform.parent);
            rootParent.transform.localPosition = _partsRootGo.transform.localPosition;
            rootParent.transform.localScale = _partsRootGo.transform.localScale;

            DestroyImmediate(_partsRootGo);
            _partsRootGo = rootParent;
        }

        _nurieManager = GetComponent<NurieManager>();

        _nurieNum = _nurieManager.NurieNum;

        _blockPartsPosFilePathStr = "nurieBlockPartsPosData" + _nurieNum;
        _wakuDotPosFilePathStr = "nurieBlockPartsWakuDotPos" + _nurieNum;
        _aroundBlockPartstPosFilePathStr = "nurieAroundBlockPartsDotPos" + _nurieNum;

        _folderPathStr = Application.dataPath + "/AssetBundleSources/game/nurieData/release201704/nurie" + _nurieNum + "/images";

        _textPathStr = Application.dataPath + "/AssetBundleSources/game/nurieData/release201704/nurie" + _nurieNum;

        _folderSavePrefabPathStr = Application.dataPath + "/AssetBundleSources/game/nurieData/release201704/nurie" + _nurieNum;

        if (IsReWritePrefab)
        {
        }

        string prefabPathStr = "Assets/AssetBundleSources/game/nurieData/release201704/nurie" + _nurieNum;

        ReadColorFileFunc();
        Debug.Log("_nurieManager.NurieColorListStr : " + _nurieManager.NurieColorListStr);

        if (_isLoadAssetBundle)
        {

        }
        else if (_isLoadPrefab)
        {

            StartCoroutine(SetNurieGOFunc(prefabPathStr));

        }
        else if (File.Exists(prefabPathStr + "/nurieGO" + _nurieNum + ".prefab") && !IsReWritePrefab)
        {

            StartCoroutine(SetNurieGOFunc(prefabPathStr));

        }
        else
        {
            Debug.Log("SetNurieFunc gen prefab");

            DestroyNuriePartsFunc();

            yield return StartCoroutine(GenReadPosFileFunc());
            yield return StartCoroutine(GenSetPiecesFunc());
            yield return StartCoroutine(GenSetWakuFunc("waku"));
        }
    }

    public bool GetIsLoadPrefabFunc()
    {
        return _isLoadPrefab;
    }

    public bool GetIsLoadAssetBundleFunc()
    {
        return _isLoadAssetBundle;
    }

    public IEnumerator IPhoneXChangeCameraStateFunc()
    {
        yield return null;
        Debug.Log("IPhoneXChangeCameraStateFunc");

        GameObject go = GameObject.Find("SetNurieGO");
        go.transform.localScale = Vector3.one * 0.00158f;
    }

    private IEnumerator SetNurieGOFunc(string prefabPathStr)
    {
        yield return true;
    }

    private IEnumerator GenReadPosFileFunc()
    {
        Debug.LogWarning("DebugReadPosFileFunc");
        string nuriePosDataTxtStr = _folderPathStr + "/" + _blockPartsPosFilePathStr;
        Debug.Log("nuriePosDataTxtStr : " + nuriePosDataTxtStr);

        WWW www = new WWW("file://" + _folderPathStr + "/" + _blockPartsPosFilePathStr + ".txt?" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0,100));
        while (!www.isDone)
        {
            yield return null;
        }

        if (www.error != null)
        {
            Debug.LogError("www.error : " + www.error);
            yield break;
        }
        string textData = www.text;

        Debug.Log("www.progress : " + www.progress);
        Debug.Log("www.url : " + www.url);
        Debug.Log("www.text : " + www.text);
        Debug.Log("textData : " + textData);

        char[] splitStr = new char[1] { '/' };
        char[] splitPosXYStr = new char[1] { ',' };
        char[] splitNameStr = new char[1] { ':' };

        _posStrArr = textData.Split(splitStr);

        Debug.Log(textData);

        _innerBlockPartsPropArr = new InnerBlockPartsProp[_posStrArr.Length];
        _posVec2Arr = new Vector2[_posStrArr.Length];

        for (int i = 0; i < _posStrArr.Length; i++)
        {
            string[] posXYStr = _posStrArr[i].Split(splitPosXYStr);
            string[] nameStr = posXYStr[0].Split(splitNameStr);
            float posX = float.Parse(nameStr[1], System.Globalization.CultureInfo.InvariantCulture);
            float posY = float.Parse(posXYStr[1], System.Globalization.CultureInfo.InvariantCulture);
            _posVec2Arr[i] = new Vector2(posX, posY);

            _innerBlockPartsPropArr[i] = new InnerBlockPartsProp();
            _innerBlockPartsPropArr[i].BlockPartsName = nameStr[0];
            _innerBlockPartsPropArr[i].PosV2 = new Vector2(posX, posY);
        }
    }

    private void ReadColorFileFunc()
    {
        var textData = _nurieManager.NurieColorListStr;
        Debug.Log("ReadColorFileFunc textData : "+ textData);

        float[][] colorArr = new float[4][];
        char[] splitStr = new char[1] { '\n' };
        char[] splitColorStr = new char[1] { ',' };
        var colorListStrArr = textData.Split(splitStr);
        for (int i = 0; i < colorArr.Length; i++)
        {
            colorArr[i] = new float[3];
            string[] rgbStr = colorListStrArr[i].Split(splitColorStr);
            colorArr[i][0] = System.Convert.ToInt32(rgbStr[0]);
            colorArr[i][1] = System.Convert.ToInt32(rgbStr[1]);
            colorArr[i][2] = System.Convert.ToInt32(rgbStr[2]);
        }

        GamePuzzleColorList gamePuzzleColorList = GetComponent<GamePuzzleColorList>();
        gamePuzzleColorList.SetColorFunc(colorArr);

        ToolManager toolManager = GetComponent<ToolManager>();
        toolManager.SetBtnColorFun();

    }

    private IEnumerator GenSetPiecesFunc()
    {
        Debug.Log("GenSetPiecesFunc _innerBlockPartsPropArr : " + _innerBlockPartsPropArr);

        _blockPartsWakuRoot = GameObject.Find("blockPartsWakuRoot");
        if (!_blockPartsWakuRoot)
        {
            _blockPartsWakuRoot = new GameObject("blockPartsWakuRoot");

        }
        _blockPartsWakuRoot.AddComponent<RectTransform>();
        _blockPartsWakuRoot.transform.SetParent(_partsRootGo.transform);
        _blockPartsWakuRoot.transform.localPosition = Vector3.zero;
        _blockPartsWakuRoot.transform.localScale = Vector3.one * 0.5f;
        _blockPartsWakuRoot.tag = "NurieParts";

        for (int i = 0; i < _innerBlockPartsPropArr.Length; i++)
        {
            string blockPartsName = _innerBlockPartsPropArr[i].BlockPartsName;

            Vector2 posV2 = _innerBlockPartsPropArr[i].PosV2;

            yield return StartCoroutine(SetPartsFunc(blockPartsName, posV2));

            string lineblockPartsName = blockPartsName.Replace("blockParts", "lineblockParts");
            yield return StartCoroutine(SetPartsFunc(lineblockPartsName, posV2));

        }
    }

    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    private IEnumerator GenSetWakuFunc(string name)
    {
        yield return true;
    }

    private IEnumerator SetPartsFunc(string name, Vector2 posV2)
    {

        yield return true;
    }

    public void DestroyNuriePartsFunc()
    {
        foreach (Transform child in _partsRootGo.transform)
        {
            Destroy(child.gameObject);
        }
        Resources.UnloadUnusedAssets();
    }

    public class InnerBlockPartsProp
    {
        public string BlockPartsName;
        public Vector2 PosV2;
    }
}
