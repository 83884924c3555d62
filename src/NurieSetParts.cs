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

    private Dictionary<string, string> _aroundDotPosDic;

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
        char[] splitStr2 = new char[1] { ',' };
        char[] splitStr3 = new char[1] { ':' };

        _posStrArr = textData.Split(splitStr);

        Debug.Log(textData);

        _innerBlockPartsPropArr = new InnerBlockPartsProp[_posStrArr.Length];
        _posVec2Arr = new Vector2[_posStrArr.Length];

        for (int i = 0; i < _posStrArr.Length; i++)
        {
            string[] posXYStr = _posStrArr[i].Split(splitStr2);
            string[] nameStr = posXYStr[0].Split(splitStr3);
            float posX = float.Parse(nameStr[1]);
            float posY = float.Parse(posXYStr[1]);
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
        for (int i = 0; i < colorListStrArr.Length; i++)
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
        // 枠：images/nurie{N}_waku.png（左下が (0,0)）
        yield return StartCoroutine(SetPartsFunc("nurie" + _nurieNum + "_" + name, Vector2.zero));
    }

    // blockPartsN と枠は images/ の画像、lineblockPartsN は nurieAroundBlockPartsDotPos のドットで作る。
    // posV2 は nurieBlockPartsPosData の左下（_targetScreenW の画像のピクセル）
    private IEnumerator SetPartsFunc(string name, Vector2 posV2)
    {
        if (name.IndexOf("line") != -1)
        {
            if (_aroundDotPosDic == null)
            {
                yield return StartCoroutine(GenReadAroundDotPosFileFunc());
            }
            // blockPartsWakuRoot（0.5倍）の下なので等倍
            GenPartsGOFunc(name, _blockPartsWakuRoot, _unoMaterial, GenLineTextureFunc(_aroundDotPosDic[name], posV2), posV2, 1f);
            yield break;
        }

        WWW www = new WWW("file://" + _folderPathStr + "/" + name + ".png");
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error != null)
        {
            Debug.LogError("www.error : " + www.error);
            yield break;
        }

        float scaleVal = _blockPartsWakuRoot.transform.localScale.x;
        if (name.IndexOf("blockParts") == -1)
        {
            // 枠は一番手前、当たり判定なし
            GameObject wakuGO = GenPartsGOFunc(name, _partsRootGo, _unoMaterial, www.texture, posV2, scaleVal);
            wakuGO.transform.localPosition += new Vector3(0f, 0f, -2300f);
            yield break;
        }

        GameObject partsGO = GenPartsGOFunc(name, _partsRootGo, _blockPartsMaterial, www.texture, posV2, scaleVal);
        partsGO.tag = "NurieParts";
        partsGO.AddComponent<MeshCollider>();
        GameBlockPartsWH gameWH = partsGO.AddComponent<GameBlockPartsWH>();
        gameWH.SetBlockWHFunc(partsGO);

        // 奥行きはアセットバンドルと同じ（番号順、小さいパーツは 300 手前）
        float z = 4000f - Convert.ToInt32(name.Replace("blockParts", string.Empty)) * 10;
        if (gameWH.GetBlockAreaValFunc() < 480f)
        {
            z -= 300;
        }
        partsGO.transform.localPosition += new Vector3(0f, 0f, z);
    }

    // 板ポリを左下 posV2 のピクセルから置く。色を塗るのでマテリアルはパーツごとに作る
    private GameObject GenPartsGOFunc(string name, GameObject parentGO, Material baseMaterial, Texture2D tex, Vector2 posV2, float scaleVal)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parentGO.transform);
        go.transform.localPosition = new Vector3((posV2.x + tex.width * 0.5f - _targetScreenW * 0.5f) * scaleVal, (posV2.y + tex.height * 0.5f - _targetScreenW * 0.5f) * scaleVal, 0f);
        go.transform.localScale = new Vector3(tex.width * scaleVal, tex.height * scaleVal, 1f);
        go.AddComponent<MeshFilter>();

        Material material = baseMaterial ? new Material(baseMaterial) : new Material(Shader.Find("UNOShader/_Library/UNLIT/UNOShaderUNLIT Transparent Decal "));
        material.SetTexture("_DecalTex", tex);
        material.SetColor("_DecalColor", Color.white);
        material.SetFloat("_Transparency", 1);
        go.AddComponent<MeshRenderer>().sharedMaterial = material;
        return go;
    }

    // nurieAroundBlockPartsDotPos{N}.txt：１行に "lineblockPartsN:x,y/x,y/.../"
    private IEnumerator GenReadAroundDotPosFileFunc()
    {
        _aroundDotPosDic = new Dictionary<string, string>();

        WWW www = new WWW("file://" + _folderPathStr + "/" + _aroundBlockPartstPosFilePathStr + ".txt?" + DateTime.Now.Millisecond + UnityEngine.Random.Range(0,100));
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error != null)
        {
            Debug.LogError("www.error : " + www.error);
            yield break;
        }

        foreach (string lineStr in www.text.Split(new char[1] { '\n' }))
        {
            string[] nameStr = lineStr.Trim().Split(new char[1] { ':' });
            if (nameStr.Length == 2)
            {
                _aroundDotPosDic[nameStr[0]] = nameStr[1];
            }
        }
    }

    // 周りのドットを黒で打った線の画像（左下が posV2、大きさはドットの範囲）
    private Texture2D GenLineTextureFunc(string dotPosStr, Vector2 posV2)
    {
        string[] dotStrArr = dotPosStr.Split(new char[1] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        int[][] dotArr = new int[dotStrArr.Length][];
        int w = 1;
        int h = 1;
        for (int i = 0; i < dotStrArr.Length; i++)
        {
            string[] xyStr = dotStrArr[i].Split(new char[1] { ',' });
            dotArr[i] = new int[] { Convert.ToInt32(xyStr[0]) - (int)posV2.x, Convert.ToInt32(xyStr[1]) - (int)posV2.y };
            w = Math.Max(w, dotArr[i][0] + 1);
            h = Math.Max(h, dotArr[i][1] + 1);
        }

        Texture2D tex = new Texture2D(w, h);
        tex.SetPixels(new Color[w * h]);
        for (int i = 0; i < dotArr.Length; i++)
        {
            tex.SetPixel(dotArr[i][0], dotArr[i][1], Color.black);
        }
        tex.Apply();
        return tex;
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
