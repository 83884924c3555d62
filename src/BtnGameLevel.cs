/*
 * Turns this object into a level-selection button. Start adds a Button component at runtime and
 * wires one click handler. The handler slides the "selectWaku" object horizontally to this button,
 * tells the StageSelectManager which level was chosen, plays the click sound and sends a
 * "btn_gallery" analytics event with the level and the ink total. SetGameLevelFunc sets the level
 * that later clicks report, and SetWakuPosFunc snaps a given object to this button's x at once,
 * without tweening.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class BtnGameLevel : MonoBehaviour
{
    [SerializeField]
    int _gameLevel;
    [SerializeField]
    StageSelectManager _stageSelectManager;
    GameObject _selectWakuGO;

    void Start()
    {
        // Cached once here; the click handler looks it up by name again if this reference has
        // become null or destroyed.
        _selectWakuGO = GameObject.Find("selectWaku");

        //伸ばしていく時にやってしまいそうだからここでエンドにしておく。
        UnityEngine.UI.Button addBtn = gameObject.AddComponent<UnityEngine.UI.Button>();
        Camera bgCamera = GameObject.Find("bgCamera").GetComponent<Camera>();
        Canvas bgCanvas = GameObject.Find("bgCanvas").GetComponent<Canvas>();

        addBtn.onClick.AddListener(() =>
        {
            Vector2 retOut = Vector2.zero;

            RectTransformUtility.ScreenPointToLocalPointInRectangle(bgCanvas.GetComponent<RectTransform>(), RectTransformUtility.WorldToScreenPoint(bgCamera, transform.position), bgCamera, out retOut);

            if (!_selectWakuGO)
            {
                //getComponentが参照できない時がある。
                _selectWakuGO = GameObject.Find("selectWaku");
            }
            //move animatioin
            _selectWakuGO.transform.DOMoveX(transform.position.x, 0.55f).SetEase(Ease.OutCubic);

            //押したタグを参照するのではなく、既に上部側に保持しているね。
            //このスクリプトをexterで取っておくところがわり。
            _stageSelectManager.ChangeGameLevelFunc(_gameLevel);
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);

            // These managers are found by name on every click, so each one must exist in the scene
            // under that exact name when the button is pressed.
            var _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
            var _allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();

            Dictionary<string, string> parameterDict = new Dictionary<string, string>();
            parameterDict.Add("gallery_num", _gameLevel.ToString());
            parameterDict.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());
            _allAnalyticsManager.CustomEventFunc("btn_gallery", parameterDict);
        });
    }

    public void SetWakuPosFunc(GameObject wakuGO)
    {
        Debug.Log("SetWakuPosFunc transform.localPosition.x : " + transform.localPosition.x);
        wakuGO.transform.position = new Vector3(transform.position.x, wakuGO.transform.position.y, wakuGO.transform.position.z);
    }

    public void SetGameLevelFunc(int gameLevel)
    {
        _gameLevel = gameLevel;
    }
}
