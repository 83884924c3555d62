using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class AdMovieManager : MonoBehaviour
{

    public enum IsReadyAdMovieType
    {
        UnityAds,
        AdMob,
        NoReady
    }


    Text _debugText;

    string _serverTimeUrl;

    [SerializeField]
    int _canAdMovieCnt;
    private float _checkCanAdMovieIncrementWaitSecTime;
    private float _checkServerTimeOutSec;
    [SerializeField]
    private float _deltaUpdateBtnAdMovieTime;

    DateTime _serverAccessTime = DateTime.MinValue;
    DateTime _serverTime = DateTime.MinValue;

    private DataManager _dataManager;

    private GameObject _parent;

    public bool IsAdMovieInited = false;
    private bool _isInited;




    private float _checkUpdateSpanTime;


    private BtnAdMovieToPresent _btnAdMovie;
    private string _sceneName = "Title";

    private string _unityAdsID_Android = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    private string _unityAdsID_IOS = "YOUR_UNITY_ADS_IOS_GAME_ID";



    public IEnumerator AdMovieInitFunc()
    {
        Debug.Log("AdMovieInitFunc");

        if (IsAdMovieInited)
        {
            yield break;
        }

        IsAdMovieInited = false;
        Debug.Log("AdMovieInitFunc IsAdMovieInited : " + IsAdMovieInited);
        if (Advertisement.isSupported)
        {
#if UNITY_IOS
            Advertisement.Initialize(_unityAdsID_IOS, false);
#else
            Advertisement.Initialize(_unityAdsID_Android, false);
#endif
            while (!Advertisement.isInitialized)
            {
                yield return null;
            }
            IsAdMovieInited = Advertisement.isInitialized;
        }
        Debug.Log("AdMovieInitFunc IsAdMovieInited : " + IsAdMovieInited);


    }



    // Use this for initialization
    void Start()
    {
        if (StatusManager.IsDebugDsp || StatusManager.OldScene == null)
        {
            var debugCanvas = GameObject.Find("DebugCanvas");
            var textGO = new GameObject("DebugText");
            textGO.transform.SetParent(debugCanvas.transform);
            textGO.transform.localScale = Vector3.one;
            textGO.transform.localPosition = new Vector3(100, 0, 0);
            _debugText = textGO.AddComponent<Text>();
            _debugText.text = string.Empty;
            _debugText.rectTransform.sizeDelta = new Vector2(640, 640);
            _debugText.font = Font.CreateDynamicFontFromOSFont("tmp", 24);
            _debugText.raycastTarget = false;
        }

        _isInited = false;
        _sceneName = StatusManager.NowScene;

        _canAdMovieCnt = 0;
        _checkCanAdMovieIncrementWaitSecTime = 600.0f;
        _checkUpdateSpanTime = 5.0f;
        _checkServerTimeOutSec = 10.0f;
        _deltaUpdateBtnAdMovieTime = _checkUpdateSpanTime;

        _serverTimeUrl = "https://time-server.example/appli/api/release/time.php";
        if (StatusManager.IsDevServerTimeUrl)
        {
            _serverTimeUrl = "https://time-server.example/appli/api/dev/time.php";
        }

        Debug.LogWarning("AdMovieManager start");

        StopAllCoroutines();
        StartCoroutine(InitFunc());
    }

    IEnumerator InitFunc()
    {
        var dataManagerGO = GameObject.Find("DataManager");
        while (dataManagerGO == null)
        {
            yield return null;
            dataManagerGO = GameObject.Find("DataManager");
        }
        _dataManager = dataManagerGO.GetComponent<DataManager>();


        var adManagerGO = GameObject.Find("AdManager");
        while (adManagerGO == null)
        {
            yield return null;
            adManagerGO = GameObject.Find("AdManager");
        }
        var adManager = adManagerGO.GetComponent<AdManager>();

        while (!adManager.IsInited)
        {
            yield return null;
        }
        while (!UM_AdManager.IsInited)
        {
            yield return null;
        }

        yield return StartCoroutine(AdMovieInitFunc());

        InitAdMobRewardFunc();

        StartCoroutine(SetBtnAdMovieFunc());
    }





    IEnumerator SetBtnAdMovieFunc()
    {
        if (_btnAdMovie != null)
        {
            _btnAdMovie.SetBtnImageFunc(0);
        }
        if (!IsAdMovieInited)
        {
            yield return StartCoroutine(AdMovieInitFunc());
        }

        var btnAdMovieGo = GameObject.Find("btnAdMovie");
        while (btnAdMovieGo == null)
        {
            yield return null;
            btnAdMovieGo = GameObject.Find("btnAdMovie");
        }
        yield return null;
        _btnAdMovie = btnAdMovieGo.GetComponent<BtnAdMovieToPresent>();

        _canAdMovieCnt = _dataManager.GetCntNumFunc("CanAdMovieCnt");

        if (IsReadyRewardMovieFunc() == IsReadyAdMovieType.NoReady)
        {
            _canAdMovieCnt = 0;
            if (_btnAdMovie != null)
            {
                _btnAdMovie.SetBtnImageFunc(0);
            }
        }
        if (_btnAdMovie != null)
        {
            _btnAdMovie.SetBtnImageFunc(_canAdMovieCnt);
        }
        _isInited = true;
    }


    // Update is called once per frame
    void Update()
    {
        if (!_isInited)
        {
            return;

        }

        if (!IsAdMovieInited)
        {
            return;

        }


        if (StatusManager.NowScene != _sceneName)
        {
            _sceneName = StatusManager.NowScene;
            _btnAdMovie = null;
            var btnAdMovieGo = GameObject.Find("btnAdMovie");
            if (btnAdMovieGo != null)
            {
                _btnAdMovie = btnAdMovieGo.GetComponent<BtnAdMovieToPresent>();
            }

            StopAllCoroutines();
            StartCoroutine(CheckBtnAdMovieCoroutineFunc());
        }
        else
        {
            CheckBtnAdMovieFunc();
        }
    }

    private void CheckBtnAdMovieFunc()
    {
        _deltaUpdateBtnAdMovieTime += Time.deltaTime;
        if (_deltaUpdateBtnAdMovieTime > _checkUpdateSpanTime)
        {
            Debug.Log("CheckBtnAdMovieFunc");
            Debug.LogWarning("_btnAdMovie : " + _btnAdMovie);
            _deltaUpdateBtnAdMovieTime = 0.0f;
            if (StatusManager.NowScene != "Game" && StatusManager.NowScene != "SelectStage")
            {
                return;
            }
            if (_btnAdMovie == null)
            {
                var btnAdMovieGo = GameObject.Find("btnAdMovie");
                if (btnAdMovieGo != null)
                {
                    _btnAdMovie = btnAdMovieGo.GetComponent<BtnAdMovieToPresent>();
                }
            }
            StopAllCoroutines();
            StartCoroutine(CheckBtnAdMovieCoroutineFunc());
        }
    }
    IEnumerator CheckBtnAdMovieCoroutineFunc()
    {
        Debug.Log("CheckBtnAdMovieCoroutineFunc");

        if (IsReadyRewardMovieFunc() == IsReadyAdMovieType.NoReady)
        {
            if (_btnAdMovie != null)
            {
                _btnAdMovie.SetBtnImageFunc(0);
            }
            if (!IsAdMovieInited)
            {
                yield return StartCoroutine(AdMovieInitFunc());
            }
        }


        _canAdMovieCnt = _dataManager.GetCntNumFunc("CanAdMovieCnt");

        Debug.Log("CheckBtnAdMovieCoroutineFunc _canAdMovieCnt : " + _canAdMovieCnt);

        if (_canAdMovieCnt >= 2)
        {
            if (_btnAdMovie != null)
            {
                _btnAdMovie.SetBtnImageFunc(_canAdMovieCnt);
            }
            yield break;
        }

        if (_canAdMovieCnt > 0)
        {
            if (_btnAdMovie != null)
            {
                _btnAdMovie.SetBtnImageFunc(_canAdMovieCnt);
            }
        }


        _serverTimeUrl = "https://time-server.example/appli/api/release/time.php";
        if (StatusManager.IsDevServerTimeUrl)
        {
            _serverTimeUrl = "https://time-server.example/appli/api/dev/time.php";
            _checkCanAdMovieIncrementWaitSecTime = 20.0f;
            _checkUpdateSpanTime = 10.0f;
        }

        Debug.LogWarning("サーバーアクセス　時間取得");

        float deltaTime = 0.0f;

        var www = new WWW(_serverTimeUrl);

        while (!www.isDone)
        {
            deltaTime += Time.deltaTime;
            if (deltaTime > _checkServerTimeOutSec)
            {
                Debug.LogWarning("サーバーアクセス　タイムアウト");
                yield break;
            }
            yield return null;
        }

        if (www.error != null)
        {
            // 通信エラー
            yield break;
        }

        int hourNum = 9;

        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            hourNum = 0;
        }

        var serverTime = new DateTime(1970, 1, 1, hourNum, 0, 0, 0, DateTimeKind.Utc);
        serverTime = serverTime.AddSeconds(Convert.ToDouble(www.text));
        _serverTime = serverTime;
        _serverAccessTime = _serverTime;
        float elapseSecond = CanAdMovieElapseTimeFunc(_serverTime);

        if (elapseSecond >= _checkCanAdMovieIncrementWaitSecTime)
        {
            _dataManager.SetCheckDateTimeFunc("CanAdMovieCnt", _serverTime);
            int elapseAddInk = (int)(Mathf.Floor(elapseSecond / _checkCanAdMovieIncrementWaitSecTime));
            _canAdMovieCnt += elapseAddInk;

            Debug.LogWarning("経過時間計算　_canAdMovieCnt : " + _canAdMovieCnt);

            if (_canAdMovieCnt > 2)
            {
                _canAdMovieCnt = 2;
            }
            if (_canAdMovieCnt < 0)
            {
                _canAdMovieCnt = 0;
            }
            _dataManager.SetCntNumFunc("CanAdMovieCnt", _canAdMovieCnt);
        }
        if (_btnAdMovie != null)
        {
            _btnAdMovie.SetBtnImageFunc(_canAdMovieCnt);
        }
    }



    public IsReadyAdMovieType IsReadyRewardMovieFunc()
    {
        Debug.Log("IsReadyAdMovieType IsAdMovieInited : " + IsAdMovieInited);
        Debug.Log("IsReadyAdMovieType GoogleMobileAd.IsRewardedVideoReady : " + GoogleMobileAd.IsRewardedVideoReady);

        if (!IsAdMovieInited)
        {
            return IsReadyAdMovieType.NoReady;
        }
        if (Advertisement.IsReady())
        {
            return IsReadyAdMovieType.UnityAds;
        }
        if (GoogleMobileAd.IsRewardedVideoReady)
        {
            return IsReadyAdMovieType.AdMob;
        }
        return IsReadyAdMovieType.NoReady;
    }

    private float CanAdMovieElapseTimeFunc(DateTime nowTime)
    {
        DateTime lastSetCanAdMovieTime = _dataManager.GetCheckDateTimeFunc("CanAdMovieCnt");
        Debug.LogWarning("nowTime : " + nowTime + " lastSetCanAdMovieTime : " + lastSetCanAdMovieTime);
        if (lastSetCanAdMovieTime == DateTime.MinValue)
        {
            Debug.LogWarning("起動直後　保存データ無し（初回）はtrue");
            _dataManager.SetCheckDateTimeFunc("CanAdMovieCnt", DateTime.Now);

            return _checkCanAdMovieIncrementWaitSecTime * 2;
        }
        else
        {
            TimeSpan elapseTime = nowTime - lastSetCanAdMovieTime;
            Debug.LogWarning("2 CanAdMovieElapseTimeFunc elapseTime : " + elapseTime);
            return (float)elapseTime.TotalSeconds;
        }
    }


    public void ShowDialogFunc()
    {
        Debug.Log("ShowDialogFunc ");
        Debug.Log("GoogleMobileAd.IsRewardedVideoReady : " + GoogleMobileAd.IsRewardedVideoReady);

        var dialogGO = Instantiate(Resources.Load<GameObject>("Common/Dialog/DialogShowAdMovie"));
        dialogGO.name = "DialogShowAdMovie";

        if (StatusManager.NowScene == "Game")
        {
            _parent = GameObject.Find("ToolCanvas");
        }
        else
        {
            _parent = GameObject.Find("DialogRoot");
        }
        dialogGO.transform.SetParent(_parent.transform);
        dialogGO.transform.localPosition = Vector3.zero;
        dialogGO.transform.localScale = Vector3.one;


        var btnYes = dialogGO.transform.Find("btnYes").GetComponent<Button>();
        btnYes.onClick.AddListener(() =>
        {
            ShowAdMovieFunc();
            Destroy(dialogGO);
            dialogGO = null;
        });
        var btnNo = dialogGO.transform.Find("btnNo").GetComponent<Button>();
        btnNo.onClick.AddListener(() =>
        {
            Destroy(dialogGO);
            dialogGO = null;
        });
    }




    void ShowAdMovieFunc()
    {
        Debug.Log("ShowAdMovieFunc _canAdMovieCnt : " + _canAdMovieCnt);

        _showResultAction = null;

        if (_canAdMovieCnt <= 0)
        {
            return;
        }

        if (Advertisement.IsReady())
        {
            Debug.Log("Show UnityAds");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Debug.Log("GoogleMobileAd.IsRewardedVideoReady : " + GoogleMobileAd.IsRewardedVideoReady);
            if (GoogleMobileAd.IsRewardedVideoReady)
            {
                Debug.Log("Show AdMob Reward");
                GoogleMobileAd.ShowRewardedVideo();
            }
        }
    }

    Action _showResultAction;

    public void ShowAdMovieNurieFunc(Action action)
    {
        Debug.Log("ShowAdMovieNurieFunc");

        _showResultAction = null;

        if (Advertisement.IsReady())
        {
            Debug.Log("Show UnityAds");
            {
                var options = new ShowOptions { resultCallback = HandleShowResultUnlockNurieFunc };
                _showResultAction = action;
                Advertisement.Show("rewardedVideo", options);
            }
        }
        else
        {
            Debug.Log("GoogleMobileAd.IsRewardedVideoReady : " + GoogleMobileAd.IsRewardedVideoReady);
            if (GoogleMobileAd.IsRewardedVideoReady)
            {
                Debug.Log("Show AdMob Reward");
                _showResultAction = action;
                GoogleMobileAd.ShowRewardedVideo();
            }
        }
    }


    void HandleShowResultUnlockNurieFunc(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            if (_showResultAction != null)
            {
                _showResultAction();
            }
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            ResultAdMovieFunc();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
            ResultAdMovieFunc();
        }
    }

    void ResultAdMovieFunc()
    {
        Screen.orientation = ScreenOrientation.Portrait;

        _canAdMovieCnt--;
        if (_canAdMovieCnt < 0)
        {
            _canAdMovieCnt = 0;
        }
        _dataManager.SetCntNumFunc("CanAdMovieCnt", _canAdMovieCnt);

        _btnAdMovie.SetBtnImageFunc(_canAdMovieCnt);

        int totalInkNum = _dataManager.GetTotalInkNumFunc();
        GameObject dialogGetInkGO = null;
        int _adMovieAddInkNum = 1;
        if (_dataManager.GetIsPurchasedUnlockAdFunc())
        {
            totalInkNum += 3;
            _adMovieAddInkNum = 3;
            dialogGetInkGO = Instantiate(Resources.Load<GameObject>("dailyBonus/dialogGetInkFromAdMovieSp"));
        }
        else
        {
            totalInkNum++;
            dialogGetInkGO = Instantiate(Resources.Load<GameObject>("dailyBonus/dialogGetInkFromAdMovie"));
        }

        //インク取得
        _dataManager.SetTotalInkNumFunc(totalInkNum);

        DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
        var parameters = new Dictionary<string, string>();
        parameters.Add("reward_ink_num", _adMovieAddInkNum.ToString());
        parameters.Add("has_ink", dataManager.GetTotalInkNumFunc().ToString());
        allAnalyticsManager.CustomEventFunc("reward_ad_movie", parameters);


        dialogGetInkGO.transform.SetParent(_parent.transform);
        dialogGetInkGO.transform.localPosition = Vector3.zero;
        dialogGetInkGO.transform.localScale = Vector3.one;

        var btnClose = dialogGetInkGO.transform.Find("btnClose");

        //言語別対応
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            var inkImage = dialogGetInkGO.transform.Find("inkImage");
            if (inkImage != null)
            {
                inkImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/getInkFromAdMovie");
                inkImage.GetComponent<Image>().SetNativeSize();
            }
            else
            {
                var inkImage1 = dialogGetInkGO.transform.Find("inkImage1");
                var inkImage2 = dialogGetInkGO.transform.Find("inkImage2");
                var inkImage3 = dialogGetInkGO.transform.Find("inkImage3");
                if (inkImage1 != null)
                {
                    inkImage1.GetComponent<Image>().sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/getInkFromAdMovie");
                    inkImage1.GetComponent<Image>().SetNativeSize();
                }
                if (inkImage2 != null)
                {
                    inkImage2.GetComponent<Image>().sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/getInkFromAdMovie");
                    inkImage2.GetComponent<Image>().SetNativeSize();
                }
                if (inkImage3 != null)
                {
                    inkImage3.GetComponent<Image>().sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/getInkFromAdMovie");
                    inkImage3.GetComponent<Image>().SetNativeSize();
                }
            }
            btnClose.GetComponent<Image>().sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/btnClose");
            btnClose.GetComponent<Image>().SetNativeSize();
        }


        btnClose.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (StatusManager.NowScene == "SelectStage")
            {
                var particleGO = GameObject.Find("ParticleManager");
                var particleManager = particleGO.GetComponent<ParticleManager>();
                particleManager.ShowAdMovieEndFunc();

                GameObject.Find("inkManager").GetComponent<InkManager>().UpdateInkNumFunc();
            }

            if (!_dataManager.GetIsFirstDialogInkExplainFunc())
            {
                GameObject.Find("inkManager").GetComponent<BtnShowDialogInkExplain>().ShowDialogInkExplainFunc();
                _dataManager.SetIsFirstDialogInkExplainFunc(true);
            }


            Destroy(dialogGetInkGO);
        });

    }

    void InitAdMobRewardFunc()
    {
        GoogleMobileAd.OnRewarded += AdMobRewardedFunc;
        GoogleMobileAd.OnRewardedVideoAdClosed += AdMobRewardedCloseFunc;
        GoogleMobileAd.OnRewardedVideoAdFailedToLoad += AdMobRewardedVideoAdFailedToLoadFunc;
        GoogleMobileAd.OnRewardedVideoAdLeftApplication += AdMobRewardedCloseFunc;
        GoogleMobileAd.LoadRewardedVideo();
    }

    void AdMobRewardedFunc(string str, int num)
    {
        Debug.Log("AdMobRewardedFunc str : " + str);
        Debug.Log("AdMobRewardedFunc num : " + num);
        if (_showResultAction == null)
        {
            ResultAdMovieFunc();
        }
        else
        {
            _showResultAction();
        }
        GoogleMobileAd.LoadRewardedVideo();
    }

    void AdMobRewardedCloseFunc()
    {
        GoogleMobileAd.LoadRewardedVideo();
    }
    void AdMobRewardedVideoAdFailedToLoadFunc(int num)
    {
        GoogleMobileAd.LoadRewardedVideo();
    }


    void OnDisable()
    {
        StopAllCoroutines();
    }

}
