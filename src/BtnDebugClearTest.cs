/*
 * Debug button that, when clicked, searches for a four-color assignment of the puzzle's block
 * parts in which no two touching parts share a color, painting each part's material as it goes. A
 * click runs SetGOArrFunc, which gathers the parts, builds the per-part state and starts
 * CheckCorrectFunc. CheckCorrectFunc is a depth-first backtracking search: it moves a current
 * index forward on success and backward when a part runs out of colors. The search continues
 * partly by direct recursion and partly through a coroutine. Update watches its progress and
 * forces a jump back when it appears stuck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class BtnDebugClearTest : MonoBehaviour {
    [SerializeField] private NurieManager _nurieManager;
    [SerializeField] private GameObject _blockPartsRootGO;
    [SerializeField] private GamePuzzleColorList _gamePuzzleColorList;

    private Button _button;
    private Color[] _colorArr;
    
    /// <summary>
    /// Index of the part the search is currently trying to color; going below zero or past the last
    /// part ends the search.
    /// </summary>
    [SerializeField] private int _blockNum;
    private GameBlockPartsInfo[] _blockPartsInfoArr;
    private GameObject[] _blockPartsGOArr;
    /// <summary>
    /// For each part, which of the four palette indices have already been tried at its current
    /// position in the search.
    /// </summary>
    [SerializeField] private bool[][] _blockPartsCheckedColorBoolArr;
    /// <summary>
    /// Palette index chosen for each part, or -1 while the part is uncolored.
    /// </summary>
    private int[] _blockPartsSetColorNumArr;

    private int _stageNum;
    private int _debugNum;
    private int _debugNum2;

    /// <summary>
    /// Sliding window of the last 30 values of _blockNum, oldest first, used to detect the search
    /// circling within one region.
    /// </summary>
    [SerializeField] private int[] _blockNumArr;
    /// <summary>
    /// Number of CheckCorrectFunc calls since the last reset; while it is zero, Update does
    /// nothing.
    /// </summary>
    [SerializeField] private int _cntLoop;

    private System.DateTime _startTmie;
    private System.DateTime _endTmie;
    
    /// <summary>
    /// Per part index, how many times that index has been the furthest point in the history window.
    /// </summary>
    private int[] _checkCorrectCnt;
    /// <summary>
    /// Largest number of contacts any single part has; used as the threshold for both stall checks.
    /// </summary>
    [SerializeField] private int _checkCorrectBlockPartsIntsMaxLength;

    /// <summary>
    /// Highest and lowest indices seen in the window; Update copies them into the Old fields each
    /// frame to see whether the lowest has moved.
    /// </summary>
    [SerializeField] private int _maxCheckBlockNum;
    [SerializeField] private int _maxOldCheckBlockNum;
    [SerializeField] private int _minCheckBlockNum;
    [SerializeField] private int _minOldCheckBlockNum;

    /// <summary>
    /// Seconds accumulated in Update since the last forced jump back.
    /// </summary>
    private float _deltaTime;
    
    /// <summary>
    /// Once set, neither CheckCorrectFunc nor Update does any more work.
    /// </summary>
    private bool _isComplete;

    private void Start() {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnClickFunc);

        _blockNum = 1;

        _stageNum = _nurieManager.NurieNum;

        _debugNum = 0;
        _debugNum2 = 0;

        // Thirty slots of history, all starting at zero.
        _blockNumArr = new int[30];
        _cntLoop = 0;

        _startTmie = System.DateTime.Now;
    }

    private void Update() {
        if (_isComplete) {
            return;
        }

        // No search is counting yet. This check also keeps the _blockPartsGOArr check below from
        // running before SetGOArrFunc has filled the array.
        if (_cntLoop == 0) {
            return;
        }

        // Stall handling only applies to puzzles with 100 parts or more.
        if (_blockPartsGOArr.Length < 100) {
            return;
        }

        _deltaTime += Time.deltaTime;

        bool isLoop = false;

        // The search is treated as stuck when more than five seconds have passed and the lowest
        // index in the window has not changed since the previous frame.
        if (_deltaTime > 5f && _minOldCheckBlockNum == _minCheckBlockNum) {
            isLoop = true;
            Debug.LogError("Update isLoop : " + isLoop);
        }

        // On a stuck search, or after too many calls since the last reset, back off 20 parts (not
        // below index 1), clear every part after that one and restart there. Example: at _blockNum
        // 57 the search resumes at 37, with 38 onward cleared.
        if (_cntLoop > _checkCorrectBlockPartsIntsMaxLength + 1 || isLoop) {
            _cntLoop = 0;
            _deltaTime = 0f; 

            if (_minOldCheckBlockNum <= _minCheckBlockNum) {
                _blockNum -= 20;
                if (_blockNum < 1) {
                    _blockNum = 1;
                }
                _maxCheckBlockNum = _blockNum;
                ResetColorArrFunc(_blockNum + 1);

                if (_deltaTime > 60f) {
                    _deltaTime = 0f;
                    StopAllCoroutines();
                }

                CheckCorrectFunc();
                return;
            }
        }
        // Remember this frame's bounds so the next frame can tell whether they changed.
        _minOldCheckBlockNum = _minCheckBlockNum;
        _maxOldCheckBlockNum = _maxCheckBlockNum;
    }

    /// <summary>
    /// Collects parts named blockParts1 to blockPartsN, where N is the root's child count, in
    /// numeric order, so index i holds blockParts(i+1); names that are not found are skipped. Each
    /// part is painted white and its contact count is recorded.
    /// </summary>
    private void SetGOArrFunc() {
        _colorArr = _gamePuzzleColorList.GetColorArrFunc();

        int[] nArr = new int[0];
        _startTmie = System.DateTime.Now;

        _blockPartsGOArr = new GameObject[0];
        for (int i = _blockPartsRootGO.transform.childCount, j = 0; j < i; j++) {
            Transform partsT = _blockPartsRootGO.transform.Find("blockParts" + (j + 1));

            if (partsT) {
                System.Array.Resize(ref _blockPartsGOArr, _blockPartsGOArr.Length + 1);
                _blockPartsGOArr[_blockPartsGOArr.Length - 1] = partsT.gameObject;

                // sharedMaterial changes the material asset itself, so every renderer sharing that
                // material is recolored as well.
                partsT.GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", Color.white);
            
                System.Array.Resize(ref nArr, nArr.Length + 1);
                nArr[nArr.Length - 1] = partsT.GetComponent<GameBlockPartsInfo>().GetContactBlockPartsArrFunc().Length;
            }
        }

        // LINQ Max throws if no part was found.
        _checkCorrectBlockPartsIntsMaxLength = nArr.Max();
        Debug.Log("_checkCorrectBlockPartsIntsMaxLength : " + _checkCorrectBlockPartsIntsMaxLength);

        _checkCorrectCnt = new int[_blockPartsGOArr.Length];

        int len = _blockPartsGOArr.Length;
        _blockPartsCheckedColorBoolArr = new bool[len][];
        _blockPartsSetColorNumArr = new int[len];
        // Every part starts uncolored, with no colors tried.
        for (int i = 0; i < len; i++) {
            _blockPartsSetColorNumArr[i] = -1;
            _blockPartsCheckedColorBoolArr[i] = new bool[4];
            for (int j = 0; j < 4; j++) {
                _blockPartsCheckedColorBoolArr[i][j] = false;
            }
        }
        // The first part is seeded with index 0 already marked as tried. When the search reaches
        // it, it keeps the next untried free color instead, which is index 1 when no neighbor is
        // colored yet.
        _blockPartsSetColorNumArr[0] = 0;
        _blockPartsCheckedColorBoolArr[0][0] = true;


        _blockNum = 0;

        CheckCorrectFunc();
    }

    /// <summary>
    /// Runs one step of the search at _blockNum, then continues by calling itself, either directly
    /// or after a coroutine wait.
    /// </summary>
    private void CheckCorrectFunc() {
        if (_isComplete) {
            return;
        }

        _cntLoop++;

        // Shift the window left by one and append the current index; for example [.., 4, 5]
        // becomes [.., 5, 6] when _blockNum is 6.
        int[] tArr = new int[_blockNumArr.Length];
        System.Array.Copy(_blockNumArr, 1, tArr, 0, _blockNumArr.Length - 1);
        _blockNumArr = tArr;

        _blockNumArr[_blockNumArr.Length - 1] = _blockNum;

        // The search backtracked past the first part, so no coloring was found: paint the current
        // partial state and pause the editor.
        if (_blockNum < 0) {
            Debug.LogError("無限ループ 2");
            for (int i = 0; i < _blockPartsGOArr.Length; i++) {
                Debug.Log("_blockPartsSetColorNumArr[" + i + "] : " + _blockPartsSetColorNumArr[i]);

                Color color = _blockPartsSetColorNumArr[i] < 0 ? Color.white : _colorArr[_blockPartsSetColorNumArr[i]];
                _blockPartsGOArr[i].GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", color);
            }
            Debug.Break();
            return;
        }

        // Every part has a color: paint the solution, stop any pending delayed steps, mark
        // completion and log the elapsed time since the click.
        if (_blockNum >= _blockPartsGOArr.Length) {
            StopAllCoroutines();

            for (int i = 0; i < _blockPartsSetColorNumArr.Length; i++) {
                Color color = _colorArr[_blockPartsSetColorNumArr[i]];
                _blockPartsGOArr[i].GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", color);
            }

            _isComplete = true;

            Debug.Log("CheckCorrectFunc 完了");

            _endTmie = System.DateTime.Now;
            System.TimeSpan elapseTime = _endTmie - _startTmie;
            Debug.LogWarning("_startTmie : " + _startTmie);
            Debug.LogWarning("_endTmie : " + _endTmie);
            Debug.LogWarning("elapseTime : " + elapseTime);
            return;
        }

        // All four colors have already been tried here: clear this part and every part after it,
        // then step back so the previous part tries its next color.
        int cntAllChecked = 0;
        for (int i = 0; i < _blockPartsCheckedColorBoolArr[_blockNum].Length; i++) {
            if (_blockPartsCheckedColorBoolArr[_blockNum][i]) {
                cntAllChecked++;
            }
        }
        if (cntAllChecked == 4) {
            Debug.LogError("CheckCorrectFunc ------ " +
                "cntAllChecked Reset  _blockNum : " + _blockNum);

            ResetColorArrFunc(_blockNum);
            _blockNum--;
            CheckCorrectFunc();
            return;
        }

        // Track the extreme indices of the window for the stall check in Update; here the minimum
        // only ever rises.
        if (_maxCheckBlockNum < _blockNumArr.Max()) {
            _maxCheckBlockNum = _blockNumArr.Max();
        }
        if (_minCheckBlockNum < _blockNumArr.Min()) {
            _minCheckBlockNum = _blockNumArr.Min();
        }

        // Count how often the window's furthest index repeats; once that count exceeds the largest
        // contact count, the search is treated as circling.
        if (_blockNumArr.Max() < _checkCorrectCnt.Length) {
            _checkCorrectCnt[_blockNumArr.Max()] += 1;

            if (_checkCorrectCnt[_blockNumArr.Max()] > _checkCorrectBlockPartsIntsMaxLength) {
                _cntLoop = 0;

                int minBlockNum = _blockNumArr.Min();
                int maxBlockNum = _blockNumArr.Max();
                for (int i = 0; i < _checkCorrectCnt.Length; i++) {
                    _checkCorrectCnt[i] = 0;
                }

                // Collect contacts of the furthest part whose color matches the current part's
                // non-white color. Resume at the lowest-numbered match, which keeps its color, and
                // clear all parts after it. Contact n names blockParts n, which is index n-1.
                // Example: matches 12 and 9 set _blockNum to 8 and clear from 9 on.
                if (maxBlockNum - minBlockNum < _blockPartsGOArr.Length) {
                    int[] tIntArr = new int[0];

                    GameBlockPartsInfo maxGbpInfo = _blockPartsGOArr[maxBlockNum].GetComponent<GameBlockPartsInfo>();
                    foreach (int n in maxGbpInfo.GetContactBlockPartsArrFunc()) {
                        Color c = _blockPartsGOArr[_blockNum].GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor");
                        GameObject targetGO = _blockPartsRootGO.transform.Find("blockParts" + n).gameObject;

                        if (c != Color.white && (c == targetGO.GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor"))) {
                            System.Array.Resize(ref tIntArr, tIntArr.Length + 1);
                            tIntArr[tIntArr.Length - 1] = n;
                        }
                    }

                    if (tIntArr.Length != 0) {
                        _blockNum = tIntArr.Min() - 1;
                        ResetColorArrFunc(_blockNum + 1);
                        CheckCorrectFunc();
                        return;
                    }
                }
            }
        }

        // An uncolored part takes palette index 1 as its first candidate.
        if (_blockPartsSetColorNumArr[_blockNum] == -1) {
            _blockPartsSetColorNumArr[_blockNum] = 1;
        }

        GameBlockPartsInfo blockPartsInfo = _blockPartsGOArr[_blockNum].GetComponent<GameBlockPartsInfo>();
        int[] contactArr = blockPartsInfo.GetContactBlockPartsArrFunc();

        // Mark which palette indices the touching parts already use; contact n maps to index n-1,
        // and uncolored contacts are ignored.
        bool[] checkedContactArr = new bool[4];
        for (int i = 0; i < contactArr.Length; i++) {
            int c = contactArr[i] - 1;

            if (c < 0) {
                Debug.Log("CheckCorrectFunc contactArr[i] : " + contactArr[i]);
                Debug.Log("CheckCorrectFunc _blockNum : " + _blockNum + " ,i : " + i
                    + " ,targetNum : " + c);
            }
            else if (_blockPartsSetColorNumArr[c] != -1) {
                checkedContactArr[_blockPartsSetColorNumArr[c]] = true;
            }
        }

        // Keep the candidate if no neighbor uses it and it has not been tried here. Record and
        // paint it, advance, and clear everything from the new index on so later parts start
        // fresh, then continue synchronously.
        bool isCheckedContactColor = checkedContactArr[_blockPartsSetColorNumArr[_blockNum]];
        if (!isCheckedContactColor &&
                (_blockNum < _blockPartsGOArr.Length) &&
                !_blockPartsCheckedColorBoolArr[_blockNum][_blockPartsSetColorNumArr[_blockNum]]) {

            int j = _blockPartsSetColorNumArr[_blockNum];

            _blockPartsCheckedColorBoolArr[_blockNum][j] = true;

            _blockPartsGOArr[_blockNum].GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", _colorArr[j]);
            _blockNum += 1;
            ResetColorArrFunc(_blockNum);
            CheckCorrectFunc();
        } else {
            // Otherwise take the lowest palette index that is both free among the neighbors and
            // untried here.
            int selectColorNum = -1;
            for (int i = 0; i < checkedContactArr.Length; i++) {
                if (!checkedContactArr[i] && !_blockPartsCheckedColorBoolArr[_blockNum][i]) {
                    selectColorNum = i;
                    break;
                }
            }


            // No color fits: clear this part and the later ones, then backtrack one part.
            if (selectColorNum == -1) {
                ResetColorArrFunc(_blockNum);
                _blockNum -= 1;
                CheckCorrectFunc();
            } else {
                _blockPartsSetColorNumArr[_blockNum] = selectColorNum;
                _blockPartsCheckedColorBoolArr[_blockNum][selectColorNum] = true;

                _blockPartsGOArr[_blockNum].GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", _colorArr[selectColorNum]);
                _blockNum += 1;

                // Continue after a short coroutine wait, which resumes in a later frame. This ends
                // the current chain of direct recursive calls and lets Update run between steps.
                StartCoroutine(DelayMethod(0.00005f, () => {
                    CheckCorrectFunc();
                }));
            }
        }
    }

    /// <summary>
    /// Clears the chosen color, the paint and the tried flags for index arrNum and every index
    /// after it.
    /// </summary>
    private void ResetColorArrFunc(int arrNum) {
        for (int i = arrNum; i < _blockPartsCheckedColorBoolArr.Length; i++) {
            _blockPartsSetColorNumArr[i] = -1;
            _blockPartsGOArr[i].GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", Color.white);
            for (int j = 0; j < 4; j++) {
                _blockPartsCheckedColorBoolArr[i][j] = false;
            }
        }
    }

    /// <summary>
    /// Each click rebuilds all search state and starts a new search.
    /// </summary>
    public void OnClickFunc() {
        SetGOArrFunc();
    }

    /// <summary>
    /// Name-based search: looks up the part named blockParts plus blockNum and passes its contacts
    /// to SearchColorNumFunc, which calls back here for the next part.
    /// </summary>
    private void ClearFunc(int blockNum) {
        if (blockNum >= _blockPartsInfoArr.Length) {
            return;
        }

        Transform t = _blockPartsRootGO.transform.Find("blockParts" + blockNum);
        if (t == null) {
            return;
        }

        GameBlockPartsInfo gbpInfo = t.GetComponent<GameBlockPartsInfo>();
        int[] numArr = gbpInfo.GetContactBlockPartsArrFunc();
        SearchColorNumFunc(numArr, t.gameObject);
    }

    /// <summary>
    /// Cycles the part's color through the palette until it matches no contact's color, then moves
    /// on to the next part.
    /// </summary>
    private void SearchColorNumFunc(int[] numArr, GameObject go) {
        Debug.LogError("_blockNum : " + _blockNum);
        _debugNum += 1;

        // Pauses the editor after more than 100 calls in total.
        _debugNum2 += 1;
        if (_debugNum2 > 100) {
            Debug.LogError("無限ループ");
            Debug.Break();
            return;
        }

        // After more than four color changes on one part, paints it with the first palette color
        // and goes back two parts.
        if (_debugNum > 4) {
            _debugNum = 0;
            go.GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", _colorArr[0]);
            _blockNum -= 2;
            ClearFunc(_blockNum);
        }



        bool isCheckColor = false;

        Color cColor = go.GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor");
        for (int i = 0, j = numArr.Length; i < j; i++) {
            int num = numArr[i];
            Transform targetT = _blockPartsRootGO.transform.Find("blockParts" + num);
            Color targetColor = targetT.GetComponent<Renderer>().sharedMaterial.GetColor("_DecalColor");

            Debug.Log("SearchColorNumFunc go / targetGO : " + go.name + " / " + targetT.name);

            if (cColor == targetColor) {
                Debug.Log("SearchColorNumFunc color / NextColorFunc(color) : " + cColor + " / " + NextColorFunc(cColor));
                isCheckColor = true;
            }
        }

        // A clash moves to the next palette color and checks again; no clash resets the per-part
        // count and advances to the next part.
        if (isCheckColor) {
            go.GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", NextColorFunc(cColor));
            SearchColorNumFunc(numArr, go);
        } else {
            _debugNum = 0;
            _blockNum += 1;
            ClearFunc(_blockNum);
        }
    }

    /// <summary>
    /// Returns the first palette index equal to color, or -1 if there is none.
    /// </summary>
    private int GetColorNumFunc(Color color) {
        for (int i = 0; i < _colorArr.Length; i++) {
            if (_colorArr[i] == color) {
                return i;
            }
        }

        return -1;
    }
    private Color GetColorFunc(int colorNum) {
        return _colorArr[colorNum];
    }

    /// <summary>
    /// Returns the next palette index, wrapping after 3; for example, index 3 gives 0, and a color
    /// not in the palette (-1) also gives 0.
    /// </summary>
    private Color NextColorFunc(Color color) {
        int num = GetColorNumFunc(color);
        num += 1;
        if (num > 3) {
            num = 0;
        }
        return GetColorFunc(num);
    }

    /// <summary>
    /// Waits waitTime seconds inside a coroutine, then runs action.
    /// </summary>
    private IEnumerator DelayMethod(float waitTime, System.Action action) {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
