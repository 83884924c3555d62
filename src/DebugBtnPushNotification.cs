/*
 * A debug toggle for push notifications. A coroutine waits for the scene's DataManager and then
 * writes the current setting into the label. Each click inverts the stored setting, passes the new
 * value to NiftyNCMBManager and updates the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DebugBtnPushNotification : MonoBehaviour
{
    [SerializeField] NiftyNCMBManager _niftyNcmbManager;
    [SerializeField] Text _text;

    DataManager _dataManager;

    void Start ()
    {
        StopAllCoroutines();
        StartCoroutine(Init());
        
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            // Repeats the lookup in case a click arrives before Init has found the DataManager.
            if (!_dataManager) {
                GameObject dataManagerGO = GameObject.Find("DataManager");
                if (dataManagerGO) {
                    _dataManager = dataManagerGO.GetComponent<DataManager>();
                }
            }

            // Inverts the stored flag: if it was true, false is sent and shown.
            bool usePush = !_dataManager.GetUsePushFunc();
            
            _niftyNcmbManager.SetPushNotificationFunc(usePush);

            _text.text = "DEBUG\npush notifi\n" + (usePush ? "true" : "false");
            
            Debug.Log("DebugBtnPushNotification usePush : " + usePush);
        });
    }

    IEnumerator Init() {
        // Checks once per frame until an object named DataManager exists, so the label is set only
        // after it is available.
        while (!_dataManager) {
            GameObject dataManagerGO = GameObject.Find("DataManager");
            if (dataManagerGO) {
                _dataManager = dataManagerGO.GetComponent<DataManager>();
            }

            yield return null;
        }

        bool usePush = _dataManager.GetUsePushFunc();
        _text.text = "DEBUG\npush notifi\n" + ((usePush) ? "true" : "false");
    }
}
