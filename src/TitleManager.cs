/*
 * Sets up the title scene. Awake makes sure an object named ManagerRootGO with a
 * DontDestroyManager exists and calls its GenDontDestroyFunc, so this has run before any Start in
 * the scene. Start then records Title in StatusManager, finds DataManager and SoundManager by
 * name, switches the BGM, and sends a Google Analytics screen hit plus a play_title custom event
 * carrying the player's total ink.
 */
using System.Collections.Generic;
using SA.Analytics.Google;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// タイトルを管理するクラス
/// 【一覧】
/// header
/// buttonDaily
/// buttonStart
/// buttonStart2
/// buttonTutorial
/// buttonRecommend
/// headerPromotion
/// buttonCacheClear
/// </summary>
public class TitleManager : MonoBehaviour
{
    [SerializeField]
    private StatusManager       _statusManager;
    // サウンドマネージャのスクリプト取得用
    [SerializeField]
    private SoundManager        _soundManager;
    // DataManagerのスクリプト取得用
    [SerializeField]
    private DataManager         _dataManager;

    //プレイリスト用
    [SerializeField]
    private GameObject _playlistController=null;

    private void Awake() {
        // アプリ同士の情報受け渡し用マネージャーを作成
        GameObject manangerRootGO=GameObject.Find("ManagerRootGO");
        // The root is created only when none is found, so a later Title load reuses the one found
        // by name instead of adding a second.
        if(!manangerRootGO)
        {
            manangerRootGO=new GameObject("ManagerRootGO");
            manangerRootGO.AddComponent<DontDestroyManager>();
        }
        manangerRootGO.GetComponent<DontDestroyManager>().GenDontDestroyFunc();
    }


    // Use this for initialization
    void Start ()
    {
        // シーンが切り替わった直後はnowSceneがnullなので判定する必要がない
        StatusManager.OldScene               = "Title";
        // Both old and new scene are set to Title; BtnDspDailyBonusSheet's resume handler, for
        // one, compares NowScene with "Title".
        StatusManager.NowScene               = "Title";
        StatusManager.IsSpecialGallery=false;
        // データマネージャーを参照できるようにする
        GameObject dataManagerObj = GameObject.Find ("DataManager");
        _dataManager = dataManagerObj.GetComponent<DataManager>();

        // サウンドマネージャーを参照できるようにする
        GameObject SoundManagerObj = GameObject.Find ("SoundManager");
        if(SoundManagerObj)
        {
            _soundManager = SoundManagerObj.GetComponent<SoundManager>();
        }
        // If no SoundManager object is found, the serialized _soundManager is used instead.
        _soundManager.ChangeBGMFunc();

        //GoogleAnalyticsに送信
        Manager.Client.SendScreenHit("Title");


        //allAnalytics用(独自アナリティクス
        DataManager dataManagerComp = GameObject.Find("DataManager").GetComponent<DataManager>();
        AllAnalyticsManager tmpAllAnalyticsManager=GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
        Dictionary<string, string> tmpDic= new Dictionary<string, string>();
        // The ink total is sent as a string under the key has_ink.
        tmpDic.Add("has_ink" , dataManagerComp.GetTotalInkNumFunc().ToString());
        tmpAllAnalyticsManager.CustomEventFunc("play_title", tmpDic );

    }
}
