/*
 * Keeps one analytics object alive across scenes and sends each event to both AppsFlyer and Unity
 * Analytics. Start launches the InitFunc coroutine, which checks StatusManager.IsInited once per
 * frame. Once it is set, InitFunc starts Google Analytics tracking and then sets up AppsFlyer.
 * CustomEventFunc and PurchaseEventFunc both end in UnityAnalyticsFunc, which copies the string
 * parameters into the object-valued dictionary Unity Analytics takes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AllAnalyticsManager : MonoBehaviour
{


    private const string DevKey = "YOUR_APPSFLYER_DEV_KEY";
    private const string AppleAppID = "YOUR_APPLE_APP_ID"; 

    private const string AndroidBundleID = "YOUR_ANDROID_PACKAGE_NAME";//【设置】Android_PackageName

    // AllAnalyticsManagerスクリプトはゲーム中常駐して
    // 各種解析機能を使用できるように制御します。
    private void Awake()
    {
        // 自分がいない場合はシーンをまたいでも残します。
        if (FindObjectsOfType(typeof(AllAnalyticsManager)).Length > 1)
        {
            // A copy that wakes while another instance already exists removes its own GameObject,
            // so the earlier instance stays the persistent one.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        StartCoroutine (InitFunc());
    }

    private IEnumerator InitFunc()
    {
        // There is no timeout here, so tracking and AppsFlyer setup never start if IsInited never
        // becomes true.
        while (!StatusManager.IsInited)
        {
            yield return null;
        }

        SA.Analytics.Google.Manager.StartTracking();

        // AppsFlyer is set up only after the Google tracker has started.
        AppsFlyerInitFunc();

    }

    /// <summary>
    /// AppsFlyer初期化
    /// </summary>
    private void AppsFlyerInitFunc(){
        
        // ライブラリ初期化
        AppsFlyer.setAppsFlyerKey(DevKey);
        AppsFlyer.setAppID(AndroidBundleID);
        AppsFlyer.init(DevKey, "AppsFlyerTrackerCallbacks");

        AppsFlyer.loadConversionData("StartUp");

        // AppsFlyer debug output is switched on only when StatusManager flags the dev server URL.
        if (StatusManager.IsDevServerTimeUrl)
        {
            AppsFlyer.setIsDebug (true);
        }
    }

    /// <summary>
    /// カスタムイベント発行メソッド
    /// </summary>
    /// <param name="eventName">イベント名</param>
    /// <param name="dic">イベントパラメータ</param>
    public void CustomEventFunc(string eventName , Dictionary<string,string> dic)
    {   
        // カスタムイベント実行
        AppsFlyer.trackRichEvent(eventName ,dic);

        // The same name and parameters are sent to AppsFlyer and Unity Analytics.
        UnityAnalyticsFunc(eventName , dic);
    }
    /// <summary>
    /// 支払い完了イベント発行メソッド
    /// </summary>
    /// <param name="contentID">コンテンツID</param>
    /// <param name="contentType">コンテンツ種別</param>
    /// <param name="revenu">金額</param>
    /// <param name="currency">通貨</param>
    public void PurchaseEventFunc(string contentID , string contentType , string revenu , string currency)
    {   

        Dictionary<string ,string> dic = new Dictionary<string , string>();
        // Dictionary.Add throws on a duplicate key; the four keys here are distinct. Amount and
        // currency pass through as the caller's strings.
        dic.Add("af_content_id" , contentID);
        dic.Add("af_content_type" , contentType);
        dic.Add("af_revenue" , revenu);
        dic.Add("af_currency" , currency);

        string eventName = "af_level_achieved";

        // カスタムイベント実行
        AppsFlyer.trackRichEvent(eventName ,dic);

        UnityAnalyticsFunc(eventName , dic);
    }

    /// <summary>
    /// For example, {"os":"iOS"} becomes the same key with the string held as an object, and the
    /// whole set is sent as one Unity Analytics custom event named eventName.
    /// </summary>
    private void UnityAnalyticsFunc(string eventName , Dictionary<string,string> dic)
    {   
        
        // string to object 
        Dictionary<string,object> objectDic = new Dictionary<string,object>();
        foreach (KeyValuePair<string, string> item in dic)
        {
            objectDic.Add(item.Key , item.Value);
        }

        // カスタムイベント実行
        UnityEngine.Analytics.Analytics.CustomEvent(eventName ,objectDic);
    }

}
