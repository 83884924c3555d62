/*
 * Undo button: BtnUndoFunc, wired to the click and also public, sends a Google Analytics click
 * event and a btn_undo custom event with the stage number and total ink. It then calls UndoFunc on
 * NuriePutColorManager and plays the click sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnUndo : MonoBehaviour {
    [SerializeField] private NuriePutColorManager _nuriePutColorManager;
    [SerializeField] private NurieManager _nurieManager;

    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(BtnUndoFunc);
    }
    
    public void BtnUndoFunc() {
        SA.Analytics.Google.Manager.Client.SendEventHit ("btnClick",
            "btnUndo",
            _nurieManager.NurieNum.ToString(),
            1,
            false);


        DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add("nurie_num", _nurieManager.NurieNum.ToString());
        param.Add("has_ink", dataManager.GetTotalInkNumFunc().ToString());
        allAnalyticsManager.CustomEventFunc("btn_undo", param);


        // The undo runs only after both analytics events have been sent.
        _nuriePutColorManager.UndoFunc();

        // SoundManager
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
    }

}
