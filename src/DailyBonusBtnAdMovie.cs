/*
 * Shows a rewarded-video button on the daily bonus panel only when server time, a daily view count
 * and ad readiness allow it, then plays the ad and pays out ink. Start wires the button and
 * launches SetAdMovieBtnFunc, which keeps the button hidden until the server time fetch, the
 * elapsed-day check, the view-count check and ad readiness all pass. A tap runs ShowRewardedAd,
 * and HandleShowResult routes the outcome to ResultAdMovieFunc. ResultAdMovieFunc updates
 * DataManager, opens a reward dialog and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Networking;
using System;
using UnityEngine.EventSystems;

public class DailyBonusBtnAdMovie : MonoBehaviour
{
    /// <summary>
    /// Panel that is destroyed after a reward; its parent receives the black background, the reward
    /// dialog and a copy of the panel's stampParticle child.
    /// </summary>
    [SerializeField] private GameObject _dailyBonusGO = null; //def  buttonPanel

    /// <summary>
    /// Dim background created when the ad starts; every result path destroys it.
    /// </summary>
    private GameObject _blackBGGO = null;

    private Image _image = null;
    private Button _btnAdMovie = null;

    private GameObject _btnCloseGO = null;
    /// <summary>
    /// Close button's original x, restored once the ad button becomes visible; until then Start
    /// keeps the close button at x = 0.
    /// </summary>
    private float _defBtnClosePosX = 0f;

    /// <summary>
    /// Frame-time accumulator shared by the server-time and ad-readiness timeouts; it is reset
    /// before each wait.
    /// </summary>
    private float _deltaTime = 0f;

    private string _serverTimeUrl;

    /// <summary>
    /// Holds the device clock at first and is replaced by server time once that is fetched;
    /// ResultAdMovieFunc saves it as the last-view date after the third reward.
    /// </summary>
    DateTime _nowTime;

    private DataManager _dataManager;
    private AdMovieManager _adMovieManager;

    Text _debugText = null;

    // ※全てのシーンで機能テスト用のこのスクリプト（ゲーム初期化タイミング）からurl指定する !!!
    void Start()
    {
        //　テスト用
        if (StatusManager.IsDebugDsp)
        {
            // Debug-only overlay; every later write checks it, since it stays null outside debug
            // mode.
            GameObject go = new GameObject("DebugText");
            go.transform.SetParent(transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(100, 0);
            _debugText = go.AddComponent<Text>();
            _debugText.text = string.Empty;
            _debugText.rectTransform.sizeDelta = new Vector2(640, 640);
            _debugText.font = Font.CreateDynamicFontFromOSFont("tmp", 24);
            _debugText.raycastTarget = false;
        }

        _btnCloseGO = transform.parent.Find("btnClose").gameObject;
        _btnAdMovie = GetComponent<Button>();
        _btnAdMovie.onClick.AddListener(() => ShowRewardedAd());
        _image = GetComponent<Image>();

        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            _image.sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/btnAdMovie");
            _image.SetNativeSize();
        }

        _defBtnClosePosX = _btnCloseGO.transform.localPosition.x;
        _btnCloseGO.transform.localPosition = new Vector3(0f, _btnCloseGO.transform.localPosition.y);

        _deltaTime = 0f;

        //　リリース時はこっち
        _serverTimeUrl = "https://api.puzzleapp.example/appli/api/release/time.php";

        //　テスト用
        if (StatusManager.IsDebugDsp)
        {
            _serverTimeUrl = "https://api.puzzleapp.example/appli/api/dev/time.php";
        }

        // Clears any earlier run so that only one check coroutine is active.
        StopAllCoroutines();
        StartCoroutine(SetAdMovieBtnFunc());
    }

    // ユニティに時間に依存しない。実際のサーバの時間を取りに行く
    // ユーザーが意図的に本体の時間を変更してチートして再生回数増やさないように
    // ローカルには保存されたが絶対時間が1日経過していない場合再び処理しない
    // ローカルには保存された絶対時間が1日以上経過している
    // 　→　abTestを回避するために、海外向けの経過時間チェック
    bool CanAdMovieElapseTimeFunc(DateTime nowTime)
    {
        DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        var lastInkDateTime = dataManager.GetLastInkShowAdMovieDateFunc();
        // Truncates the stored date to midnight, so the wait ends at the next calendar day rather
        // than a full 24 hours later: a last view at 23:30 becomes 00:00, and a now time of 00:10
        // the next day gives 24h10m, so Days = 1 and the method returns true.
        lastInkDateTime -= new TimeSpan(lastInkDateTime.Hour, lastInkDateTime.Minute, lastInkDateTime.Second);
        var deltaTime = nowTime - lastInkDateTime;
        if (deltaTime.Days < 1)
        {
            return false;
        }

        return true;
    }

    IEnumerator SetAdMovieBtnFunc()
    {
        // The button stays hidden and inert unless every check below passes; each yield break
        // leaves it that way.
        _image.enabled = false;
        _btnAdMovie.enabled = false;

        _deltaTime = 0;
        _nowTime = DateTime.Now;

        if (_debugText)
        {
            _debugText.text += "\nservertime check Start";
        }
        // Polls the request once per frame; after about 5 seconds of frame time it gives up
        // without showing the button.
        WWW www = new WWW(_serverTimeUrl);
        while (!www.isDone)
        {
            _deltaTime += Time.deltaTime;
            if (_deltaTime > 5f)
            {
                if (_debugText)
                {
                    _debugText.text += "\nservertime check progress";
                }
                yield break;
            }
            yield return null;
        }

        if (www.error != null)
        {
            // 通信エラー
            yield break;

        }

        if (_debugText)
        {
            _debugText.text += "\nservertime check end";
        }

        Debug.Log("www.text : " + www.text);

        // The response text is read as seconds since 1970, and the base hour shifts the result:
        // for a response of 3600, Japanese gets 10:00 and other languages 01:00 on that first day.
        var hourNum = 9;
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            hourNum = 0;
        }

        DateTime baseTime = new DateTime(1970, 1, 1, hourNum, 0, 0, 0, DateTimeKind.Utc);
        _nowTime = baseTime.AddSeconds(Convert.ToDouble(www.text));
        Debug.Log("_nowTime : " + _nowTime);

        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        // ユニティに時間に依存しない。実際のサーバの時間を取りに行く
        // ユーザーが意図的に本体の時間を変更してチートして再生回数増やさないように
        // ローカルには保存されたが絶対時間が1日経過していない場合再び処理しない
        // ローカルには保存された絶対時間が1日以上経過している
        // 　→　abTestを回避するために、海外向けの経過時間チェック
        if (!CanAdMovieElapseTimeFunc(_nowTime))
        {
            if (_debugText)
            {
                _debugText.text += "\n1日　再生回数3回以上のため処理終了";
            }

            // While the last-view date is less than a day old, the button stays hidden and the
            // stored view count is set to 0.
            _dataManager.SetCntViewDayAdMovieFunc(0);
            yield break;
        }

        _deltaTime = 0;

        var viewAdMovieCnt = _dataManager.GetCntViewDayAdMovieFunc();
        Debug.Log("viewAdMovieCnt : " + viewAdMovieCnt);
        // Counts 0, 1 and 2 allow another view; at 3 or more the button stays hidden.
        if (viewAdMovieCnt > 2)
        {
            if (_debugText)
            {
                _debugText.text += "\nB 再生回数3回以上のため処理終了";
            }

            yield break;
        }

        if (_debugText)
        {
            _debugText.text += "\nアドフリ君　GO　存在チェック";
        }

        // unityAdsの映像のロード
        _deltaTime = 0;
        //	広告マネージャのゲームオブジェクトを参照先にとっておく
        if (!_adMovieManager)
        {
            var goadMovieManager = GameObject.Find("AdMovieManager");
            if (goadMovieManager)
            {
                _adMovieManager = goadMovieManager.GetComponent<AdMovieManager>();
            }
        }

        // Initialises ads through AdMovieManager only when that object exists and is not yet
        // initialised; this step waits until that coroutine ends.
        if (_adMovieManager && !_adMovieManager.IsAdMovieInited)
        {
            yield return _adMovieManager.StartCoroutine(_adMovieManager.AdMovieInitFunc());
        }

        // Waits up to 50 seconds of frame time for a rewardedVideo to be ready.
        while (!Advertisement.IsReady("rewardedVideo"))
        {
            _deltaTime += Time.deltaTime;
            if (_deltaTime > 50)
            {
                if (_debugText)
                {
                    _debugText.text += "\nunityAds　映像在庫チェック　タイムアウト";
                }
                yield break;
            }

            yield return null;
        }

        if (_debugText)
        {
            _debugText.text += "\n映像ボタン表示";
        }

        _image.enabled = true;
        _btnAdMovie.enabled = true;
        // Moves the close button back beside the now visible ad button.
        _btnCloseGO.transform.localPosition = new Vector3(_defBtnClosePosX, _btnCloseGO.transform.localPosition.y);

    }


    public void ShowRewardedAd()
    {
        Debug.Log("ShowRewardedAd : " + Advertisement.IsReady());
        Debug.Log("ShowRewardedAd : " + Advertisement.IsReady("rewardedVideo"));

        // A tap does nothing if no rewardedVideo is ready at that moment.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // 映像再生背景
            var dailyBonusBlackBGPref = Resources.Load<GameObject>("dailyBonus/blackBG");
            _blackBGGO = Instantiate(dailyBonusBlackBGPref);
            _blackBGGO.transform.SetParent(_dailyBonusGO.transform.parent);
            _blackBGGO.transform.localPosition = Vector3.zero;
            _blackBGGO.transform.localScale = Vector3.one;

            //　動画再生
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Finished and Failed both grant the reward; Skipped only removes the background.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                ResultAdMovieFunc();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                // 映像再生背景削除
                Destroy(_blackBGGO);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                ResultAdMovieFunc();
                break;
        }
    }

    void ResultAdMovieFunc()
    {
        // 映像再生背景削除
        Destroy(_blackBGGO);

        //　縦向きに変更
        Screen.orientation = ScreenOrientation.Portrait;

        var dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        GameObject dialogGetInkGO = null;

        var totalInkNum = dataManager.GetTotalInkNumFunc();

        // Players who bought ad removal get 3 ink per view, others get 1.
        if (dataManager.GetIsPurchasedUnlockAdFunc())
        {
            //　広告無効ボーナス
            totalInkNum += 3;
            dialogGetInkGO = Instantiate(Resources.Load<GameObject>("dailyBonus/dialogGetInkFromAdMovieSp"));
        }
        else
        {
            totalInkNum++;
            dialogGetInkGO = Instantiate(Resources.Load<GameObject>("dailyBonus/dialogGetInkFromAdMovie"));
        }
        dataManager.SetTotalInkNumFunc(totalInkNum);


        // 24時間に３回以上アドムービーインク視聴したら時間を更新
        var cntViewDayAdMovie = dataManager.GetCntViewDayAdMovieFunc();
        cntViewDayAdMovie++;
        // Counts run 0→1, 1→2, then 2→3 on the third reward. That third reward saves the server
        // time as the last-view date and resets the count to 0, which keeps the button hidden
        // until the next calendar day.
        if (cntViewDayAdMovie > 2)
        {
            Debug.Log("adMovie 3 itmes --------------");

            dataManager.SetLastInkShowAdMovieDateFunc(_nowTime);

            cntViewDayAdMovie = 0;
        }

        dataManager.SetCntViewDayAdMovieFunc(cntViewDayAdMovie);

        dialogGetInkGO.transform.SetParent(_dailyBonusGO.transform.parent);
        dialogGetInkGO.transform.localPosition = Vector3.zero;
        dialogGetInkGO.transform.localScale = Vector3.one;

        // The particle copy is made now and kept inactive because the panel is destroyed at the
        // end of this method, while the close listener still uses the copy.
        Transform particle = Instantiate(_dailyBonusGO.transform.Find("stampParticle"));
        particle.SetParent(_dailyBonusGO.transform.parent);
        particle.gameObject.SetActive(false);


        DailyBonusManager dailyBonusManager = GameObject.Find("DailyBonusManager").GetComponent<DailyBonusManager>();


        var btnClose = dialogGetInkGO.transform.Find("btnClose");

        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            var inkImage = dialogGetInkGO.transform.Find("inkImage");
            inkImage.GetComponent<Image>().sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/getInkFromAdMovie");
            inkImage.GetComponent<Image>().SetNativeSize();

            btnClose.GetComponent<Image>().sprite = Resources.Load<Sprite>("english/dailyBonus/sprite/btnClose");
            btnClose.GetComponent<Image>().SetNativeSize();
        }

        //　曰替え確認パネルの閉じる処理
        btnClose.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Particle effects and the ink display refresh run only in the Title scene; the dialog
            // is destroyed in every scene.
            if (StatusManager.NowScene == "Title")
            {
                particle.gameObject.SetActive(true);
                Transform particle2 = Instantiate(particle);    // 新しく生成しないと消失する
                particle2.SetParent(particle.transform.parent);
                particle2.gameObject.SetActive(true);

                // The original particle moves to btnStart2 only when the special gallery flag is
                // set; the clone always moves to inkManager, and both start after a 0.5 s delay.
                if (dailyBonusManager.IsTitleBtnSpecialGalleryOnParticle)
                {
                    var main = particle.GetComponent<ParticleSystem>().main;
                    main.startDelay = 0.5f;
                    particle.transform.position = GameObject.Find("btnStart2").transform.position;
                }

                var main2 = particle2.GetComponent<ParticleSystem>().main;
                main2.startDelay = 0.5f;
                particle2.transform.position = GameObject.Find("inkManager").transform.position;

                //　インク数表示更新
                GameObject.Find("inkManager").GetComponent<InkManager>().UpdateInkNumFunc();
            }

            Destroy(dialogGetInkGO);
        });

        //　パネルのクマの歩行を止める
        GameObject.Find("DailyBonusManager").GetComponent<DailyBonusManager>().StopKumaStampCoroutinFunc();

        //　削除！
        Destroy(_dailyBonusGO);
    }

    /// <summary>
    /// Stops the check coroutine if the object is disabled mid-check, leaving the button hidden.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
}
