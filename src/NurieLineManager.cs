/*
 * Collects the outline pieces under blockPartsWakuRoot, then shows the outlines matching a given
 * set of pieces, blinks them every half second and reports their count to NurieHintCntManager.
 * Init must run first, since it fills the outline array that the show and hide methods index;
 * HideLineWhiteBlockPartsWakuFunc clears the blink flag and turns every outline off.
 */
using UnityEngine;
using UnityEngine.UI;

public class NurieLineManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _blockPartsWakuRoot;
    [SerializeField]
    private GameObject[] _blockPartsWakuArr;

    private NurieHintCntManager _nurieHintCntManager;

    private GameObject[] _whiteAreaLineGOArr;

    private bool _isDspWhiteAreaLineGOArr;
    private float _waitDeltaTime;

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        _isDspWhiteAreaLineGOArr = false;

        _nurieHintCntManager = GetComponent<NurieHintCntManager>();

        _blockPartsWakuRoot = GameObject.Find("blockPartsWakuRoot");
        // If the root isn't in the scene, Init stops here and leaves the outline array as
        // serialized in the inspector.
        if (!_blockPartsWakuRoot)
        {
            return;
        }
        // Scenes whose name contains "Game" get the root shrunk to 0.0028 of unit scale; other
        // scenes keep their scale.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.IndexOf("Game") != -1)
        {
            var goTest = GameObject.Find("blockParts1");
            _blockPartsWakuRoot.transform.localScale = Vector3.one * 0.0028f;
        }
        _blockPartsWakuRoot.transform.localPosition = new Vector3(_blockPartsWakuRoot.transform.localPosition.x, _blockPartsWakuRoot.transform.localPosition.y, -200);
        int childCnt = _blockPartsWakuRoot.transform.childCount;
        _blockPartsWakuArr = new GameObject[childCnt];
        for (int i = 0; i < childCnt; i++)
        {
            // Index i holds lineblockParts(i+1), so the array follows the pieces' numbering; this
            // relies on children being named lineblockParts1 to N with no gaps.
            _blockPartsWakuArr[i] = _blockPartsWakuRoot.transform.Find("lineblockParts" + (i + 1)).gameObject;
        }
    }

    public void ShowWhiteBlockPartsWakuFunc(GameObject[] goArr)
    {
        SetDeActiveWakuGOFunc();
          
        _waitDeltaTime = 0;
        _isDspWhiteAreaLineGOArr = true;
        _whiteAreaLineGOArr = new GameObject[0];
        // Each non-null entry of goArr at index i turns on outline i, so goArr must use the same
        // order and be no longer than the outline array; e.g. only entries 0 and 3 set gives two
        // blinking outlines and a count of 2.
        for (int i = 0; i < goArr.Length; i++)
        {
            if (goArr[i])
            {
                _blockPartsWakuArr[i].SetActive(true);
                System.Array.Resize(ref _whiteAreaLineGOArr, _whiteAreaLineGOArr.Length + 1);
                _whiteAreaLineGOArr[_whiteAreaLineGOArr.Length - 1] = _blockPartsWakuArr[i];

            }
        }
        _nurieHintCntManager.ShowWhiteCheckFunc(_whiteAreaLineGOArr.Length);
    }

    private void SetDeActiveWakuGOFunc()
    {
        int cnt = _blockPartsWakuArr.Length;
        for (int i = 0; i < cnt; i++)
        {
            _blockPartsWakuArr[i].SetActive(false);
        }
    }

    public void HideLineWhiteBlockPartsWakuFunc()
    {
        Debug.Log("HideLineWhiteBlockPartsWakuFunc");
        _isDspWhiteAreaLineGOArr = false;
        SetDeActiveWakuGOFunc();
    }

    // Update is called once per frame
    void Update()
    {
        if (_isDspWhiteAreaLineGOArr)
        {
            _waitDeltaTime += Time.deltaTime;
            if (_waitDeltaTime > 0.5f)
            {
                _waitDeltaTime = 0;
                for (int i = 0; i < _whiteAreaLineGOArr.Length; i++)
                {
                    _whiteAreaLineGOArr[i].SetActive(!_whiteAreaLineGOArr[i].activeSelf);
                }

            }
        }
    }
}
