/*
 * Button that logs a Google Analytics click event and a custom event with the stage number and
 * total ink. It then resets the content's scale and position through NurieManager and plays the
 * click sound.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnResetScaleAndPos : MonoBehaviour {
    [SerializeField] private NurieManager _nurieManager;

    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(() => {
            SA.Analytics.Google.Manager.Client.SendEventHit ("btnClick",
                "btnCanvasScaleReset",
                _nurieManager.NurieNum.ToString(),
                1,
                false);

            DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
            AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();

            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("nurie_num", _nurieManager.NurieNum.ToString());
            param.Add("has_ink", dataManager.GetTotalInkNumFunc().ToString());
            // This sends the same reset_game event name as the stage reset button, so both kinds
            // of click land in that one event.
            allAnalyticsManager.CustomEventFunc("reset_game", param);


            _nurieManager.ResetContentScaleAndPosFunc();

            // SoundManager
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
        });
    }

    private void Update() {

    }
}
