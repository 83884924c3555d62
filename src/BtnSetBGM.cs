/*
 * Toggles background music from a button and keeps the button's sprite matched to the saved
 * setting. Start finds SoundManager and DataManager by name. It shows the on sprite when
 * DataManager's BGM flag is 1 and the off sprite for any other value. Each click asks SoundManager
 * to flip the flag and swaps the sprite. It also sends a Google Analytics hit tagged with the
 * current scene and reports the new state and the ink total through AllAnalyticsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnSetBGM : MonoBehaviour
{
    [SerializeField]
    private Sprite _btnOn;

    [SerializeField]
    private Sprite _btnOff;

    private SoundManager _soundManager;

    private DataManager _dataManager;

    private void Start()
    {
        GameObject soundManager = GameObject.Find("SoundManager");

        if (soundManager)
        {
            _soundManager = soundManager.GetComponent<SoundManager>();
        }

        GameObject dataManager = GameObject.Find("DataManager");

        if (dataManager)
        {
            _dataManager = dataManager.GetComponent<DataManager>();
        }

        // _dataManager is used here without a check, so a scene without a DataManager object
        // throws at this point.
        if (_dataManager.GetIsPlayBGMFunc() == 1)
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

            // SoundManager is looked up again on click in case it was missing when Start ran.
            if (!_soundManager)
            {
                soundManager = GameObject.Find("SoundManager");
                _soundManager = soundManager.GetComponent<SoundManager>();
            }
            
            _soundManager.SetIsBGMFunc();

            string bgmState = string.Empty;
            // The shown sprite, not the saved flag, decides the direction: the on sprite means
            // music was on and is now turned off.
            if (GetComponent<Image>().sprite == _btnOn)
            {
                
                // 送信したイベント区分をGoogleAnalyticsのコンソールで閲覧する際に、カテゴリ
                if (StatusManager.NowScene != null)
                {
                    // No Google Analytics hit is sent while NowScene is null.
                    SA.Analytics.Google.Manager.Client.SendEventHit("btnClick", "btnBgmOff", StatusManager.NowScene , 1, false);
                }

                GetComponent<Image>().sprite = _btnOff;
                bgmState = "off";

            }
            else
            {

                if (StatusManager.NowScene != null)
                {
                    SA.Analytics.Google.Manager.Client.SendEventHit("btnClick", "btnBgmOn", StatusManager.NowScene , 1, false);
                }

                GetComponent<Image>().sprite = _btnOn;
                bgmState = "on";
            }
            
            // 解析ログ送信
            AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();

            Dictionary<string , string> dic = new Dictionary<string , string>();

            // For example, turning music off sends set_bgm with set_state "off" and has_ink
            // holding the ink total as a decimal string.
            dic.Add ("set_state" , bgmState);
            dic.Add ("has_ink" , _dataManager.GetTotalInkNumFunc().ToString());     // 所持インク

            allAnalyticsManager.CustomEventFunc("set_bgm" , dic);

        });
    }
}
