/*
 * A debug button that asks NiftyNCMBManager to restore data from the server when it is clicked.
 */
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
        // Looks the manager up by name on every click and replaces the serialized reference when
        // it is found. If no such object exists, nothing is started.
        GameObject niftyNcmbManagerGO = GameObject.Find("NiftyNCMBManager");
        if (niftyNcmbManagerGO) {
            _niftyNcmbManager = niftyNcmbManagerGO.GetComponent<NiftyNCMBManager>();
        }

        if (niftyNcmbManagerGO) {
            // Runs the coroutine on the manager itself, with null as its argument, so the
            // coroutine belongs to the manager rather than to this button.
            _niftyNcmbManager.StartCoroutine(_niftyNcmbManager.RecoveryDataFromServerFunc(null));
        }
    }
}
