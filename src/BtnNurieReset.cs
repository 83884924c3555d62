/*
 * Stage reset button: a click sends a Google Analytics click event and a reset_game custom event
 * with the stage number and total ink. It then resets the stage data through NurieManager, hides
 * the parent object and plays the click sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnNurieReset : MonoBehaviour {
    [SerializeField] private NurieManager _nurieManager;

    private AllAnalyticsManager _allAnalyticsManager;
    private DataManager _dataManager;
    
    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(() => {
            Debug.Log("BtnNurieReset");

            SA.Analytics.Google.Manager.Client.SendEventHit ("btnClick",
                "stageReset",
                _nurieManager.NurieNum.ToString(),
                1,
                false);

            // The managers are looked up by object name on every click and stored in fields that
            // nothing else in this class reads.
            _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
            _allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();

            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("nurie_num", _nurieManager.NurieNum.ToString());
            param.Add("has_ink", _dataManager.GetTotalInkNumFunc().ToString());
            _allAnalyticsManager.CustomEventFunc("reset_game", param);

            // Stage data is reset first, then the parent object holding this button is hidden.
            _nurieManager.ResetStageDataFunc();
            transform.parent.gameObject.SetActive(false);

            // SoundManager
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
        });
    }
}
