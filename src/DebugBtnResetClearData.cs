/*
 * A debug button that, when clicked, resets the clear flags, clear-effect flags, clear times, best
 * times and play times for stages 1 through 30 in the scene's DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// クリアデータをクリアするボタンを制御
/// </summary>
public class DebugBtnResetClearData : MonoBehaviour
{
    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

            // Stage numbers start at 1 here, so the loop covers stages 1 to 30 inclusive.
            for (int i = 1; i <= 30; ++i) {
                dataManager.SetIsStageClearFunc(i, 0);
                dataManager.SetIsPlayClearEffectFunc(i, 0);
                dataManager.SetStageClearTimeFunc(i, 0f);
                dataManager.SetStageClearBestTimeFunc(i, 0f);
                dataManager.SetStagePlayTimeFunc(i, 0f);
            }
        });
    }

    void Update()
    {

    }
}
