/*
 * Splits the texture of the scene object named "waku" into connected regions of transparent
 * pixels, called block parts, and writes each block's position, its contacts with other blocks and
 * its boundary dot coordinates to text files through SaveNurieData. GenNurieBlockFunc starts a
 * chain of coroutines in which each step starts the next: pixel classing and a breadth-first flood
 * fill give every transparent pixel a block number. Boundary dots are then found and grown
 * outward, filtered, measured and exported. Every step shares flat per-pixel arrays indexed as y *
 * _screenW + x, chiefly _dotArr, _placementDotNumArr and _wakuDotArr, and _nowStepNum changes how
 * CheckPutUDLRDotFunc reads its per-dot flags. Long loops count iterations in the shared
 * _waitFrameCnt and yield a frame once a threshold is passed, so one image is processed over many
 * frames. When several NurieNum values are listed, NextGenNurieFunc clears the result and restarts
 * the chain for the next number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using FreeDraw;
using DG.Tweening;


/// <summary>
/// Start must run before GenNurieBlockFunc, because it fills _genNurie, _saveNurieData, the screen
/// size and the cached yield object that every step uses.
/// </summary>
public class GenNurieBlock : MonoBehaviour
{
    /// <summary>
    /// NurieNum値
    /// </summary>
    int _nurieNum;

    [SerializeField]
    GameObject _prefabDot;

    /// <summary>
    /// Parent of the per-block GameObjects built at the end of Step2bFunc; it is handed to
    /// SaveDotToPngFunc, and NextGenNurieFunc destroys its children between images.
    /// </summary>
    [SerializeField]
    GameObject _dotRootGO;

    [SerializeField]
    GameObject _txtFileExportDotRootGO;

    /// <summary>
    /// Reactivated by NextGenNurieFunc before the next image; CheckPixelFunc reads its texture
    /// through GameObject.Find("waku") rather than through this field.
    /// </summary>
    [SerializeField]
    GameObject _wakuGO;

    /// <summary>
    /// Start needs this object to have children named "Text" and "Image", and it sizes both to the
    /// screen.
    /// </summary>
    [SerializeField]
    GameObject _dialogNormal;

    /// <summary>
    /// GenNurieClass格納用
    /// </summary>
    GenNurie _genNurie;

    /// <summary>
    /// SaveNurieData格納用
    /// </summary>
    SaveNurieData _saveNurieData;

    /// <summary>
    /// DotInfoStr
    /// </summary>
    string _resStr;

    /// <summary>
    /// NurieStr格納用
    /// </summary>
    string _nurieStr;

    /// <summary>
    /// dotDataTxtファイル名
    /// </summary>
    string _nurieDotDataTxtfilePath;

    /// <summary>
    /// ドット情報格納配列
    /// </summary>
    int[][] _dotInfoArr;

    /// <summary>
    /// チェックDotNum値
    /// </summary>
    int _checkDotNum;

    /// <summary>
    /// チェックするDotLine値格納用
    /// </summary>
    string[] _dotLineArr;

    /// <summary>
    /// blockチェックnum
    /// </summary>
    int _checkBlockNum;

    /// <summary>
    /// 1ブロック読み込み完了判定
    /// </summary>
    bool[] _completeYlinArr;

    /// <summary>
    /// ブロック単位格納数
    /// </summary>
    int _blockPartsNum;

    /// <summary>
    /// 初回1ブロック目のrigitBody判定
    /// </summary>
    bool _isFirstCheckRigitBody;

    /// <summary>
    /// ブロック単位の更新
    /// </summary>
    bool _isCheckBlockPartsUpdate;

    /// <summary>
    /// チェックブロックの親格納用
    /// </summary>
    GameObject _checkBlockPartsParentGO;

    /// <summary>
    /// 以前の子要素数保存用
    /// </summary>
    int _oldChildGONum;

    /// <summary>
    /// 更新判定用
    /// </summary>
    int _updateCnt;

    /// <summary>
    /// GCブロック処理
    /// </summary>
    int _updateGCIntervalCnt;

    /// <summary>
    /// 塗り判定するドット当たり判定の値
    /// </summary>
    int _checkDotColliderVal;

    /// <summary>
    /// ブロック配置済みのドット判定用フラグ配列
    /// </summary>
    static bool[] _placementDotNumArr;

    /// <summary>
    /// Dot情報のクラスコンテナを保存する配列
    /// </summary>
    static DummyDotGOClass[] _dotArr;

    /// <summary>
    /// GameobjectのKeyValuePair情報のコンテナを保存する配列
    /// </summary>
    GameObject[] _dotGOContainerArr;

    /// <summary>
    /// 行ごとの完了判定
    /// </summary>
    bool[] _isCompleteLineArr;

    /// <summary>
    /// 事前処理済みのprefabを保存する
    /// Insert済みファイルを生成する際に利用する
    /// </summary>
    [SerializeField]
    bool _isSavePrefab;

    /// <summary>
    /// 差分ファイルのみ書き出し処理
    /// </summary>
    [SerializeField]
    bool _isExportPngOnlyMode;

    /// <summary>
    /// 処理完了計測用コンテナ
    /// </summary>
    public System.DateTime StartTime;

    /// <summary>
    /// 複数枚数の一括再生成はコルーチン/初期生成はUpdate処理を行う為、フラグで切り替える
    /// </summary>
    bool _isSequence;

    /// <summary>
    /// 一括生成時の終了数
    /// </summary>
    int _isSequenceEndNum;

    /// <summary>
    /// Per-pixel class set by CheckPixelFunc: 0 for a pixel with alpha 0 (fillable), 1 for black, 2
    /// for any other opaque or semi-opaque colour.
    /// </summary>
    static int[] _wakuDotArr;

    /// <summary>
    /// True only for class-2 pixels; CheckPutUDLRDotFunc treats these as open even though
    /// CheckPixelFunc also marks them placed.
    /// </summary>
    static bool[] _wakuDotIsRedArr;

    /// <summary>
    /// Read once in Start; every flat index, row width and array size in the pipeline assumes the
    /// screen size does not change during a run.
    /// </summary>
    int _screenW;

    int _screenH;

    /// <summary>
    /// Holds the array CheckPutUDLRDotFunc returns, which is that method's own scratch field, so
    /// its contents change on the next call; the same holds for _step3UdlrArr and _step4UdlrArr.
    /// </summary>
    int[] _step2UdlrArr = new int[4];

    int[] _step3UdlrArr = new int[4];

    int[] _step4UdlrArr = new int[8];

    /// <summary>
    /// Shared yield counter: each long loop increments it and yields a frame when it passes that
    /// loop's threshold, then resets it to 0, so the count carries over between coroutines.
    /// </summary>
    int _waitFrameCnt;

    /// <summary>
    /// One instance is reused for every yield in this class.
    /// </summary>
    WaitForEndOfFrame _waitForEndOfFrame;

    /// <summary>
    /// One empty child of _dotRootGO per block, named "blockParts" plus the block number, in block
    /// order.
    /// </summary>
    GameObject[] _blockPartsGOArr;

    /// <summary>
    /// Per block, holds the bounding rect and the contact flags built in ExportTextFileFunc; a
    /// block with no boundary dots leaves its slot null.
    /// </summary>
    DummyBlockPartsGOClass[] _blockPartsClassArr;

    /// <summary>
    /// 配置したドットがどのブロック部分のドットなのか保存しておく
    /// </summary>
    DummyDotGOClass[][] _blockPartsBelongDotArr;

    /// <summary>
    /// Boundary dots, allocated at the full pixel count and then trimmed with Array.Resize to the
    /// number found.
    /// </summary>
    DummyDotGOClass[] _aroundOnleyDotArr;

    /// <summary>
    /// 配置数が明確でないのでreszieで調整できるように配列を多めに確保
    /// 該当ドットが被ってないことが確定した為、event配置候補生成に利用する
    /// </summary>
    DummyDotGOClass[] _advanceDummyDotGOArr;

    /// <summary>
    /// Scratch result of CheckPutUDLRDotFunc: each slot is an index offset to an open neighbour, or
    /// 0 when that direction is closed or skipped.
    /// </summary>
    int[] _checkPutUDLRDotArr = new int[4];

    /// <summary>
    /// Eight-slot variant that CheckPutUDLRDotFunc switches to when diagonals are requested.
    /// </summary>
    int[] _checkPutUDLRDotArr2 = new int[8];

    /// <summary>
    /// Per-direction done flags read by CheckPutUDLRDotFunc; it either clears them or takes the
    /// checked dot's own CheckEndUDLRArr.
    /// </summary>
    bool[] _checkEndUDLRArr = new bool[8];

    int _checkEndUDLRCnt;

    /// <summary>
    /// Per-direction hit flags of CheckAroundDotFunc, ordered as +_screenW, -_screenW, -1, +1.
    /// </summary>
    bool [] _checkAroundDotBoolArr = new bool[4];

    /// <summary>
    /// Neighbour block numbers in the same order; CheckAroundDotFunc and
    /// CheckUDLRDotBlockPartsNumFunc both fill and CheckUDLRDotBlockPartsNumFunc returns this
    /// array, so a result must be read before the next call of either.
    /// </summary>
    int[] _checkAroundDotContactBlockNumArr = new int[4];

    int[] _checkUDLRDotContactBlockNumArr = new int[4];

    /// <summary>
    /// Count of blocks found by Step2bFunc; block numbers run from 1 to this value and per-block
    /// arrays are indexed by number minus 1.
    /// </summary>
    int _blockPartsTotalNum;

    /// <summary>
    /// Per block, true when its dot count is at or below the minimum area computed in
    /// CheckMinDotAreaFunc.
    /// </summary>
    bool[] _isMinDotInRangeArr;

    /// <summary>
    /// Current step from 1 to 5; CheckPutUDLRDotFunc ignores per-dot done flags while it is 2.
    /// </summary>
    int _nowStepNum;

    SetTextureFormat _setTextureFormat;

    /// <summary>
    /// Handed to _genNurie.SetSeqenceFnc in Start to build _seqNumList.
    /// </summary>
    [SerializeField]
    string _genSequanceTxtNumStr;

    /// <summary>
    /// NurieNum values to process; more than one entry turns on sequence mode.
    /// </summary>
    [SerializeField]
    List<int> _seqNumList;

    int _step2Cnt;

    /// <summary>
    /// Number of entries written into _step2PutDotNumArr for the next frontier.
    /// </summary>
    int _step2ArrCnt;

    /// <summary>
    /// Number of dots written into the current block's belong array; reset to 0 when the next block
    /// starts.
    /// </summary>
    int _step2BlopckPartsArrCnt;

    int _step2TargetDotNum;

    /// <summary>
    /// Next-frontier buffer for the flood fill, sized len * 8 for each call.
    /// </summary>
    int[] _step2PutDotNumArr;

    int _debugCnt;

    /// <summary>
    /// Number of new dots written into _step4PutDummyDotArr in the current Step4bFunc pass.
    /// </summary>
    int _step4ArrCnt;

    /// <summary>
    /// Next frontier of Step4bFunc; trimmed to _step4ArrCnt before it is passed on.
    /// </summary>
    DummyDotGOClass[] _step4PutDummyDotArr;

    bool _step4IsContain;

    int _exportTextFileDotNum;

    int _isRightOtherBlockPartsDotRightNum;

    void Start()
    {
        // Needs a scene object named GenNurieManager carrying GenNurie; SaveNurieData is taken
        // from that same object.
        _genNurie = GameObject.Find("GenNurieManager").GetComponent<GenNurie>();
        _saveNurieData = _genNurie.GetComponent<SaveNurieData>();

        _screenW = Screen.width;
        _screenH = Screen.height;
        _waitForEndOfFrame = new WaitForEndOfFrame();

        var dialogText = _dialogNormal.transform.Find("Text");
        var dialogTextCS = dialogText.GetComponent<Text>();
        var dialogTextRT = dialogText.GetComponent<RectTransform>();
        // Text and image both take 80% of the screen width and 20% of its height; the font is 2.5%
        // of the width, e.g. 1920 wide gives (int)48.0 = 48.
        dialogTextRT.sizeDelta = new Vector2(_screenW * 0.8f, _screenH * 0.2f);
        dialogTextCS.fontSize = (int)(_screenW * 0.025);
        dialogTextCS.text = "テクスチャ更新終了後\n再度生成ボタンを\n押してください。";

        var dialogImage = _dialogNormal.transform.Find("Image");
        var dialogImageRT = dialogImage.GetComponent<RectTransform>();

        dialogImageRT.sizeDelta = new Vector2(_screenW * 0.8f, _screenH * 0.2f);

        // This array is allocated only in CheckMinDotAreaFunc, so on a first Start it is still
        // null and the reset is skipped.
        if (_isMinDotInRangeArr != null)
        {
            for (int i = 0; i < _isMinDotInRangeArr.Length; i++)
            {
                _isMinDotInRangeArr[i] = false;
            }
        }

        _seqNumList = _genNurie.SetSeqenceFnc(_genSequanceTxtNumStr);

        // Sequence mode needs at least two numbers; the last entry becomes the stop limit checked
        // in NextGenNurieFunc.
        _isSequence = (_seqNumList.Count > 1) ? true : false;

        if (_isSequence)
        {
            _isSequenceEndNum = _seqNumList[_seqNumList.Count - 1];
        }

        // With a sequence, the first listed number becomes the manager's current NurieNum;
        // otherwise the single slot is overwritten by the manager's NurieNum, so the list and
        // GenNurie agree.
        if (_seqNumList.Count > 1)
        {
            _genNurie.NurieNum = _seqNumList[0];
        }
        else
        {
            _seqNumList[0] = _genNurie.NurieNum;
        }
        for (int i = 0; i < _seqNumList.Count; i++)
        {
            Debug.Log("seqNumList[" + i + "] : " + _seqNumList[i]);
        }

        Debug.Log("_genNurie.NurieNum : " + _genNurie.NurieNum);
    }

    /// <summary>
    /// Starts the whole pipeline and returns at once; the steps then run across frames through
    /// chained coroutines.
    /// </summary>
    public void GenNurieBlockFunc()
    {
        StartCoroutine(Step1bFunc());
    }




    /// <summary>
    /// Walks the paths in order and, for each one, polls its last-write time once per frame until
    /// it differs from the entry at the same index of oldDateTime, then runs action once after
    /// every path has changed. Both lists must have matching lengths and order. A missing path only
    /// pauses the editor through Debug.Break; the wait loop still runs for it.
    /// </summary>
    private IEnumerator FileUpdateWaitFunc(List<string> checkPathList , List<System.DateTime> oldDateTime, System.Action action)
    {
        for (int i = 0; i < checkPathList.Count; i++)
        {
            System.DateTime dt = System.IO.File.GetLastWriteTime(checkPathList[i]);

            if (!File.Exists(checkPathList[i]))
            {
                Debug.Break();
            }

            Debug.LogWarning("ファイル更新待ち : " + i + " , " + checkPathList[i] + " ,dt : " + dt);
            while (dt == oldDateTime[i])
            {
                yield return _waitForEndOfFrame;
                dt = System.IO.File.GetLastWriteTime(checkPathList[i]);
            }
        }
        action();
        yield break;
    }

    /// <summary>
    /// Reads every pixel of the waku texture with GetPixel, which needs a readable texture, and
    /// sorts it into the three classes of _wakuDotArr. Non-black visible pixels become pre-placed
    /// dots with block number -1, so the flood fill cannot enter them and later steps see them as a
    /// wall that belongs to no block. Step1bFunc must first allocate _placementDotNumArr, _dotArr
    /// and _advanceDummyDotGOArr.
    /// </summary>
    private void CheckPixelFunc()
    {
        int mainTexWakuNum = Screen.width * Screen.height;
        _wakuDotArr  = new int[mainTexWakuNum];
        _wakuDotIsRedArr = new bool[mainTexWakuNum];

        GameObject wakuGO = GameObject.Find("waku");
        Texture2D wakuTex2D = wakuGO.GetComponent<Renderer>().material.mainTexture as Texture2D;

        for (int y = 0; y < _screenH; y++)
        {
            for (int x = 0; x < _screenW; x++)
            {
                Color col = wakuTex2D.GetPixel(x, y);

                int index = _screenW * y + x;

                // Only alpha exactly 0 counts as transparent; the black test compares all four
                // channels, so a half-transparent black pixel such as (0,0,0,0.5) falls into class
                // 2, not class 1.
                if (col.a == 0f)
                {  
                    //透明
                    _wakuDotArr[index] = 0;
                }
                else if (col != Color.black)
                {
                    //黒以外の色は対象
                    _wakuDotArr[index] = 2;

                    _wakuDotIsRedArr[index] = true;

                    _placementDotNumArr[index] = true;

                    // Takes the preallocated object at the same index; each _dotArr entry in this
                    // class comes from _advanceDummyDotGOArr at its own index, so one pixel maps
                    // to one object throughout.
                    _dotArr[index] = _advanceDummyDotGOArr[index];
                    _dotArr[index].DotNum = index;
                    _dotArr[index].IsAroundDot = false;
                    _dotArr[index].BlockPartsNum = -1;
                    _dotArr[index].SetCheckUDLRNumArrFunc();
                }
                else
                {   
                    //黒色は対象外
                    _wakuDotArr[index] = 1;
                }
            }
        }
    }

    /// <summary>
    /// First step of the chain: resets files and per-pixel state, classes the pixels, picks a seed
    /// and starts the flood fill.
    /// </summary>
    private IEnumerator Step1bFunc()
    {
        Debug.LogWarning("start Step1bFunc : " + System.DateTime.Now);

        // Removes the previous block parts files and recreates the debug folder through GenNurie
        // before anything new is written.
        _genNurie.DeleteBlockPartsFile();

        _genNurie.ReCreateDebugFolderFunc();

        _nowStepNum = 1;

        // One object per pixel, e.g. 1920 x 1080 gives 2,073,600 objects, built before any
        // classing so that later steps only assign references.
        _advanceDummyDotGOArr = new DummyDotGOClass[(_screenW * _screenH)];
        for (int i = 0; i < _screenW * _screenH; i++)
        {
            _advanceDummyDotGOArr[i] = new DummyDotGOClass();
        }

        _placementDotNumArr = new bool[_screenW * _screenH];
        for (int i = 0; i < _placementDotNumArr.Length; i++)
        {
            _placementDotNumArr[i] = false;
        }

        // Starts all null; a null slot means the pixel has not yet been claimed by a block or a
        // wall.
        _dotArr = new DummyDotGOClass[_screenW * _screenH];

        yield return _waitForEndOfFrame;

        //素の画像から

        CheckPixelFunc();

        yield return _waitForEndOfFrame;

        // Seed is the first class-0 pixel in index order, i.e. the lowest-indexed row first; if no
        // class-0 pixel exists the seed stays at index 0.
        int[] tmpCheckDotArr = new int[1];

        for (int i = 0; i < _wakuDotArr.Length; i++)
        {
            if (_wakuDotArr[i] == 0)
            {
                tmpCheckDotArr[0] = i;
                break;
            }
        }

        Debug.Log("end : " + System.DateTime.Now);

        Debug.LogWarning("start Step2bFunc : " + System.DateTime.Now);
        // Belong array for block 1 sized to the full pixel count; Step2bFunc grows the outer array
        // per block and trims each inner one.
        _blockPartsBelongDotArr = new DummyDotGOClass[1][];
        _blockPartsBelongDotArr[0] = new DummyDotGOClass[(this._screenW * this._screenH)];
        _nowStepNum = 2;
        StartCoroutine(Step2bFunc(tmpCheckDotArr, 1, 1));
    }

    /// <summary>
    /// 指定の場所から置けるブロックを配置する処理
    /// </summary>
    /// <param name="tmpCheckDotArr"></param>
    /// <param name="blockPartsNum"></param>
    /// <param name="len"></param>
    /// <returns></returns>
    private IEnumerator Step2bFunc(int[] tmpCheckDotArr, int blockPartsNum, int len)
    {
        // One breadth-first pass per call: each unplaced class-0 dot of the frontier gets
        // blockPartsNum, is added to the block's belong array, and its open neighbours form the
        // next frontier for a new coroutine. An empty frontier ends the block, and a scan then
        // seeds the next block or, when none is left, builds the block GameObjects. A new block
        // number is one past the array length, so growing by one slot suffices.
        if (_blockPartsBelongDotArr.Length < blockPartsNum)
        {
            System.Array.Resize(ref _blockPartsBelongDotArr, _blockPartsBelongDotArr.Length + 1);
            _blockPartsBelongDotArr[(_blockPartsBelongDotArr.Length - 1)] = new DummyDotGOClass[(this._screenW * this._screenH)];
        }

        _step2ArrCnt = 0;
        // Each frontier dot adds at most four neighbours, so len * 8 leaves room; a pixel shared
        // by two frontier dots can be listed twice and is skipped by the placement test in the
        // next pass.
        _step2PutDotNumArr = new int[len * 8];

        // Counts once per call as well as per dot, so a run of tiny frontiers still reaches the
        // yield.
        _waitFrameCnt++;
        if (_waitFrameCnt > 4200)
        {
            _waitFrameCnt = 0;
            yield return _waitForEndOfFrame;
        }

        for (int i = 0; i < len; i++)
        {
            _waitFrameCnt++;
            if (_waitFrameCnt > 4200)
            {
                _waitFrameCnt = 0;
                yield return _waitForEndOfFrame;
            }

            // Skips duplicates already placed earlier in this pass and any class-2 wall dot.
            if (!_placementDotNumArr[tmpCheckDotArr[i]])
            {
                _step2TargetDotNum = tmpCheckDotArr[i];
                // Black class-1 pixels reach this point but are rejected, so they stay unplaced
                // and null in _dotArr.
                if (_wakuDotArr[_step2TargetDotNum] == 0)
                {
                    _dotArr[_step2TargetDotNum] = _advanceDummyDotGOArr[_step2TargetDotNum];

                    _dotArr[_step2TargetDotNum].DotNum = _step2TargetDotNum;
                    _dotArr[_step2TargetDotNum].IsAroundDot = false;
                    _dotArr[_step2TargetDotNum].BlockPartsNum = blockPartsNum;
                    _dotArr[_step2TargetDotNum].SetCheckUDLRNumArrFunc();

                    _blockPartsBelongDotArr[blockPartsNum - 1][_step2BlopckPartsArrCnt] = _dotArr[_step2TargetDotNum];
                    _step2BlopckPartsArrCnt++;

                    _placementDotNumArr[_step2TargetDotNum] = true;
                    // In step 2 the done flags are ignored; the returned offsets cover neighbours
                    // that are unplaced or class 2, and the placement test below filters class-2
                    // ones out.
                    _step2UdlrArr = CheckPutUDLRDotFunc(_step2TargetDotNum, false, false);
                    for (int j = 0; j < _step2UdlrArr.Length; j++)
                    {
                        if (_step2UdlrArr[j] != 0)
                        {
                            // E.g. width 1920 and dot 3845 (x 5, y 2): the offsets +1920, -1920,
                            // -1 and +1 give 5765, 1925, 3844 and 3846.
                            int tmpUDLRNumVal = _step2TargetDotNum + _step2UdlrArr[j];

                            if (!_placementDotNumArr[tmpUDLRNumVal])
                            {
                                _step2PutDotNumArr[_step2ArrCnt] = tmpUDLRNumVal;
                                _step2ArrCnt++;
                            }
                        }
                    }
                }
            }
        }

        if (_step2ArrCnt != 0)
        {
            // The next frontier runs in a new coroutine; this one ends right after starting it.
            StartCoroutine(Step2bFunc(_step2PutDotNumArr, blockPartsNum, _step2ArrCnt));
        }
        else
        {
            // Scans from index 0 again for each new block, looking for a class-0 pixel no block
            // has reached yet.
            for (int i = 0; i < _placementDotNumArr.Length; i++)
            {
                if (!_placementDotNumArr[i])
                {
                    if (_wakuDotArr[i] == 0)
                    {
                        // Trims the finished block's belong array to its real count before the
                        // block number moves on.
                        System.Array.Resize(ref _blockPartsBelongDotArr[blockPartsNum - 1], _step2BlopckPartsArrCnt);

                        blockPartsNum++;

                        _step2BlopckPartsArrCnt = 0;

                        StartCoroutine(Step2bFunc(new int[] { i }, blockPartsNum, 1));

                        yield break;
                    }
                }
            }

            // No unreached class-0 pixel is left, so the current block is the last; its number
            // becomes the total.
            System.Array.Resize(ref _blockPartsBelongDotArr[blockPartsNum - 1], _step2BlopckPartsArrCnt);

            _blockPartsTotalNum = blockPartsNum;

            _aroundOnleyDotArr = new DummyDotGOClass[(_screenW * _screenH)];

            // Grown one slot at a time so that index i holds the object for block i + 1.
            _blockPartsGOArr = new GameObject[0];
            for (int i = 0; i < _blockPartsTotalNum; i++)
            {
                var blockPartsGO = new GameObject("blockParts" + (i + 1));
                blockPartsGO.transform.SetParent(_dotRootGO.transform);
                blockPartsGO.transform.localPosition = Vector3.zero;
                blockPartsGO.transform.localScale = Vector3.one;

                System.Array.Resize(ref _blockPartsGOArr, (_blockPartsGOArr.Length + 1));

                _blockPartsGOArr[(_blockPartsGOArr.Length - 1)] = blockPartsGO;
            }
            Debug.LogWarning("end Step2bFunc : " + System.DateTime.Now);

            CheckMinDotAreaFunc();
        }
    }


    private void CheckMinDotAreaFunc()
    {
        Debug.LogWarning("start CheckMinDotAreaFunc : " + System.DateTime.Now);

        // Minimum area is 1.5% of the screen width but at least 1, e.g. 1920 wide gives (int)28.8
        // = 28, so a block of 28 dots or fewer is flagged.
        int minDotAreaRange = (int)(_screenW * 0.015);

        if (minDotAreaRange < 1)
        {
            minDotAreaRange = 1;
        }
        

        Debug.Log("minDotAreaRange : " + minDotAreaRange);
        
        _isMinDotInRangeArr = new bool[_blockPartsTotalNum];

        for (int i = 0; i < _blockPartsBelongDotArr.Length; i++)
        {
            if (_blockPartsBelongDotArr[i].Length <= minDotAreaRange)
            {
                Debug.Log("minDotAreaRange");
                _isMinDotInRangeArr[i] = true;
            }
        }

        Debug.LogWarning("end CheckMinDotAreaFunc : " + System.DateTime.Now);

        // If any block is flagged, the chain goes to WarnMinDotRangeDspDotGOFunc, which logs and
        // ends, so no later step runs for this image.
        if(Array.IndexOf(_isMinDotInRangeArr, true) != -1)
        {
            StartCoroutine(WarnMinDotRangeDspDotGOFunc());
        }
        else
        {
            StartCoroutine(Step3bFunc());
        }
    }

    /// <summary>
    /// Marks as a boundary dot each claimed dot, block or wall, that has at least one open straight
    /// neighbour, and collects these into _aroundOnleyDotArr in index order before starting
    /// Step4bFunc with all of them as the first frontier.
    /// </summary>
    private IEnumerator Step3bFunc()
    {
        Debug.LogWarning("start Step3bFunc 1 : " + System.DateTime.Now);

        _nowStepNum = 3;

        _waitFrameCnt = 0;

        yield return _waitForEndOfFrame;

        Debug.Log("_dotArr.Length : " + _dotArr.Length);

        Debug.LogWarning("start Step3bFunc 2 : " + System.DateTime.Now);

        int aroundCnt = 0;

        for (int i = 0; i < _dotArr.Length; i++)
        {
            _waitFrameCnt++;
            if (_waitFrameCnt > 4800)
            {
                _waitFrameCnt = 0;
                yield return _waitForEndOfFrame;
            }

            if (_dotArr[i] != null)
            {
                DummyDotGOClass dot = _dotArr[i];
                if (!dot.IsEndCheckAround)
                {
                    // With isBoolCheck the call returns at the first open direction, so one
                    // nonzero slot is enough to mark the dot.
                    _step3UdlrArr = CheckPutUDLRDotFunc(dot.DotNum, false, true);

                    for (int j = 0; j < _step3UdlrArr.Length; j++)
                    {
                        // Set on the first loop turn, so every dot that reaches this loop ends
                        // with IsEndCheckAround true whether or not an open side was found.
                        dot.IsEndCheckAround = true;

                        if (_step3UdlrArr[j] != 0)
                        {
                            dot.IsAroundDot = true;
                            _aroundOnleyDotArr[aroundCnt] = _dotArr[i];
                            aroundCnt++;
                            _placementDotNumArr[_dotArr[i].DotNum] = true;

                            break;
                        }
                    }
                }
            }
        }
        System.Array.Resize(ref _aroundOnleyDotArr, aroundCnt);

        Debug.LogWarning("start Step3bFunc 3 : " + System.DateTime.Now);

        yield return _waitForEndOfFrame;

        Debug.LogWarning("step3 end : " + System.DateTime.Now);

        //------------------------ここから周りドット用

        Debug.LogWarning("step4 start : " + System.DateTime.Now);

        _nowStepNum = 4;

        // Block number 1 here only selects the belong slot written in Step4bFunc; each new dot's
        // block number is copied from the dot that reached it.
        StartCoroutine(Step4bFunc(_aroundOnleyDotArr, 1, _aroundOnleyDotArr.Length));
    }

    /// <summary>
    /// 指定の場所から置けるブロックを配置する処理
    /// </summary>
    /// <param name="tmpCheckDummyDotArr"></param>
    /// <param name="blockPartsNum"></param>
    /// <param name="len"></param>
    /// <returns></returns>
    private IEnumerator Step4bFunc(DummyDotGOClass[] tmpCheckDummyDotArr, int blockPartsNum, int len)
    {
        _step4ArrCnt = 0;

        _step4PutDummyDotArr = new DummyDotGOClass[len * 8];

        _step4IsContain = false;

        for (int i = 0; i < len; i++)
        {
            _waitFrameCnt++;
            if (_waitFrameCnt > 1400)
            {
                _waitFrameCnt = 0;
                yield return _waitForEndOfFrame;
            }


            // Wall dots carry -1 and are skipped, so walls claim no pixels.
            if (tmpCheckDummyDotArr[i].BlockPartsNum != -1)
            {
                _step4UdlrArr = CheckPutUDLRDotFunc(tmpCheckDummyDotArr[i].DotNum, true, false);

                _dotArr[tmpCheckDummyDotArr[i].DotNum].IsEndCheckAround = true;

                for (int j = 0; j < _step4UdlrArr.Length; j++)
                {
                    if (_step4UdlrArr[j] != 0)
                    {
                        int tmpUDLRNumVal = tmpCheckDummyDotArr[i].DotNum + _step4UdlrArr[j];

                        if (!_placementDotNumArr[tmpUDLRNumVal])
                        {
                            // Marks this direction done on the frontier dot, and below marks the
                            // opposite direction on the neighbour (0 with 1, 2 with 3, 4 with 7, 5
                            // with 6), so the pair is not tested again from either side.
                            _dotArr[tmpCheckDummyDotArr[i].DotNum].CheckEndUDLRArr[j] = true;

                            if (_dotArr[tmpUDLRNumVal] != null)
                            {
                                if (j == 0)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[1] = true;
                                }
                                if (j == 1)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[0] = true;
                                }
                                if (j == 2)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[3] = true;
                                }
                                if (j == 3)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[2] = true;
                                }
                                if (j == 4)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[7] = true;
                                }
                                if (j == 5)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[6] = true;
                                }
                                if (j == 6)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[5] = true;
                                }
                                if (j == 7)
                                {
                                    _dotArr[tmpUDLRNumVal].CheckEndUDLRArr[4] = true;
                                }
                            }

                            // Every _dotArr entry comes from _advanceDummyDotGOArr at the same
                            // index, so if the neighbour already had an object this reassigns that
                            // same object and keeps the flag set above.
                            _dotArr[tmpUDLRNumVal] = _advanceDummyDotGOArr[tmpUDLRNumVal];

                            _dotArr[tmpUDLRNumVal].DotNum = tmpUDLRNumVal;
                            _dotArr[tmpUDLRNumVal].IsAroundDot = true;
                            // Inherits the frontier dot's block number; frontier dots are handled
                            // in array order, so where two blocks reach one pixel in the same pass
                            // the earlier entry wins.
                            _dotArr[tmpUDLRNumVal].BlockPartsNum = _dotArr[tmpCheckDummyDotArr[i].DotNum].BlockPartsNum;
                            _dotArr[tmpUDLRNumVal].SetCheckUDLRNumArrFunc();

                            _blockPartsBelongDotArr[blockPartsNum - 1] = _dotArr;//チェック用 
                            _placementDotNumArr[tmpUDLRNumVal] = true;//配置済みドットの格納

                            // Linear scan of the whole next-frontier buffer, unfilled null slots
                            // included, to avoid listing the same dot twice.
                            for (int m = 0; m < _step4PutDummyDotArr.Length; m++)
                            {
                                if (_step4PutDummyDotArr[m] == _dotArr[tmpUDLRNumVal])//ドットチェック配列に対象のドットが含まれているか
                                {
                                    _step4IsContain = true;
                                    break;
                                }
                            }
                            if (_step4IsContain == false)
                            {
                                _step4PutDummyDotArr[_step4ArrCnt] = _dotArr[tmpUDLRNumVal];
                                _step4ArrCnt++;
                            }
                        }
                    }
                }
            }
        }

        if (_step4ArrCnt != 0)
        {
            System.Array.Resize(ref _step4PutDummyDotArr, _step4ArrCnt);
            StartCoroutine(Step4bFunc(_step4PutDummyDotArr, blockPartsNum, _step4ArrCnt));
        }
        else
        {
            Debug.LogWarning("step4 end : " + System.DateTime.Now);

            Debug.Log("Step4bFunc _aroundOnleyDotArr-----------------------------");



            StartCoroutine(Step5bFunc());
        }
    }

    /// <summary>
    /// Rebuilds each block's belong list from boundary dots only: collects every dot still marked
    /// as a boundary, rechecks it with CheckAroundDotFunc, and keeps those that touch another block
    /// number or the screen edge. Each list is then trimmed and sorted ascending by DotNum, so it
    /// runs row by row and left to right within a row, which ExportBlockPartsPngFunc relies on.
    /// </summary>
    private IEnumerator Step5bFunc()
    {
        Debug.LogWarning("Step5bFunc start : " + System.DateTime.Now);

        _nowStepNum = 5;

        yield return _waitForEndOfFrame;

        var blockPartsBelongDotCntArr = new int[_blockPartsTotalNum];
        var resultCntArr = new int[_blockPartsTotalNum];
        _blockPartsBelongDotArr = new DummyDotGOClass[_blockPartsTotalNum][];
        for (int i = 0; i < _blockPartsBelongDotArr.Length; i++)
        {
            _blockPartsBelongDotArr[i] = new DummyDotGOClass[(_screenW * _screenH)];
            blockPartsBelongDotCntArr[i] = 0;
            resultCntArr[i] = 0;
        }

        int aroundDotCnt = 0;
        _aroundOnleyDotArr = new DummyDotGOClass[_screenW * _screenH];
        for (int i = 0; i < _dotArr.Length; i++)
        {
            if (_dotArr[i] != null)
            {
                _waitFrameCnt++;
                // Threshold is twice the screen width, e.g. 3840 at 1920 wide, counted only over
                // non-null slots.
                if (_waitFrameCnt > _screenW * 2)
                {
                    _waitFrameCnt = 0;
                    yield return _waitForEndOfFrame;
                }

                if (_dotArr[i].IsAroundDot)
                {
                    _aroundOnleyDotArr[aroundDotCnt] = _dotArr[i];
                    aroundDotCnt++;
                }
            }
        }
        System.Array.Resize(ref _aroundOnleyDotArr, aroundDotCnt);

        yield return _waitForEndOfFrame;

        for (int i = 0; i < _aroundOnleyDotArr.Length; i++)
        {

            _waitFrameCnt++;
            if (_waitFrameCnt > 4000)
            {
                _waitFrameCnt = 0;
                yield return _waitForEndOfFrame;
            }

            // Cleared first so a dot that fails the recheck stays unmarked;
            // CheckRightDotOtherBlockPartsDotNumFunc later reads this flag.
            _aroundOnleyDotArr[i].IsAroundDot = false;

            _aroundOnleyDotArr[i].IsAroundDot = CheckAroundDotFunc(_aroundOnleyDotArr[i]);

            if (_aroundOnleyDotArr[i].IsAroundDot)
            {
                int barrNum = _aroundOnleyDotArr[i].BlockPartsNum - 1;

                // Wall dots have block number -1 and give -1 here, so they stay out of every
                // belong list.
                if (barrNum < 0)
                {
                    continue;
                }

                _blockPartsBelongDotArr[barrNum][blockPartsBelongDotCntArr[barrNum]] = _aroundOnleyDotArr[i];

                blockPartsBelongDotCntArr[barrNum]++;
            }
        }

        for (int i = 0; i < _blockPartsTotalNum; i++)
        {
            System.Array.Resize(ref _blockPartsBelongDotArr[i], blockPartsBelongDotCntArr[i]);
        }

        yield return _waitForEndOfFrame;

        for (int i = 0; i < _blockPartsTotalNum; i++)
        {
            System.Array.Sort(_blockPartsBelongDotArr[i], (a, b) => (a.DotNum - b.DotNum));
        }

        StartCoroutine(ExportTextFileFunc());
    }

    /// <summary>
    /// Writes three text files through SaveNurieData, each with InitTxtFileFunc and then
    /// SaveTxtFileFunc: block positions, block contacts and boundary dot coordinates. It then
    /// schedules the PNG export one second later and, without waiting for it, starts
    /// ExportBlockPartsPngFunc.
    /// </summary>
    private IEnumerator ExportTextFileFunc()
    {
        Debug.LogWarning("ExportTextFileFunc start : " + System.DateTime.Now);

        Debug.LogWarning("ExportTextFileFunc _blockPartsTotalNum : " + _blockPartsTotalNum);

        Debug.LogWarning("ExportTextFileFunc _blockPartsBelongDotArr.Length : " + _blockPartsBelongDotArr.Length);

        yield return _waitForEndOfFrame;

        _blockPartsClassArr = new DummyBlockPartsGOClass[_blockPartsTotalNum];

        string posInfoStr = string.Empty;

        string endSlash = "/";

        for (int i = 0; i < _blockPartsTotalNum; i++)
        {
            // A block with no boundary dots gets no rect, leaves its _blockPartsClassArr slot null
            // and writes no position entry.
            if (_blockPartsBelongDotArr[i].Length == 0)
            {
                continue;
            }

            Array.Sort(_blockPartsBelongDotArr[i], (a, b) => (a.DotNum - b.DotNum));

            // Bounding box from x = DotNum % _screenW and y = DotNum / _screenW; e.g. at width
            // 1920, dots 3845 and 5770 give x 5 to 10 and y 2 to 3, so the rect is (5, 2, 6, 2).
            int leftNum = _blockPartsBelongDotArr[i].Min(a => a.DotNum % _screenW);
            int rightNum = _blockPartsBelongDotArr[i].Max(a => a.DotNum % _screenW);
            int topNum = _blockPartsBelongDotArr[i].Min(a => a.DotNum / _screenW);
            int bottomNum = _blockPartsBelongDotArr[i].Max(a => a.DotNum / _screenW);

            _blockPartsClassArr[i] = new DummyBlockPartsGOClass();

            Rect rect = new Rect(leftNum, topNum, rightNum - leftNum + 1, bottomNum - topNum + 1);

            _blockPartsClassArr[i].SetInfoRect(rect);
            if (i == _blockPartsTotalNum - 1)
            {
                endSlash = string.Empty;
            }

            // Each entry reads "blockParts" plus the number, a colon and the rect's x and y, with
            // "/" between entries and none after the last block index.
            posInfoStr += "blockParts" + (i + 1) + ":" + rect.x + "," + rect.y + endSlash;
        }

        _saveNurieData.InitTxtFileFunc(_genNurie.GetNurieBlockPartsPosTxtFilePathFunc());
        _saveNurieData.SaveTxtFileFunc(_genNurie.GetNurieBlockPartsPosTxtFilePathFunc(), posInfoStr);







        //隣接チェック開始


        int[][] contactBlockPartsDotCntArr = new int[_blockPartsTotalNum][];

        // Contact matrix: row i counts, for each boundary dot of block i, the straight neighbours
        // in other blocks, adding at column number minus 1; walls (-1) and empty slots (0) fail
        // the > 0 test. A dot with block 5 both above and to its left adds 2 to column 4.
        for (int i = 0; i < _blockPartsTotalNum; i++)//今回のブロック配列数
        {
            contactBlockPartsDotCntArr[i] = new int[_blockPartsTotalNum];

            for (int j = 0; j < _blockPartsBelongDotArr[i].Length; j++)//今回保存したブロック番号内のドットを見ていく
            {
                int[] tmpUDLRArr = CheckUDLRDotBlockPartsNumFunc(_blockPartsBelongDotArr[i][j]);

                for (int k = 0; k < tmpUDLRArr.Length; k++)
                {
                    if (tmpUDLRArr[k] > 0)//でもし上下左右に自身以外のドットがあれば加算
                    {
                        contactBlockPartsDotCntArr[i][tmpUDLRArr[k] - 1]++;
                    }
                }
            }
        }

        // Contact threshold is 0.5% of the width but at least 4, and the test is strictly greater:
        // 1920 wide gives 9.6 so 10 contacts are needed, and 600 wide gives 3 raised to 4 so 5 are
        // needed.
        double minContactDotNum = _screenW * 0.005;

        if (minContactDotNum < 4)
        {
            minContactDotNum = 4;
        }

        string contactInfoStr = string.Empty;

        string slashStr = "/";

        // One line per block, "blockParts" plus the number and a colon, followed by the contacting
        // block numbers joined by "/"; a block with no contacts keeps only its label.
        for (int i = 0; i < _blockPartsTotalNum; i++)
        {
            if(_blockPartsClassArr[i] == null)
            {
                continue;
            }

            _blockPartsClassArr[i].ContactBlockArr = new bool[_blockPartsTotalNum];

            contactInfoStr += "blockParts" + (i + 1) + ":";

            for (int j = 0; j < contactBlockPartsDotCntArr[i].Length; j++)
            {
                slashStr = "/";

                if (contactBlockPartsDotCntArr[i][j] > minContactDotNum)
                {
                    contactInfoStr += (j + 1) + slashStr;

                    _blockPartsClassArr[i].ContactBlockArr[j] = true;
                }
            }
            // Drops the trailing "/" left by the last contact; a line ending in ":" is left as it
            // is.
            if (contactInfoStr.Substring(contactInfoStr.Length - 1, 1) == "/")
            {
                contactInfoStr = contactInfoStr.Substring(0, contactInfoStr.Length - 1);
            }
            if (i != _blockPartsTotalNum - 1)
            {
                contactInfoStr += "\n";
            }
        }

        _saveNurieData.InitTxtFileFunc(_genNurie.GetNurieBlockPartsInfoTxtFilePathFunc());
        _saveNurieData.SaveTxtFileFunc(_genNurie.GetNurieBlockPartsInfoTxtFilePathFunc(), contactInfoStr);








        




        yield return _waitForEndOfFrame;

        // Reset because the position loop above may have emptied it; in this file each coordinate
        // pair is followed by "/", the last one included.
        endSlash = "/";

        _exportTextFileDotNum = 0;

        string blockPartsAroundLineStr = string.Empty;
        // Each line is "lineblockParts" plus the number and a colon, then "x,y/" for every
        // boundary dot in the sorted order set by Step5bFunc.
        for (int i = 0; i < _blockPartsTotalNum; i++)
        {
            blockPartsAroundLineStr += "lineblockParts" + (i + 1) + ":";

            int tmpCnt = _blockPartsBelongDotArr[i].Length;
            for (int j = 0; j < tmpCnt; j++)
            {
                _exportTextFileDotNum = _blockPartsBelongDotArr[i][j].DotNum;
                blockPartsAroundLineStr += (_exportTextFileDotNum % _screenW) + "," + (_exportTextFileDotNum / _screenW) + endSlash;
            }

            if (i != _blockPartsTotalNum - 1)
            {
                blockPartsAroundLineStr += "\n";
            }

        }
        _saveNurieData.InitTxtFileFunc(_genNurie.GetNurieAroundBlockPartsDotPosPathFunc());
        _saveNurieData.SaveTxtFileFunc(_genNurie.GetNurieAroundBlockPartsDotPosPathFunc(), blockPartsAroundLineStr);

        yield return _waitForEndOfFrame;

        // PNG export starts after a one-second wait and gets _dotRootGO and _blockPartsClassArr;
        // ExportBlockPartsPngFunc runs meanwhile and replaces _blockPartsBelongDotArr, which this
        // call does not receive.
        StartCoroutine(DelayMethod(1f, () =>
        {
            StartCoroutine(_saveNurieData.SaveDotToPngFunc(_dotRootGO, _blockPartsClassArr));
        }));

        Debug.LogWarning("ExportTextFileFunc end : " + System.DateTime.Now);

        StartCoroutine(ExportBlockPartsPngFunc());



    }

    /// <summary>
    /// Finds horizontal runs in each block: from each sorted boundary dot that lies beyond the last
    /// run, scans right along the same row and stops at the first dot that
    /// CheckRightDotOtherBlockPartsDotNumFunc reports as a run end, storing that index in the start
    /// dot's resultDotW. The start dots are then collected, without duplicates, into a fresh
    /// _blockPartsBelongDotArr, and DspDotGOFunc follows.
    /// </summary>
    private IEnumerator ExportBlockPartsPngFunc()
    {
        var blockPartsBelongDotCntArr = new int[_blockPartsTotalNum];
        var resultCntArr = new int[_blockPartsTotalNum];
        int isRightCheckNum;
        DummyDotGOClass dot = null;
        int startDotNum = 0;
        var resultDotNumArr = new int[_blockPartsTotalNum][];
        var isResult = false;
        int nextCheckDotNum = 0;
        int targetBlockPartsNum = 0;
        int[] tmpArr = new int[2];


        for (int i = 0; i < (_blockPartsTotalNum); i++)
        {
            resultDotNumArr[i] = new int[_screenW * _screenH];
            // Reset per block so the skip test below only compares dots of the same block.
            nextCheckDotNum = 0;
            for (int j = 0; j < (_blockPartsBelongDotArr[i].Length); j++)
            {
                startDotNum = _blockPartsBelongDotArr[i][j].DotNum;
                if (startDotNum >= nextCheckDotNum)
                {
                    // Results are filed under the start dot's own block number, which matches i +
                    // 1 after Step5bFunc.
                    targetBlockPartsNum = _blockPartsBelongDotArr[i][j].BlockPartsNum - 1;
                    // The bound keeps the scan in one row: at width 1920, start 3845 (x 5) allows
                    // k up to 1914, so the last index read is 5759, column 1919 of the same row.
                    for (int k = 0; k < _screenW - (startDotNum % _screenW); k++)
                    {
                        _waitFrameCnt++;
                        if (_waitFrameCnt > 1200)
                        {
                            _waitFrameCnt = 0;
                            yield return _waitForEndOfFrame;
                        }

                        int targetDotNum = startDotNum + k;
                        dot = _dotArr[targetDotNum];
                        // Empty slots are passed over and the scan goes on to the next pixel.
                        if (dot != null)
                        {
                            isRightCheckNum = CheckRightDotOtherBlockPartsDotNumFunc(targetDotNum);
                            if (isRightCheckNum != -1)
                            {
                                // The next start dot must lie past this run's end, so boundary
                                // dots inside the run are skipped.
                                nextCheckDotNum = isRightCheckNum + 1;
                                _dotArr[startDotNum].resultDotW = isRightCheckNum;
                                resultDotNumArr[targetBlockPartsNum][resultCntArr[targetBlockPartsNum]] = startDotNum;
                                resultCntArr[targetBlockPartsNum]++;
                                break;
                            }
                        }
                    }
                }
            }
        }

        for (int i = 0; i < _blockPartsTotalNum; i++)
        {
            System.Array.Resize(ref resultDotNumArr[i], resultCntArr[i]);
        }

        yield return _waitForEndOfFrame;

        _blockPartsBelongDotArr = new DummyDotGOClass[_blockPartsTotalNum][];
        for (int i = 0; i < _blockPartsBelongDotArr.Length; i++)
        {
            _blockPartsBelongDotArr[i] = new DummyDotGOClass[_screenW * _screenH];
            blockPartsBelongDotCntArr[i] = 0;
        }
        var isContain = false;
        for (int i = 0; i < resultDotNumArr.Length; i++)
        {
            for (int j = 0; j < resultDotNumArr[i].Length; j++)
            {
                int tmpdotNum = resultDotNumArr[i][j];
                if (_dotArr[tmpdotNum] != null)
                {
                    isContain = false;
                    // Linear membership test over the entries added so far, so a repeated start
                    // index is stored once.
                    for (int k = 0; k < blockPartsBelongDotCntArr[i]; k++)
                    {
                        if (_blockPartsBelongDotArr[i][k] == _dotArr[tmpdotNum])
                        {
                            isContain = true;
                        }
                    }
                    if (isContain == false)
                    {
                        _blockPartsBelongDotArr[i][blockPartsBelongDotCntArr[i]] = _dotArr[tmpdotNum];
                        blockPartsBelongDotCntArr[i]++;
                    }
                }
            }
        }

        for (int i = 0; i < _blockPartsTotalNum; i++)
        {
            System.Array.Resize(ref _blockPartsBelongDotArr[i], blockPartsBelongDotCntArr[i]);
        }

        StartCoroutine(DspDotGOFunc());
    }

    /// <summary>
    /// Reached when CheckMinDotAreaFunc flags a small block; it logs, yields one frame and starts
    /// no further step, so the chain stops here.
    /// </summary>
    private IEnumerator WarnMinDotRangeDspDotGOFunc()
    {
        Debug.LogWarning("WarnMinDotRangeDspDotGOFunc start : " + System.DateTime.Now);

        yield return _waitForEndOfFrame;
    }

    /// <summary>
    /// Last link after ExportBlockPartsPngFunc; it yields one frame and starts nothing further.
    /// </summary>
    private IEnumerator DspDotGOFunc()
    {
        yield return _waitForEndOfFrame;
    }

    /// <summary>
    /// Returns index offsets to open neighbours of checkDotNum: slot 0 is +_screenW, 1 is
    /// -_screenW, 2 is -1, 3 is +1, and with isSlating 4 is +1+_screenW, 5 is +1-_screenW, 6 is
    /// -1+_screenW and 7 is -1-_screenW; 0 means closed or skipped. A neighbour is open when it is
    /// unplaced or a class-2 pixel. Neighbour indices and bounds come from the dot's
    /// CheckUDLRNumArr, CheckPutUDLRXnum and CheckPutUDLRYnum, so _dotArr[checkDotNum] must hold an
    /// object.
    /// </summary>
    private int[] CheckPutUDLRDotFunc(int checkDotNum, bool isSlating, bool isBoolCheck)
    {
        if (isSlating)
        {
            _checkPutUDLRDotArr = _checkPutUDLRDotArr2;
        }

        for (int i = 0; i < _checkPutUDLRDotArr.Length; i++)
        {
            _checkPutUDLRDotArr[i] = 0;
        }

        // In step 2, or for an empty slot, every direction is checked; otherwise the dot's own
        // done flags are used and a set flag skips its direction.
        if (_dotArr[checkDotNum] == null || _nowStepNum == 2)
        {
            for (int i = 0; i < _checkEndUDLRArr.Length; i++)
            {
                _checkEndUDLRArr[i] = false;
            }
        }
        else
        {
            _checkEndUDLRArr = _dotArr[checkDotNum].CheckEndUDLRArr;
        }

        _checkEndUDLRCnt = 0;
        for (int i = 0; i < _checkEndUDLRArr.Length; i++)
        {
            if (_checkEndUDLRArr[i]) _checkEndUDLRCnt++;
        }

        // When the number of set flags equals the slot count the call returns all zeros without
        // reading any neighbour.
        if (_checkEndUDLRCnt == _checkPutUDLRDotArr.Length)
        {
            return _checkPutUDLRDotArr;
        }

        if (_checkEndUDLRArr[0] == false)
        {
            // The up index must lie inside the pixel array; the down, left and right tests below
            // guard the row and column instead.
            if (_dotArr[checkDotNum].CheckUDLRNumArr[0] < _placementDotNumArr.Length)//すでに保存してる場合はスキップ
            {
                if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[0]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[0]])//上
                {
                    _checkPutUDLRDotArr[0] = _screenW;
                    // With isBoolCheck the first open direction returns at once, leaving the later
                    // slots zero.
                    if (isBoolCheck)
                    {
                        return _checkPutUDLRDotArr;
                    }
                }
            }
        }
        if (_checkEndUDLRArr[1] == false)
        {
            if (_dotArr[checkDotNum].CheckPutUDLRYnum > 0)
            {
                if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[1]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[1]])//下
                {
                    _checkPutUDLRDotArr[1] = -_screenW;
                    if (isBoolCheck)
                    {
                        return _checkPutUDLRDotArr;
                    }
                }
            }
        }

        if (_checkEndUDLRArr[2] == false)
        {
            if (_dotArr[checkDotNum].CheckPutUDLRXnum > 0)
            {
                if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[2]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[2]])//左
                {
                    _checkPutUDLRDotArr[2] = -1;
                    if (isBoolCheck)
                    {
                        return _checkPutUDLRDotArr;
                    }
                }
            }
        }

        if (_checkEndUDLRArr[3] == false)
        {
            if (_dotArr[checkDotNum].CheckPutUDLRXnum < _screenW - 1)
            {
                if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[3]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[3]])//右
                {
                    _checkPutUDLRDotArr[3] = 1;
                    if (isBoolCheck)
                    {
                        return _checkPutUDLRDotArr;
                    }
                }
            }
        }

        // Diagonals are only tried when both adjacent straight slots are open. The right-hand ones
        // need all three checked CheckUDLRNumArr entries unplaced while at least one of them is
        // class 2; the lower-right test sits inside the upper-right block, so it runs only when
        // slots 3 and 0 are open and flag 4 is unset.
        if (isSlating)
        {
            if (_checkPutUDLRDotArr[3] != 0 && _checkEndUDLRArr[4] == false && _checkPutUDLRDotArr[0] != 0)
            {
                if (_dotArr[checkDotNum].CheckUDLRNumArr[4] < _placementDotNumArr.Length)//すでに保存してる場合はスキップ
                {
                    if (_wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[7]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[4]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[9]])
                    {
                        if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[9]] && !_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[7]] && !_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[4]])//右上
                        {
                            _checkPutUDLRDotArr[4] = 1 + _screenW;
                        }
                    }
                }

                if (_checkEndUDLRArr[5] == false)
                {
                    if (_checkPutUDLRDotArr[1] != 0 && _dotArr[checkDotNum].CheckUDLRNumArr[5] >= 0)
                    {
                        if (_wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[7]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[5]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[11]])
                        {
                            if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[11]] && !_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[7]] && !_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[5]])//右下
                            {
                                _checkPutUDLRDotArr[5] = 1 - _screenW;
                            }
                        }
                    }
                }
            }

            // The left-hand diagonals need the entry at 8 or 10 open plus one of two further
            // entries open; the lower-left test sits inside this block, so it runs only when slot
            // 2 is open and flag 6 is unset.
            if (_checkPutUDLRDotArr[2] != 0 && _checkEndUDLRArr[6] == false)
            {
                if (_checkPutUDLRDotArr[0] != 0 && _dotArr[checkDotNum].CheckUDLRNumArr[4] < _placementDotNumArr.Length)//すでに保存してる場合はスキップ
                {
                    if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[8]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[8]])//左上
                    {
                        if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[2]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[2]])
                        {
                            _checkPutUDLRDotArr[6] = -1 + _screenW;
                        }
                        if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[4]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[4]])
                        {
                            _checkPutUDLRDotArr[6] = -1 + _screenW;
                        }
                    }
                }
                if (_checkEndUDLRArr[7] == false)
                {
                    if (_checkPutUDLRDotArr[1] != 0 && _dotArr[checkDotNum].CheckUDLRNumArr[5] >= 0)
                    {
                        if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[10]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[10]])//左下
                        {
                            if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[2]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[2]])
                            {
                                _checkPutUDLRDotArr[7] = -1 - _screenW;
                            }
                            if (!_placementDotNumArr[_dotArr[checkDotNum].CheckUDLRNumArr[5]] || _wakuDotIsRedArr[_dotArr[checkDotNum].CheckUDLRNumArr[5]])
                            {
                                _checkPutUDLRDotArr[7] = -1 - _screenW;
                            }
                        }
                    }
                }
            }
        }

        return _checkPutUDLRDotArr;
    }

    /// <summary>
    /// 右方向の場合は少し計算が複雑なので多少計算リソースがかかるかもしれないがringで
    /// 対象ブロックの一列のドット群から順に右方向をブロックが続く限りチェックしていって、
    /// 別ブロックの場合のみその号作数を返すように
    /// </summary>
    /// <param name="checkDotNum"></param>
    /// <returns></returns>
    private int CheckRightDotOtherBlockPartsDotNumFunc(int checkDotNum)
    {
        // A dot in the last column ends the run; the expression gives the dot's own index, e.g. at
        // width 1920, 5759 (x 1919, y 2) returns 1919 + 2 * 1920 = 5759.
        if (checkDotNum % _screenW == _screenW - 1)
        {
            return _screenW - 1 + ((checkDotNum / _screenW) * _screenW);
        }

        _isRightOtherBlockPartsDotRightNum = checkDotNum + 1;

        // The run also ends when the right neighbour is a boundary dot of a different block; an
        // empty slot, a non-boundary dot or a same-block dot all give -1.
        if (_dotArr[_isRightOtherBlockPartsDotRightNum] != null)
        {
            if (_dotArr[_isRightOtherBlockPartsDotRightNum].IsAroundDot)
            {
                if (_dotArr[checkDotNum].BlockPartsNum != _dotArr[_isRightOtherBlockPartsDotRightNum].BlockPartsNum)
                {
                    return checkDotNum;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// True when the dot sits on the screen edge or a straight neighbour holds a dot with a
    /// different block number; a wall neighbour (-1) counts unless the checked dot is itself -1,
    /// and an empty neighbour does not count. It fills the shared arrays _checkAroundDotBoolArr and
    /// _checkAroundDotContactBlockNumArr, so their contents last only until the next call.
    /// </summary>
    private bool CheckAroundDotFunc(DummyDotGOClass checkDummyDot)
    {
        _checkAroundDotBoolArr[0] = false;
        _checkAroundDotBoolArr[1] = false;
        _checkAroundDotBoolArr[2] = false;
        _checkAroundDotBoolArr[3] = false;
        _checkAroundDotContactBlockNumArr[0] = 0;
        _checkAroundDotContactBlockNumArr[1] = 0;
        _checkAroundDotContactBlockNumArr[2] = 0;
        _checkAroundDotContactBlockNumArr[3] = 0;

        int dotNum = checkDummyDot.DotNum;

        int tmpDotNum = 0;


        int basePosX = dotNum % _screenW;
        int basePosY = Mathf.FloorToInt(dotNum / _screenW);

        // The up neighbour is +_screenW and must lie inside the array; the other three tests guard
        // by row and column.
        if (dotNum + _screenW < _placementDotNumArr.Length)
        {
            tmpDotNum = dotNum + _screenW;
            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    //壁は自身のブロック番を取りうる
                    if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)
                    {
                        _checkAroundDotBoolArr[0] = true;
                        _checkAroundDotContactBlockNumArr[0] = _dotArr[tmpDotNum].BlockPartsNum;
                    }
                }
                else if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum || _dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    _checkAroundDotBoolArr[0] = true;
                    _checkAroundDotContactBlockNumArr[0] = _dotArr[tmpDotNum].BlockPartsNum;
                }
            }
        }

        if (basePosY > 0)
        {
            tmpDotNum = (basePosY - 1) * _screenW + basePosX;

            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    //壁は自身のブロック番を取りうる
                    if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)
                    {
                        _checkAroundDotBoolArr[1] = true;
                        _checkAroundDotContactBlockNumArr[1] = _dotArr[tmpDotNum].BlockPartsNum;
                    }
                }
                else if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum || _dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    _checkAroundDotBoolArr[1] = true;
                    _checkAroundDotContactBlockNumArr[1] = _dotArr[tmpDotNum].BlockPartsNum;
                }

            }
        }

        if (basePosX > 0)
        {
            tmpDotNum = dotNum - 1;
            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    //壁は自身のブロック番を取りうる
                    if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)
                    {
                        _checkAroundDotBoolArr[2] = true;
                        _checkAroundDotContactBlockNumArr[2] = _dotArr[tmpDotNum].BlockPartsNum;
                    }
                }
                else if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum || _dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    _checkAroundDotBoolArr[2] = true;
                    _checkAroundDotContactBlockNumArr[2] = _dotArr[tmpDotNum].BlockPartsNum;
                }
            }
        }

        if (basePosX < _screenW - 1)
        {
            tmpDotNum = basePosY * _screenW + basePosX + 1;
            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    //壁は自身のブロック番を取りうる
                    if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)
                    {
                        _checkAroundDotBoolArr[3] = true;
                        _checkAroundDotContactBlockNumArr[3] = _dotArr[tmpDotNum].BlockPartsNum;
                    }
                }
                else if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum || _dotArr[tmpDotNum].BlockPartsNum == -1)
                {
                    _checkAroundDotBoolArr[3] = true;
                    _checkAroundDotContactBlockNumArr[3] = _dotArr[tmpDotNum].BlockPartsNum;
                }
            }
        }

        // Edge rows and columns set their direction's flag whatever the neighbour test gave, so
        // every edge dot returns true.
        if (basePosY == _screenH - 1)
        {
            _checkAroundDotBoolArr[0] = true;
        }
        if (basePosY == 0)
        {
            _checkAroundDotBoolArr[1] = true;
        }
        if (basePosX == 0)
        {
            _checkAroundDotBoolArr[2] = true;
        }
        if (basePosX == _screenW - 1)
        {
            _checkAroundDotBoolArr[3] = true;
        }



        if (Array.IndexOf(_checkAroundDotBoolArr, true) == -1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns, in the order +_screenW, -_screenW, -1, +1, the block number of each straight
    /// neighbour that differs from the dot's own, with 0 for a same-block neighbour, an empty slot
    /// or an off-screen side; walls come back as -1.
    /// </summary>
    private int[] CheckUDLRDotBlockPartsNumFunc(DummyDotGOClass checkDummyDot)
    {
        _checkAroundDotContactBlockNumArr[0] = 0;
        _checkAroundDotContactBlockNumArr[1] = 0;
        _checkAroundDotContactBlockNumArr[2] = 0;
        _checkAroundDotContactBlockNumArr[3] = 0;

        int dotNum = checkDummyDot.DotNum;

        int tmpDotNum = 0;

        int basePosX = dotNum % _screenW;
        int basePosY = Mathf.FloorToInt(dotNum / _screenW);

        if (dotNum + _screenW < _placementDotNumArr.Length)
        {
            tmpDotNum = dotNum + _screenW;

            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)//自身と異なる場合取得
                {
                    _checkAroundDotContactBlockNumArr[0] = _dotArr[tmpDotNum].BlockPartsNum;
                }
            }
        }

        if (basePosY > 0)
        {
            tmpDotNum = (basePosY - 1) * _screenW + basePosX;

            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)//自身と異なる場合取得
                {
                    _checkAroundDotContactBlockNumArr[1] = _dotArr[tmpDotNum].BlockPartsNum;
                }
            }
        }

        if (basePosX > 0)
        {
            tmpDotNum = dotNum - 1;
            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)//自身と異なる場合取得
                {
                    _checkAroundDotContactBlockNumArr[2] = _dotArr[tmpDotNum].BlockPartsNum;
                }
            }
        }

        if (basePosX < _screenW - 1)
        {
            tmpDotNum = basePosY * _screenW + basePosX + 1;
            if (_dotArr[tmpDotNum] != null)
            {
                if (_dotArr[tmpDotNum].BlockPartsNum != checkDummyDot.BlockPartsNum)//自身と異なる場合取得
                {
                    _checkAroundDotContactBlockNumArr[3] = _dotArr[tmpDotNum].BlockPartsNum;
                }
            }
        }

        return _checkAroundDotContactBlockNumArr;
    }
    /// <summary>
    /// Linear search of the boundary list; returns null when no entry has that DotNum.
    /// </summary>
    private DummyDotGOClass GetAroundOnleyDotGoFunc(int dotNum)
    {
        for (int i = 0; i < _aroundOnleyDotArr.Length; i++)
        {
            if(_aroundOnleyDotArr[i].DotNum == dotNum)
            {
                return _aroundOnleyDotArr[i];
            }
        }
        return null;
    }

    /// <summary>
    /// In sequence mode, clears the drawn dots, advances SequenceCnt and either pauses the editor
    /// after the last entry or loads the next NurieNum, calls Init and restarts from Step1bFunc.
    /// Outside sequence mode it only logs and pauses.
    /// </summary>
    private void NextGenNurieFunc()
    {
        if (_isSequence)
        {
            Debug.LogWarning("-------------------------------<<");
            Debug.LogWarning(">>-------------------------------");
            _wakuGO.SetActive(true);
            // Destroy takes effect at the end of the frame, so the children are still present
            // until then.
            foreach (Transform childDot in _dotRootGO.transform)
            {
                Destroy(childDot.gameObject);
            }
            _genNurie.SequenceCnt++;
            if (_genNurie.SequenceCnt > _seqNumList.Count - 1)
            {
                Debug.LogWarning("***** All complete *****");
                Debug.Break();
                return;
            }
            _genNurie.NurieNum = _seqNumList[_genNurie.SequenceCnt];
            _genNurie.Init();
            // Restarts only while the new number does not exceed the last listed one; e.g. with
            // list 3, 5, 9 the number 5 restarts the chain.
            if (_genNurie.NurieNum <= _isSequenceEndNum)
            {
                StartCoroutine(Step1bFunc());
            }
        }
        else
        {
            Debug.LogWarning("***** All complete *****");
            Debug.Break();
        }
    }

    /// <summary>
    /// Stores go at dotNum; same effect as SetDotContainerArrFunc.
    /// </summary>
    public void SetDotGOFunc(int dotNum, GameObject go)
    {
        _dotGOContainerArr[dotNum] = go;
    }

    public GameObject GetDotGOFunc(int dotNum)
    {
        // Out-of-range indices return null instead of throwing.
        if (dotNum >= _dotGOContainerArr.Length || dotNum < 0)
        {
            return null;
        }
        return _dotGOContainerArr[dotNum];
    }

    public int GetBlockPartsNumFunc()
    {
        return _blockPartsNum;
    }

    public void SetDotContainerArrFunc(int targetDotNum, GameObject dotGO)
    {
        _dotGOContainerArr[targetDotNum] = dotGO;
    }

    /// <summary>
    /// The array is static, so marking a dot here affects every instance and the running pipeline.
    /// </summary>
    public void SetPlacementDotNumFunc(int dotNum)
    {
        _placementDotNumArr[dotNum] = true;
    }

    /// <summary>
    /// Returns the static array itself, not a copy, so a caller's writes change the placement state
    /// the steps read.
    /// </summary>
    public bool[] GetPlacementDotNumFunc()
    {
        return _placementDotNumArr;
    }

    public int[][] GetDotInfoFunc()
    {
        return _dotInfoArr;
    }

    /// <summary>
    /// Waits waitTime seconds of scaled game time through WaitForSeconds, then runs action once.
    /// </summary>
    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    /// <summary>
    /// Same as the single-action version, but passes the four stored arguments to action when the
    /// wait ends.
    /// </summary>
    private IEnumerator DelayMethod<T1, T2, T3, T4>(float waitTime, Action<T1, T2, T3, T4> action, T1 t1, T2 t2, T3 t3, T4 t4)
    {
        yield return new WaitForSeconds(waitTime);
        action(t1, t2, t3, t4);
    }

}
