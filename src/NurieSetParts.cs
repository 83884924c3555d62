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

    // 枠：images/nurie{N}_waku.png を置く（当たり判定なし）
    private IEnumerator GenSetWakuFunc(string name)
    {
        //線のドットは塗り絵ごとに読み直す
        _aroundDotPosDic = null;

        string wakuName = "nurie" + _nurieNum + "_" + name;

        WWW www = new WWW("file://" + _folderPathStr + "/" + wakuName + ".png");
        while (!www.isDone)
        {
            yield return null;
        }
        if (www.error != null)
        {
            Debug.LogError("GenSetWakuFunc www.error : " + www.error);
            yield break;
        }
        Texture2D tex = www.texture;

        float scaleVal = _blockPartsWakuRoot.transform.localScale.x;
        GameObject wakuGO = GenPartsGOFunc(wakuName, _partsRootGo, _unoMaterial, tex);
        // 左下が (0,0) の画像として置く（_targetScreenW の画像なら真ん中）
        float x = (tex.width * 0.5f - _targetScreenW * 0.5f) * scaleVal;
        float y = (tex.height * 0.5f - _targetScreenW * 0.5f) * scaleVal;
        wakuGO.transform.localPosition = new Vector3(x, y, -2300f);
        wakuGO.transform.localScale = new Vector3(tex.width * scaleVal, tex.height * scaleVal, 1f);
    }

    // パーツ１つ：blockPartsN は images/blockPartsN.png（ジェネレーターのパーツ画像）、
    // lineblockPartsN は nurieAroundBlockPartsDotPos の周りのドットから線の画像を作る。
    // posV2 は nurieBlockPartsPosData の左下（_targetScreenW の画像のピクセル）
    private IEnumerator SetPartsFunc(string name, Vector2 posV2)
    {
        bool isLine = name.IndexOf("line") != -1;
        Texture2D tex = null;

        if (isLine)
        {
            if (_aroundDotPosDic == null)
            {
                yield return StartCoroutine(GenReadAroundDotPosFileFunc());
            }
            string dotPosStr;
            if (_aroundDotPosDic.TryGetValue(name, out dotPosStr))
            {
                tex = GenLineTextureFunc(dotPosStr, posV2);
            }
        }
        else
        {
            WWW www = new WWW("file://" + _folderPathStr + "/" + name + ".png");
            while (!www.isDone)
            {
                yield return null;
            }
            if (www.error == null)
            {
                tex = www.texture;
            }
        }

        if (!tex)
        {
            Debug.LogError("SetPartsFunc no image : " + name);
            tex = new Texture2D(1, 1);
            tex.SetPixel(0, 0, Color.clear);
            tex.Apply();
        }

        // 線は blockPartsWakuRoot（0.5倍）の下、パーツは同じ大きさになるように
        float scaleVal = isLine ? 1f : _blockPartsWakuRoot.transform.localScale.x;
        float w = tex.width * scaleVal;
        float h = tex.height * scaleVal;
        float x = (posV2.x + tex.width * 0.5f - _targetScreenW * 0.5f) * scaleVal;
        float y = (posV2.y + tex.height * 0.5f - _targetScreenW * 0.5f) * scaleVal;

        if (isLine)
        {
            GameObject lineGO = GenPartsGOFunc(name, _blockPartsWakuRoot, _unoMaterial, tex);
            lineGO.transform.localPosition = new Vector3(x, y, 0f);
            lineGO.transform.localScale = new Vector3(w, h, 1f);
            yield break;
        }

        GameObject partsGO = GenPartsGOFunc(name, _partsRootGo, _blockPartsMaterial, tex);
        partsGO.tag = "NurieParts";
        partsGO.AddComponent<MeshCollider>();

        // 番号が大きいほど手前、小さいパーツはさらに手前（アセットバンドルと同じ）
        int blockNum = Convert.ToInt32(name.Replace("blockParts", string.Empty));
        float z = 4000f - blockNum * 10;
        if (w * h < 480f)
        {
            z -= 300;
        }
        partsGO.transform.localPosition = new Vector3(x, y, z);
        partsGO.transform.localScale = new Vector3(w, h, 1f);

        GameBlockPartsWH gameWH = partsGO.AddComponent<GameBlockPartsWH>();
        gameWH.SetBlockWHFunc(partsGO);
    }

    // 板ポリのパーツを作る。マテリアルはパーツごとに複製（色を塗るため）
    private GameObject GenPartsGOFunc(string name, GameObject parentGO, Material baseMaterial, Texture2D tex)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parentGO.transform);
        go.AddComponent<MeshFilter>();
        Renderer renderer = go.AddComponent<MeshRenderer>();

        Material material = baseMaterial ? new Material(baseMaterial) : new Material(Shader.Find("UNOShader/_Library/UNLIT/UNOShaderUNLIT Transparent Decal "));
        material.SetTexture("_DecalTex", tex);
        material.SetColor("_DecalColor", Color.white);
        material.SetFloat("_Transparency", 1);
        renderer.sharedMaterial = material;
        return go;
    }

    // nurieAroundBlockPartsDotPos{N}.txt : "lineblockPartsN:x,y/x,y/.../" が１行に１パーツ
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

        string[] lineArr = www.text.Split(new char[1] { '\n' });
        for (int i = 0; i < lineArr.Length; i++)
        {
            string[] nameStr = lineArr[i].Trim().Split(new char[1] { ':' });
            if (nameStr.Length < 2)
            {
                continue;
            }
            _aroundDotPosDic[nameStr[0]] = nameStr[1];
        }
    }

    // 周りのドットを黒で打った線の画像（大きさはドットの範囲）
    private Texture2D GenLineTextureFunc(string dotPosStr, Vector2 posV2)
    {
        string[] dotStrArr = dotPosStr.Split(new char[1] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        int[] dotXArr = new int[dotStrArr.Length];
        int[] dotYArr = new int[dotStrArr.Length];
        int maxX = (int)posV2.x;
        int maxY = (int)posV2.y;
        for (int i = 0; i < dotStrArr.Length; i++)
        {
            string[] xyStr = dotStrArr[i].Split(new char[1] { ',' });
            dotXArr[i] = Convert.ToInt32(xyStr[0]);
            dotYArr[i] = Convert.ToInt32(xyStr[1]);
            maxX = Math.Max(maxX, dotXArr[i]);
            maxY = Math.Max(maxY, dotYArr[i]);
        }

        int w = maxX - (int)posV2.x + 1;
        int h = maxY - (int)posV2.y + 1;
        Texture2D tex = new Texture2D(w, h);
        Color[] clearArr = new Color[w * h];
        for (int i = 0; i < clearArr.Length; i++)
        {
            clearArr[i] = Color.clear;
        }
        tex.SetPixels(clearArr);
        for (int i = 0; i < dotStrArr.Length; i++)
        {
            tex.SetPixel(dotXArr[i] - (int)posV2.x, dotYArr[i] - (int)posV2.y, Color.black);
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
