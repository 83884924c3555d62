/*
 * Scans the alpha channel of a per-number frame texture row by row and writes the positions of
 * transparent pixels to a text file, optionally repeating for a list of numbers. Init derives
 * every path from NurieNum, creates the folders and loads the frame texture, so it must run again
 * whenever NurieNum changes. GenNurieFunc schedules one delayed coroutine per row, and each
 * coroutine appends that row's text through CheckPixelFunc. The coroutine for row Screen.width
 * saves the text, then either calls the caller's callback or moves on to the next number parsed by
 * SetSeqenceFnc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GenNurie : MonoBehaviour
{

    /// <summary>
    /// Current frame number; Init builds folder, file and texture names from it, so 3 gives nurie3.
    /// </summary>
    public int NurieNum = 0;
    /// <summary>
    /// When Screen.width equals this value, the frame texture is loaded without the WxW size
    /// suffix.
    /// </summary>
    public int ReadFileScreenSize = 1;
    public int SequenceCnt = 0;

    [SerializeField]
    private GameObject _targetWakuGO;
    [SerializeField]
    private Camera _camera;

    [SerializeField]
    private GameObject _btnRoot;

    private Texture2D _wakTexture2D;

    private SaveNurieData _saveNurieData;



    private string _resStr;

    private string _nurieStr;

    private string _genNuriePrefabFolderPath;

    private string _nurieBlockPartsPosTxtFilePath;
    private string _nurieBlockPartsPngFilePath;
    private string _nurieDotDataTxtFilePath;
    private string _nurieBlockPartsInfoTxtFilePath;
    private string _nurieWakuDotPosFilePath;
    private string _nurieAroundBlockPartsDotPosFilePath;

    private string _nurieDataDirectoryPath = string.Empty;            // nurieData以下のフォルダのパス
    private string _nurieIndividualDirectoryPath = string.Empty;      // ID毎に分けたフォルダのパス

    /// <summary>
    /// Holds one line per scanned row. It is cleared at the start of each GenNurieFunc run and
    /// written out once the last row is reached.
    /// </summary>
    private string _alphaPixelDataStr;

    /// <summary>
    /// _isSequence switches GenNurieFunc's finishing step to walk _sequanceList, with _currentNum
    /// indexing the number being processed.
    /// </summary>
    private bool _isSequence = false;
    private List<int> _sequanceList;
    private int _currentNum = 0;

    private SetTextureFormat _setTextureFormat;

    #region System Function 

    // Use this for initialization
    void Start ()
    {
        SequenceCnt = 0;
        Init();
    }

    public void FromBtnSequanceFunc(string sequanceNumStr, Action action)
    {

        // If the parsed ranges yield no numbers, the list is empty and reading index 0 throws
        // ArgumentOutOfRangeException.
        _isSequence = true;

        _sequanceList = SetSeqenceFnc(sequanceNumStr);
        _currentNum = 0;

        NurieNum = _sequanceList[0];
        Debug.Log(_sequanceList.Count);

    }

    public List<int> SetSeqenceFnc(string targetStr)
    {

        // Items are separated by commas, and each item is one number or an inclusive start-end
        // range. Numbers keep first-seen order with duplicates dropped, so "1,3-5,4" gives
        // 1,3,4,5. A range whose end is below its start adds nothing, and an empty or non-numeric
        // item makes Convert.ToInt32 throw FormatException.
        List<int> sequanceList = new List<int>();

        if (targetStr.IndexOf(",")==-1 && targetStr.IndexOf("-") == -1)
        {

            sequanceList.Add(Convert.ToInt32(targetStr));

        }
        else
        {

            int convNum = 0;

            if (targetStr.IndexOf(",") != -1)
            {
                char cutWord = ',';
                string[] strArr = targetStr.Split(cutWord);

                for (int i = 0; i < strArr.Length; i++)
                {

                    char cutWord2 = '-';
                    if (strArr[i].IndexOf("-") != -1)
                    {
                        // Only the first two parts of a split range are read, so "2-4-9" acts as
                        // 2-4.
                        string[] strArr2 = strArr[i].Split(cutWord2);
                        int startNum = Convert.ToInt32(strArr2[0]);
                        int endNum = Convert.ToInt32(strArr2[1]);
                        for (int j = startNum; j <= endNum; j++)
                        {
                            if (!sequanceList.Contains(j))
                            {
                                sequanceList.Add(j);
                            }
                        }

                    }
                    else
                    {
                        if (!sequanceList.Contains(Convert.ToInt32(strArr[i])))
                        {
                            sequanceList.Add(Convert.ToInt32(strArr[i]));
                        }
                    }

                }


            }
            else
            {
                // Reached only when the string has a '-' but no ',', so it is a single range.
                char cutWord = '-';
                if (targetStr.IndexOf("-") != -1)
                {
                    string[] strArr = targetStr.Split(cutWord);
                    int startNum = Convert.ToInt32(strArr[0]);
                    int endNum = Convert.ToInt32(strArr[1]);
                    for (int j = startNum; j <= endNum; j++)
                    {
                        if (!sequanceList.Contains(j))
                        {
                            sequanceList.Add(j);
                        }
                    }

                }
            }

 


        }

        return sequanceList;

    }

    //初期化処理
    public void Init()
    {

        // Everything Init sets depends on NurieNum, which is why the sequence step in GenNurieFunc
        // calls Init again after changing it.
        _nurieStr = "nurie" + NurieNum;
        _resStr = "game/nurie/genData/";


        _saveNurieData = GetComponent<SaveNurieData>();

        // Orthographic size is half the visible height in world units, so the view spans 2 ×
        // Screen.width units vertically.
        _camera.orthographicSize = Screen.width;

        // StartCoroutine runs the coroutine up to its first yield at once, so the frame texture is
        // already assigned when Init returns.
        StartCoroutine(SetWakuTextureFun());

        // ============================

        //  個別のデータが入ったフォルダを作る
        //  nurieData/nurie[ID]/...

        // nurieData以下のフォルダ

        _nurieDataDirectoryPath = Application.dataPath + "/Resources/game/nurie/nurieData";

        // Directory.CreateDirectory also creates any missing parent folders.
        if (!Directory.Exists(_nurieDataDirectoryPath))
        {
            Directory.CreateDirectory(_nurieDataDirectoryPath);
        }


        _nurieIndividualDirectoryPath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + NurieNum;
        if (!Directory.Exists(_nurieIndividualDirectoryPath))
        {
            Directory.CreateDirectory(_nurieIndividualDirectoryPath);

        }
        Debug.Log("_nurieIndividualDirectoryPath : " + _nurieIndividualDirectoryPath);
        Debug.Log("Directory.Exists(_nurieIndividualDirectoryPath) : " + Directory.Exists(_nurieIndividualDirectoryPath));

        _nurieBlockPartsPosTxtFilePath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + NurieNum + "/nurieBlockPartsPosData" + NurieNum + ".txt";

        _nurieBlockPartsPngFilePath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + NurieNum + "/";

        _nurieDotDataTxtFilePath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + NurieNum + "/nurieDotData" + NurieNum + ".txt";

        _nurieBlockPartsInfoTxtFilePath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + NurieNum + "/nurieBlockPartsInfo" + NurieNum + ".txt";

        _nurieWakuDotPosFilePath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + NurieNum + "/nurieBlockPartsWakuDotPos" + NurieNum + ".txt";
        _nurieAroundBlockPartsDotPosFilePath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + NurieNum + "/nurieAroundBlockPartsDotPos" + NurieNum + ".txt";

        // This is a relative path, resolved against the process's current directory. CheckMinDot
        // builds its Resources.Load path from it.
        _genNuriePrefabFolderPath = "Assets/Prefabs/game/nurie/nurie" + NurieNum;
        if (!Directory.Exists(_genNuriePrefabFolderPath))
        {
            Directory.CreateDirectory(_genNuriePrefabFolderPath);
        }

        // When genNurie itself is missing, one call creates it along with its nurie{N} subfolder;
        // the next check covers the case where genNurie already existed.
        if (!Directory.Exists(Application.dataPath + "/../genNurie"))
        {
            Directory.CreateDirectory(Application.dataPath + "/../genNurie" + "/nurie" + NurieNum);
        }
        if (!Directory.Exists(Application.dataPath + "/../genNurie/nurie" + NurieNum))
        {
            Directory.CreateDirectory(Application.dataPath + "/../genNurie/nurie" + NurieNum);
        }

    }


    // テクスチャをセットする
    // nurie{ID}/nurie{ID}_waku{WIDTH}x{WIDTH}
    public IEnumerator SetWakuTextureFun()
    {

        // For NurieNum 3 on a 1024-pixel-wide screen this gives
        // game/nurie/genData/nurie3/nurie3_waku1024x1024, a Resources path without extension.
        string wakuName = _resStr + _nurieStr + "/" + _nurieStr + "_waku" + Screen.width + "x" + Screen.width;

        // リサイズサイズを指定しているサイズだった時。（この時は末尾が足されていない。。。）
        if (Screen.width == ReadFileScreenSize)
        {
            wakuName = _resStr + _nurieStr + "/" + _nurieStr + "_waku";
        }

        Debug.Log("wakuName : " + wakuName);

        Renderer renderer = _targetWakuGO.GetComponent<Renderer>();
        // Resources.Load returns null when nothing matches, which leaves mainTexture null and
        // makes GenNurieFunc return without scanning.
        renderer.material.mainTexture = Resources.Load<Texture2D>(wakuName); //テクスチャの変更

        yield return null;
    }

    // ===========================

    // ブロックパーツテクスチャ情報を削除する
    public void DeleteBlockPartsFile()
    {


    }

    public void ReCreateDebugFolderFunc()
    {


    }

    /// <summary>
    /// Each getter returns a path set by the most recent Init call, and returns null before Init
    /// has run.
    /// </summary>
    public string GetNurieBlockPartsPosTxtFilePathFunc()
    {

        return _nurieBlockPartsPosTxtFilePath;

    }
    public string GetNurieBlockPartsPngFilePathFunc()
    {

        return _nurieBlockPartsPngFilePath;

    }
    public string GetNurieDotDataTxtFilePathFunc()
    {

        return _nurieDotDataTxtFilePath;

    }
    public string GetNurieBlockPartsInfoTxtFilePathFunc()
    {

        return _nurieBlockPartsInfoTxtFilePath;

    }
    public string GetNurieBlockPrefabFolderPathFunc()
    {
        return _genNuriePrefabFolderPath;

    }
    public string GetNurieWakuDotPosPathFunc()
    {

        return _nurieWakuDotPosFilePath;

    }
    public string GetNurieAroundBlockPartsDotPosPathFunc()
    {

        return _nurieAroundBlockPartsDotPosFilePath;

    }

    // ===========================

    // Update is called once per frame
    void Update()
    {
        // The right mouse button toggles the button panel, which the generate buttons hide while
        // work runs.
        if (Input.GetMouseButtonDown(1))
        {
            if (_btnRoot)
            {
                _btnRoot.SetActive(!_btnRoot.activeSelf);
            }
        }
    }

    #endregion

    //--------------------
    // Gen
    //--------------------

    public void GenNurieFunc(Action action)
    {

        _alphaPixelDataStr = string.Empty;

        Renderer renderer = _targetWakuGO.GetComponent<Renderer>();

        // When there is no renderer, material or texture, the method returns before touching the
        // data file, and the callback is never invoked.
        if (renderer == null
            || renderer.sharedMaterial == null
            || renderer.sharedMaterial.mainTexture == null)
        {
            return;
        }
        // Reading renderer.material gives this renderer its own material instance. A mainTexture
        // that is not a Texture2D becomes null through the as cast and is caught below.
        _wakTexture2D = renderer.material.mainTexture as Texture2D;



        if (!_wakTexture2D)
        {
            return;
        }

        // The dot data path goes to SaveNurieData.InitTxtFileFunc before any row is scanned; the
        // same path receives the text at the end.
        _saveNurieData.InitTxtFileFunc(_nurieDotDataTxtFilePath);

        float eachElapsedTime = (float)Screen.width / 1500;

        if (eachElapsedTime < 0.25f)
        {
            eachElapsedTime = 0.25f;
        }
        // Rows are spaced by this fixed delay: row posY runs 0.01 × posY seconds after the call,
        // so with Screen.width 800 the rows 0 to 800 finish after about 8 s.
        eachElapsedTime = 0.01f;

        DateTime startTime = new DateTime();

        int maxLen = Screen.width;
        // The loop bound is inclusive, so Screen.width + 1 coroutines start at once and differ
        // only in their waits.
        for (int posY = 0; posY <= maxLen; posY++)
        {
            if (posY == 0)
            {
                startTime = DateTime.Now;
            }

            // Copied on each iteration so each callback keeps its own row number instead of
            // sharing the loop variable.
            int posyInfo = posY;
            StartCoroutine(DelayMethod(eachElapsedTime * posyInfo, () =>
            {

                Debug.Log(posyInfo + "/ " + maxLen);



                // Only the callback for the last row, where posyInfo equals Screen.width, finishes
                // the run.
                if (posyInfo == maxLen)
                {
                    Debug.LogWarning(startTime + " , " + DateTime.Now);

                    Debug.LogWarning("elapseTime" + (DateTime.Now - startTime));

                    // 終わったら書き込みテストにする。
                    if (_alphaPixelDataStr != string.Empty)
                    {

                        // Written only when at least one row has been appended.
                        _saveNurieData.SaveTxtFileFunc(_nurieDotDataTxtFilePath, _alphaPixelDataStr);

                    }

                    // 連続実行するなら、次のネリで書く。---------
                    if (_isSequence == true)
                    {

                        // For the list [2,5], the run for 2 moves to index 1 and starts 5, and the
                        // run for 5 reaches index 2, which equals Count, so the callback is
                        // invoked.
                        _currentNum++;
                        if (_currentNum >= _sequanceList.Count)
                        {

                            action();


                        }
                        else
                        {

                            NurieNum = _sequanceList[_currentNum];

                            // Init rebuilds the paths and reloads the frame texture for the new
                            // NurieNum before the recursive call reads them.
                            Init();
                            GenNurieFunc(action);

                        }

                    }
                    else
                    {

                        action();

                    }
                    // ------------------------

                }
                CheckPixelFunc(posyInfo);


            }));
        }

    }

    /// <summary>
    /// Waits in scaled game time, then runs the action.
    /// </summary>
    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    //透明なドットの位置を記録する
    private void CheckPixelFunc(int checkPosY)
    {

        // Builds one line of Screen.width entries, each ending in '/'. A pixel with alpha exactly
        // 0 records its linear index width × y + x, and any other pixel records 0, so with width 4
        // a transparent pixel at x 1 in row 2 gives 9.
        string tmpStr = string.Empty;
        for (int posX = 0; posX < Screen.width; posX++)
        {


            // RGBAのAを検出する。

            if (_wakTexture2D.GetPixel(posX, checkPosY).a == 0)
            {
                // The int sum is computed before the concatenation with "/", so each entry is a
                // single number.
                tmpStr += (Screen.width * (checkPosY)) + posX + "/";

            }
            else
            {
                tmpStr += "0" + "/";
            }



        }
        tmpStr += "\n";
        _alphaPixelDataStr += tmpStr;


    }


}
