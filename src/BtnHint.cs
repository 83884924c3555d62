/*
 * Hint button: each click sends a Google Analytics click event and a btn_hint custom event
 * carrying the stage number and total ink. It then toggles hint mode through the
 * NurieHintCntManager found on the NurieManager object and plays the click sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnHint : MonoBehaviour {
    /// <summary>
    /// Only assigned in Start; the click toggles the mode through NurieHintCntManager instead.
    /// </summary>
    private bool _isHintMode;
    
    private Button _button;
    private NurieHintCntManager _hintCntManager;

    [SerializeField] private NurieManager _nurieManager;

    private void Start() {
        _hintCntManager = GameObject.Find("NurieManager").GetComponent<NurieHintCntManager>();
        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnClickFunc);
        _isHintMode = false;
    }

    private void Update() {

    }

    private void OnClickFunc() {
        SA.Analytics.Google.Manager.Client.SendEventHit ("btnClick",
            "btnHint",
            _nurieManager.NurieNum.ToString(),
            1,
            false);


        DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
        // A fresh dictionary is built on every click, so the Add calls never meet duplicate keys.
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("nurie_num", _nurieManager.NurieNum.ToString());
        param.Add("has_ink", dataManager.GetTotalInkNumFunc().ToString());
        allAnalyticsManager.CustomEventFunc("btn_hint", param);




        _hintCntManager.ChangeHintModeFunc();

        // SoundManager
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
    }
}
