/*
 * Holds the state of one block part on a grid of dots numbered row by row, where a dot's number is
 * y * Screen.width + x. A GenNurieBlock owner passes in the shared placement flags and dot info
 * through SetGenNurieBlockFunc. It then fills the part with dot numbers and dot objects through
 * the setter methods. Grid checks read those numbers: one reports which neighbouring cells of a
 * dot are still free, as offsets, and another tells whether a dot is surrounded on four sides by
 * this part's own dots. Surrounding dots are gathered from the children, recorded, and moved under
 * a separate root object given earlier by SetAroundDotGOArr.
 */
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlockPartsClass : MonoBehaviour
{
    private GenNurieBlock _genNurieBlock;

    private GameObject _aroundRootGO;
    private GameObject _prefabDot;

    private int _myBlcockPartsNum;
    /// <summary>
    /// Dot numbers owned by this part, appended one at a time by SetBelongDotNumArr; Init supplies
    /// its empty starting array.
    /// </summary>
    [SerializeField] private int[] _belongDotNumArr;
    /// <summary>
    /// Kept index-parallel with _aroundDotGOArr: entry i is the DotNum of the object at entry i.
    /// </summary>
    [SerializeField] private int[] _aroundDotNumArr;
    [SerializeField] private GameObject[] _aroundDotGOArr;
    [SerializeField] private Dictionary<int, GameObject> _belongDotGoDic;

    [SerializeField] private Rect _infoRect;
    private int[][] _dotInfoArr;
    /// <summary>
    /// One flag per dot, indexed like the dot numbers; a false flag is what makes a neighbouring
    /// cell count as free.
    /// </summary>
    private bool[] _placementDotNumArr;
    [SerializeField] private int[] _contactBlockPartsArr;

    private Dictionary<int, bool> _extendionEndDic;

    private int[] _afterAdjustPlacementDotNumArr;




    public bool IsExtensionDot = true;




    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// Call before SetBelongDotNumArr or GetBelongDotGOArr, which read these containers without
    /// null checks.
    /// </summary>
    public void Init()
    {
        _belongDotGoDic = new Dictionary<int, GameObject>();
        _belongDotNumArr = new int[0];
        _extendionEndDic = new Dictionary<int, bool>();
    }



    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Caches the owner and the placement and dot info arrays it returns; the neighbour check reads
    /// _placementDotNumArr, so this must be called before it.
    /// </summary>
    public void SetGenNurieBlockFunc(GenNurieBlock genNurieBlock, GameObject prefabDot, int myBlcockPartsNum)
    {
        _genNurieBlock = genNurieBlock;
        _prefabDot = prefabDot;
        _placementDotNumArr = _genNurieBlock.GetPlacementDotNumFunc();
        _dotInfoArr = _genNurieBlock.GetDotInfoFunc();

        _myBlcockPartsNum = myBlcockPartsNum;
    }


    // ドットを重ならないように置き、そのドットの格納場所を調整する
    private int[] CheckAroundDotAndReturnAdjustNumFunc(int checkDotNum)
    {
        // Slots 0–3 hold the up, down, left and right offsets, and slots 4–7 the up-right,
        // down-right, up-left and down-left offsets; a slot left at 0 means that direction is not
        // usable. Example with Screen.width 100 and dot 205 where only 305 is free: the result is
        // {100, 0, 0, 0, 0, 0, 0, 0}.
        int[] retArr = new int[8];

        bool isUpEnable = false;
        bool isDownEnable = false;
        bool isLeftEnable = false;
        bool isRightEnable = false;

        // 置きたいドットの座標
        int putDotNumW = checkDotNum % Screen.width;
        // For example, dot 205 at width 100 is x 5, y 2.
        int putDotNumH = (int)Mathf.Floor(checkDotNum / Screen.width);

        //置きたいドットの上のドットが置かれているか
        if (checkDotNum + Screen.width < _placementDotNumArr.Length)
        {
            if (!_placementDotNumArr[checkDotNum + Screen.width])
            {
                retArr[0] = Screen.width;
                isUpEnable = true;
            }
        }

        //置きたいドットの下のドットが置かれているか
        if (putDotNumH > 0)
        {
            // Computes the cell below from x and y, which equals checkDotNum - Screen.width; the y
            // > 0 guard keeps this index from going negative.
            if (!_placementDotNumArr[(putDotNumH - 1) * Screen.width + putDotNumW])
            {
                retArr[1] = -Screen.width;
                isDownEnable = true;
            }
        }

        //置きたいドットの左のドットが置かれているか
        if (putDotNumW > 0)
        {
            // The x > 0 guard here and the x < width - 1 guard below stop a side neighbour from
            // wrapping onto the previous or next row.
            if (!_placementDotNumArr[checkDotNum - 1])
            {
                retArr[2] = -1;
                isLeftEnable = true;
            }
        }

        //置きたいドットの右のドットが置かれているか
        if (putDotNumW < Screen.width - 1)
        {
            if (!_placementDotNumArr[putDotNumH * Screen.width + putDotNumW + 1])
            {
                retArr[3] = 1;
                isRightEnable = true;
            }
        }

        //置きたいドットの右斜め上下のドットが置かれているか
        if (isRightEnable)
        {
            // Besides the up neighbour and the diagonal cell itself, an up-right diagonal also
            // needs the cell two to the right and the cell two rows up to be free.
            if (isUpEnable && !_placementDotNumArr[checkDotNum + 1 + Screen.width]
                           &&
                           checkDotNum + Screen.width + Screen.width < _placementDotNumArr.Length &&
                           !_placementDotNumArr[putDotNumH * Screen.width + putDotNumW + 1 + 1] &&
                           !_placementDotNumArr[checkDotNum + Screen.width + Screen.width])
            {
                retArr[4] = 1 + Screen.width;
            }

            // Mirror of the up-right case: down-right needs the down neighbour, the diagonal, the
            // cell two to the right and the cell two rows down to be free.
            if (isDownEnable && !_placementDotNumArr[checkDotNum + 1 - Screen.width]
                             &&
                             (putDotNumH - 1 - 1) * Screen.width + putDotNumW >= 0 &&
                             !_placementDotNumArr[putDotNumH * Screen.width + putDotNumW + 1 + 1] &&
                             !_placementDotNumArr[(putDotNumH - 1 - 1) * Screen.width + putDotNumW])
            {
                retArr[5] = 1 - Screen.width;
            }
        }

        //置きたいドットの左斜め上下のドットが置かれているか
        if (isLeftEnable)
        {
            // The left neighbour is already known to be free here, so slot 6 is set whenever the
            // up neighbour and the up-left cell are free; both inner checks write the same offset.
            if (isUpEnable && !_placementDotNumArr[checkDotNum - 1 + Screen.width])
            {
                if (!_placementDotNumArr[checkDotNum - 1])
                {
                    retArr[6] = -1 + Screen.width;
                }

                if (checkDotNum + Screen.width + Screen.width < _placementDotNumArr.Length &&
                    !_placementDotNumArr[checkDotNum + Screen.width + Screen.width])
                {
                    retArr[6] = -1 + Screen.width;
                }
            }

            // Same rule for down-left, filling slot 7.
            if (isDownEnable && !_placementDotNumArr[checkDotNum - 1 - Screen.width])
            {
                if (!_placementDotNumArr[checkDotNum - 1])
                {
                    retArr[7] = -1 - Screen.width;
                }

                if ((putDotNumH - 1 - 1) * Screen.width + putDotNumW >= 0 &&
                    !_placementDotNumArr[(putDotNumH - 1 - 1) * Screen.width + putDotNumW])
                {
                    retArr[7] = -1 - Screen.width;
                }
            }
        }

        return retArr;
    }

    //ドットを置くために、既に置かれているドットの周辺８マスに都合がいい場所を探す
    public bool CheckHasUDLRDotFunc(int checkDotNum)
    {
        // Border dots are rejected first, so the four neighbour numbers computed below all stay on
        // the grid without wrapping.
        int cehckDotNumX = checkDotNum % Screen.width;

        //左端は除外
        if (cehckDotNumX == 0)
        {
            return false;
        }

        //右端は除外
        if (cehckDotNumX == Screen.width - 1)
        {
            return false;
        }

        int cehckDotNumY = (int)Mathf.Floor(checkDotNum / Screen.width);

        //下端は除外
        if (cehckDotNumY == 0)
        {
            return false;
        }

        //上端は除外
        if (cehckDotNumY == Screen.height - 1)
        {
            return false;
        }

        // isHasDotArr[i] turns true when neighbour i matches any entry in _belongDotNumArr; for
        // dot 205 at width 100 the neighbours are 305, 105, 204 and 206.
        bool[] isHasDotArr = { false, false, false, false };
        int[] checkDotNumArr = new int[4];
        for (int i = 0; i < checkDotNumArr.Length; i++)
        {
            checkDotNumArr[i] = -1;
        }

        //上のドットのチェック用格納
        checkDotNumArr[0] = checkDotNum + Screen.width;
        //下のドットのチェック用格納
        checkDotNumArr[1] = checkDotNum - Screen.width;
        //左側のドットのチェック用格納
        checkDotNumArr[2] = checkDotNum - 1;
        //右側のドットのチェック用格納
        checkDotNumArr[3] = checkDotNum + 1;

        for (int i = 0; i < checkDotNumArr.Length; i++)
        {
            //負の数はスルー
            if (checkDotNumArr[i] < 0)
            {
                continue;
            }

            for (int j = 0; j < _belongDotNumArr.Length; j++)
            {
                //このブロックパーツ上にあったら判定をとる
                if (checkDotNumArr[i] == _belongDotNumArr[j])
                {
                    isHasDotArr[i] = true;
                }
            }
        }

        //４方向全てに対して、都合が良いかを判定する
        if (isHasDotArr.Contains(false))
        {
            // True only when all four side neighbours belong to this part; one missing neighbour
            // gives false.
            return false;
        }

        return true;
    }


    public int GetBlockPartsNumFunc()
    {
        return _myBlcockPartsNum;
    }





    // 周りのドットのゲームオブジェクトを入れるパーツと繋がっているか確認する
    // 周りのドットは周辺ドット用のルートへ移す
    public void SetFinishAroundDotNumArr()
    {
        // Both around-dot arrays are reset, so whatever SetAroundDotGOArr stored is replaced by
        // the children currently marked IsAroundDot.
        GameObject[] arrDestroyGO = new GameObject[0];
        _aroundDotNumArr = new int[0];
        _aroundDotGOArr = new GameObject[0];

        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject tmpGO = transform.GetChild(i).gameObject;

            DotInfo tmpDotInfo = tmpGO.GetComponent<DotInfo>();

            // Children without a DotInfo component are skipped.
            if (tmpDotInfo && tmpDotInfo.IsAroundDot)
            {
                if (tmpGO.transform.parent != _aroundRootGO)
                {
                    Array.Resize<GameObject>(ref arrDestroyGO, arrDestroyGO.Length + 1);
                    arrDestroyGO[arrDestroyGO.Length - 1] = tmpGO;
                }

                Array.Resize<int>(ref _aroundDotNumArr, _aroundDotNumArr.Length + 1);
                _aroundDotNumArr[_aroundDotNumArr.Length - 1] = tmpDotInfo.DotNum;

                Array.Resize<GameObject>(ref _aroundDotGOArr, _aroundDotGOArr.Length + 1);
                _aroundDotGOArr[_aroundDotGOArr.Length - 1] = tmpGO;
            }
        }

        // Reparenting waits for a second loop because moving a child inside the first loop would
        // shift the GetChild indices and skip children; _aroundRootGO must already be set by
        // SetAroundDotGOArr.
        for (int i = 0; i < arrDestroyGO.Length; i++)
        {
            arrDestroyGO[i].transform.SetParent(_aroundRootGO.transform);
        }
    }
    /// <summary>
    /// Builds a new array of the around dot numbers, dropping every -1 entry; an empty list or one
    /// holding only -1 gives a zero-length array.
    /// </summary>
    public int[] GetAroundDotNumArr()
    {
        int[] tmpDotNumArr = new int[0];

        for (int i = 0; i < _aroundDotNumArr.Length; i++)
        {
            if (_aroundDotNumArr[i] != -1)
            {
                Array.Resize<int>(ref tmpDotNumArr, tmpDotNumArr.Length + 1);
                tmpDotNumArr[tmpDotNumArr.Length - 1] = _aroundDotNumArr[i];
            }
        }

        return tmpDotNumArr;
    }

    /// <summary>
    /// Replaces both around-dot arrays with fresh ones sized to dotGOArr; each object must carry a
    /// DotInfo component, whose DotNum fills the matching slot.
    /// </summary>
    public void SetAroundDotGOArr(GameObject aroundRootGO, GameObject[] dotGOArr)
    {
        _aroundRootGO = aroundRootGO;

        int tmpArrayLength = dotGOArr.Length;

        _aroundDotGOArr = new GameObject[tmpArrayLength];
        _aroundDotNumArr = new int[tmpArrayLength];

        for (int i = 0; i < tmpArrayLength; i++)
        {
            _aroundDotGOArr[i] = dotGOArr[i];
            _aroundDotNumArr[i] = dotGOArr[i].GetComponent<DotInfo>().DotNum;
        }
    }

    /// <summary>
    /// Appends without checking for duplicates, growing the array by one element per call.
    /// </summary>
    public void SetBelongDotNumArr(int dotNum)
    {
        Array.Resize<int>(ref _belongDotNumArr, _belongDotNumArr.Length + 1);
        _belongDotNumArr[_belongDotNumArr.Length - 1] = dotNum;
    }

    public int[] GetBelongDotNumArr()
    {
        return _belongDotNumArr;
    }



    /// <summary>
    /// Creates the dictionary on first use; a repeated dotNum overwrites the earlier object.
    /// </summary>
    public void SetBelongDotGOArr(GameObject go, int dotNum)
    {
        if (_belongDotGoDic == null)
        {
            _belongDotGoDic = new Dictionary<int, GameObject>();
        }

        _belongDotGoDic[dotNum] = go;
    }
    /// <summary>
    /// Returns null for a dot number that was never registered.
    /// </summary>
    public GameObject GetBelongDotGOArr(int dotNum)
    {
        if (!_belongDotGoDic.ContainsKey(dotNum))
        {
            return null;
        }

        return _belongDotGoDic[dotNum];
    }

    public void SetContactBlockPartsArrFunc(int[] contactBlockPartsArr)
    {
        _contactBlockPartsArr = contactBlockPartsArr;
    }

    public int[] GetContactBlockPartsArrFunc()
    {
        return _contactBlockPartsArr;
    }

    public void SetInfoRect(Rect rect)
    {
        _infoRect = rect;
    }
    public Rect GetInfoRect()
    {
        return _infoRect;
    }







    /// <summary>
    /// Coroutine that waits waitTime seconds of scaled time before running action; it runs only if
    /// started with StartCoroutine.
    /// </summary>
    private IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

}
