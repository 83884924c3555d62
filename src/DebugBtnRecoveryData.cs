using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// サーバー上からデータを復元させるボタンを制御
/// </summary>
public class DebugBtnRecoveryData : MonoBehaviour
{
    [SerializeField] NiftyNCMBManager _niftyNcmbManager;

    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            RecoveryDataForServer();
        });
    }

    /// <summary>
    /// サーバー上からデータを復元
    /// </summary>
    void RecoveryDataForServer()
    {
        GameObject dataManagerGO = GameObject.Find("NiftyNCMBManager");
        if (dataManagerGO) {
            _niftyNcmbManager = dataManagerGO.GetComponent<NiftyNCMBManager>();
        }

        if (dataManagerGO) {
            _niftyNcmbManager.StartCoroutine(_niftyNcmbManager.RecoveryDataFromServerFunc(null));
        }
    }
}
