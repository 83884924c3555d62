/*
 * Toggles push notifications from a button and shows the stored setting in its sprite. Start finds
 * NiftyNCMBManager and DataManager by name and picks the sprite from DataManager.GetUsePushFunc. A
 * click asks NiftyNCMBManager to apply the opposite of the stored value and swaps the sprite. It
 * also sends a Google Analytics hit with the current scene and logs set_push_notification with the
 * new state and ink total through AllAnalyticsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnSetPushNotification : MonoBehaviour
{
    [SerializeField]
    private Sprite _btnOn;

    [SerializeField]
    private Sprite _btnOff;

    private DataManager _dataManager;

    private NiftyNCMBManager _niftyNCMBManager;

    private void Start()
    {
        GameObject niftyNCMBManagerGO = GameObject.Find("NiftyNCMBManager");

        if (niftyNCMBManagerGO)
        {
            _niftyNCMBManager = niftyNCMBManagerGO.GetComponent<NiftyNCMBManager>();
        }

        GameObject dataManager = GameObject.Find("DataManager");

        if (dataManager)
        {
            _dataManager = dataManager.GetComponent<DataManager>();
        }
 
        // _dataManager is used without a null check, so a missing DataManager object throws here.
        if (_dataManager.GetUsePushFunc())
        {
            GetComponent<Image>().sprite = _btnOn;
        }
        else
        {
            GetComponent<Image>().sprite = _btnOff;
        }

        Button btn = GetComponent<Button>();

        btn.onClick.AddListener(() =>
        {
            // The lookup is retried on click; if the manager is still missing, the
            // SetPushNotificationFunc call below throws.
            if (!_niftyNCMBManager)
            {
                niftyNCMBManagerGO = GameObject.Find("NiftyNCMBManager");

                if (niftyNCMBManagerGO)
                {
                    _niftyNCMBManager = niftyNCMBManagerGO.GetComponent<NiftyNCMBManager>();
                }
            }

            // The new value comes from the stored setting, while the sprite swap below follows the
            // shown sprite. The two agree only while nothing else changes the setting.
            bool usePush = !_dataManager.GetUsePushFunc();

            _niftyNCMBManager.SetPushNotificationFunc(usePush);

            string pushState;
            if (GetComponent<Image>().sprite == _btnOn)
            {
                
                // 送信したイベント区分をGoogleAnalyticsのコンソールで閲覧する際に、カテゴリ
                if (StatusManager.NowScene != null)
                {
                    SA.Analytics.Google.Manager.Client.SendEventHit("btnClick", "btnBgmOff", StatusManager.NowScene , 1, false);
                }

                GetComponent<Image>().sprite = _btnOff;
                // pushState is assigned on both branches, so it always has a value before it is
                // added to dic.
                pushState = "off";

            }
            else
            {

                if (StatusManager.NowScene != null)
                {
                    SA.Analytics.Google.Manager.Client.SendEventHit("btnClick", "btnBgmOn", StatusManager.NowScene , 1, false);
                }

                GetComponent<Image>().sprite = _btnOn;
                pushState = "on";
            }

            // 解析ログ送信
            AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();

            Dictionary<string , string> dic = new Dictionary<string , string>();

            dic.Add ("set_state" , pushState);
            dic.Add ("has_ink" , _dataManager.GetTotalInkNumFunc().ToString());     // 所持インク

            allAnalyticsManager.CustomEventFunc("set_push_notification" , dic);

        });
    }
}
