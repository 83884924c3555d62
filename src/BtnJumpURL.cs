using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnJumpURL : MonoBehaviour
{

    [SerializeField]
    private string _urlAndroid;

    [SerializeField]
    private string _urlIOS;


    private void Start()
    {
        Button btn = GetComponent<Button>();

        btn.onClick.AddListener(() =>
        {

            string os = string.Empty;
            string url = string.Empty;

            // URLに飛ぶ
#if UNITY_IOS
            Application.OpenURL(_urlIOS);
            SA.Analytics.Google.Manager.Client.SendEventHit("btnClick", "btnRecomend", "iOS", 1, false);

            os = "iOS";
            url = _urlIOS;
#else
            Application.OpenURL(_urlAndroid);
            SA.Analytics.Google.Manager.Client.SendEventHit("btnClick", "btnRecomend", "Android", 1, false);

            os = "Android";
            url = _urlAndroid;
#endif

            // 解析ログ送信
            AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
            DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>(); 

            Dictionary<string , string> dic = new Dictionary<string , string>();

            string[] arURL = url.Split('/');
            string fileName = arURL[arURL.Length - 1];

            dic.Add ("os" , os);             // os
            dic.Add ("url" , fileName);      // url
            dic.Add ("has_ink" , dataManager.GetTotalInkNumFunc().ToString());     // 所持インク

            allAnalyticsManager.CustomEventFunc("btn_jump_url" , dic);

        });
    }
}
