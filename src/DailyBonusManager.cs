// デイリーボーナス（ログインボーナス）のスタンプシート。StatusManager が GameObject "DailyBonusManager" に付ける。
// その日はじめてタイトルを開いたとき、シートにスタンプを１つ押してご褒美を渡す。
// ご褒美は DailyBonusSheetDataClass のシート（１シート７個）で "inkN" はインクN個、"illust_100xx" はスペシャルギャラリーのぬりえ解放。
// シートは Resources の "dailyBonus/dailyBonusSheet" をタイトルの titleCanvas に出す。
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One check runs on start, on resume and on each return to Title. A check that finds a new day
/// stamps the sheet and shows it with the kuma walk, while the Title button shows the sheet with no
/// new stamp.
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    /// <summary>
    /// シートの枚数
    /// </summary>
    public int MaxSheetNum { get; private set; }

    /// <summary>
    /// １シートのスタンプの数
    /// </summary>
    public int MaxStampNum { get; private set; }

    /// <summary>
    /// 今日のご褒美でスペシャルギャラリーのぬりえが増えた（タイトルのスペシャルギャラリーボタンにパーティクルを飛ばす）
    /// </summary>
    public bool IsTitleBtnSpecialGalleryOnParticle { get; private set; }

    /// <summary>
    /// This component is added in Awake. GetSheetDataFunc returns null until its data is ready, and
    /// CheckDailyBonusFunc waits that out.
    /// </summary>
    private DailyBonusSheetDataClass _dailyBonusSheetData;
    private DataManager _dataManager;

    /// <summary>
    /// Holds the sheet on screen, so showing it again destroys the old one first.
    /// </summary>
    private GameObject _dailyBonusSheetGO;

    //クマがスタンプまで歩く時間
    private const float KUMA_WALK_TIME = 1.0f;

    void Awake()
    {
        //シーンをまたいでも残す（タイトルに戻ったときにもチェックする）
        DontDestroyOnLoad(gameObject);

        //DailyBonusSheetDataClass と同じ数。データが読めたら置き換える
        MaxSheetNum = 65;
        // These defaults hold until CheckDailyBonusFunc reads the loaded sheet data and replaces
        // both.
        MaxStampNum = 7;

        _dailyBonusSheetData = gameObject.AddComponent<DailyBonusSheetDataClass>();

        // The handler is removed in OnDestroy, so the static event does not call a destroyed
        // manager.
        SceneManager.activeSceneChanged += OnActiveSceneChangedFunc;
    }

    void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnActiveSceneChangedFunc;
    }

    void Start()
    {
        StartCoroutine(CheckDailyBonusFunc());
    }

    void OnApplicationPause(bool pauseStatus)
    {
        //復帰時に日付が変わっていたら
        if (!pauseStatus)
        {
            // Stopping first keeps only one check running; it also stops any kuma walk already
            // under way.
            StopAllCoroutines();
            StartCoroutine(CheckDailyBonusFunc());
        }
    }

    void OnActiveSceneChangedFunc(Scene oldScene, Scene newScene)
    {
        if (newScene.name == "Title")
        {
            StopAllCoroutines();
            StartCoroutine(CheckDailyBonusFunc());
        }
    }

    //------------------------------------------------------------------------
    //	シートを表示（タイトルのボタンから）：今の状態を見せるだけ
    //------------------------------------------------------------------------
    public void DspDailuyBonusSheetFunc()
    {
        GetDataManagerCompFunc();
        // Without a DataManager or loaded sheet data, nothing is shown.
        if (!_dataManager || _dailyBonusSheetData.GetSheetDataFunc() == null)
        {
            return;
        }
        IsTitleBtnSpecialGalleryOnParticle = false;
        // With false, oldStampNum equals the stamp count, so every stamp is shown as pressed and
        // no walk starts.
        ShowDailyBonusSheetFunc(false);
    }

    //------------------------------------------------------------------------
    //	パネルのクマの歩行を止める（シートを消すとき）
    //------------------------------------------------------------------------
    public void StopKumaStampCoroutinFunc()
    {
        StopAllCoroutines();
    }

    //------------------------------------------------------------------------
    //	その日はじめてならスタンプを押してシートを出す
    //------------------------------------------------------------------------
    IEnumerator CheckDailyBonusFunc()
    {
        yield return null;

        //シートのデータを待つ
        while (_dailyBonusSheetData.GetSheetDataFunc() == null)
        {
            yield return null;
        }
        string[][] sheetDataArr = _dailyBonusSheetData.GetSheetDataFunc();
        MaxSheetNum = sheetDataArr.Length;
        // The stamp count comes from sheet 0, so every sheet is read with that many entries.
        MaxStampNum = sheetDataArr[0].Length;

        //タイトルでだけ
        if (SceneManager.GetActiveScene().name != "Title")
        {
            yield break;
        }

        GetDataManagerCompFunc();
        while (!_dataManager)
        {
            yield return null;
            GetDataManagerCompFunc();
        }

        // IsNewDayFunc also records today, so a second check on the same day ends here.
        if (!IsNewDayFunc())
        {
            yield break;
        }

        // False means every sheet is finished. The day was still recorded above, so no sheet is
        // shown.
        if (!GetDailyBonusFunc(sheetDataArr))
        {
            yield break;
        }

        // The static flag is set only when a stamp was pressed.
        StatusManager.IsDailyBonus = true;
        ShowDailyBonusSheetFunc(true);
    }

    //その日はじめての起動か（最後に開いた日時を更新する）
    bool IsNewDayFunc()
    {
        DateTime nowTime = DateTime.Now;
        // Only calendar dates are compared. A last play at 23:50 and now at 00:10 the next day
        // counts as new, but two times on one date do not. Before the first-check flag is set, any
        // time counts as new.
        bool isNewDay = !_dataManager.GetIsFirstDailyBonusCheckFunc() || _dataManager.GetLastPlayAppDateFunc().Date < nowTime.Date;

        // Both values are written whatever the result, before any present is given.
        _dataManager.SetIsFirstDailyBonusCheckFunc(1);
        _dataManager.SetLastPlayAppDateFunc(nowTime);

        return isNewDay;
    }

    //スタンプを１つ押してご褒美を渡す。全部のシートが終わっていたら false
    bool GetDailyBonusFunc(string[][] sheetDataArr)
    {
        int sheetNum = _dataManager.GetDailyBonusSheetNumFunc();
        // With MaxSheetNum 65, sheet numbers 0 to 64 are valid; 65 or more means every sheet is
        // done.
        if (sheetNum > MaxSheetNum - 1)
        {
            return false;
        }

        int stampNum = _dataManager.GetDailyBonusStampNumFunc(sheetNum);
        // Example with 7 stamps: if sheet 4 holds 7, the saved sheet moves to 5 and sheet 5's
        // count is read.
        if (stampNum >= MaxStampNum)
        {
            //押し終わったシートは次へ
            sheetNum++;
            _dataManager.SetDailyBonusSheetNumFunc(sheetNum);
            if (sheetNum > MaxSheetNum - 1)
            {
                return false;
            }
            stampNum = _dataManager.GetDailyBonusStampNumFunc(sheetNum);
        }

        //表示用：今日押す前のシート
        _dataManager.SetDspDailyBonusSheetNumFunc(sheetNum);
        // Keeping the count from before today's stamp lets the shown sheet animate from that count
        // to the new one.
        _dataManager.SetDspDailyBonusStampNumFunc(sheetNum, stampNum);

        string presentStr = sheetDataArr[sheetNum][stampNum];
        SetPresentFunc(presentStr);

        // Example: stamp 6 becomes 7, which fills the sheet, so the saved sheet moves on while the
        // shown sheet stays at this one.
        stampNum++;
        _dataManager.SetDailyBonusStampNumFunc(sheetNum, stampNum);
        //シートを押し終わったら、翌日から次のシート
        if (stampNum >= MaxStampNum)
        {
            _dataManager.SetDailyBonusSheetNumFunc(sheetNum + 1);
        }

        Debug.Log("DailyBonus sheet : " + sheetNum + " stamp : " + stampNum + " present : " + presentStr);
        return true;
    }

    //ご褒美："inkN" はインク、"illust_100xx" はスペシャルぬりえの解放
    void SetPresentFunc(string presentStr)
    {
        IsTitleBtnSpecialGalleryOnParticle = false;

        if (presentStr.StartsWith("ink"))
        {
            // The text after the three letters ink is the count, so ink25 adds 25 to the total;
            // non-digit text makes Convert.ToInt32 throw.
            int inkNum = Convert.ToInt32(presentStr.Substring(3));
            _dataManager.SetTotalInkNumFunc(_dataManager.GetTotalInkNumFunc() + inkNum);
        }
        else if (presentStr.StartsWith("illust_"))
        {
            // illust_ is seven characters, so illust_10012 gives 10012 as the nurie number to
            // unlock.
            int nurieNum = Convert.ToInt32(presentStr.Substring(7));
            _dataManager.SetUnLockSpecialNurieNum(nurieNum, 1);
            IsTitleBtnSpecialGalleryOnParticle = true;
        }
    }

    //------------------------------------------------------------------------
    //	シートの表示。isNewStamp のときは今日のスタンプをクマが押しに行く
    //------------------------------------------------------------------------
    void ShowDailyBonusSheetFunc(bool isNewStamp)
    {
        GameObject canvasGO = GameObject.Find("titleCanvas");
        // Without titleCanvas nothing is shown, though the stamp and present were already saved.
        if (!canvasGO)
        {
            return;
        }

        string[][] sheetDataArr = _dailyBonusSheetData.GetSheetDataFunc();

        int sheetNum = _dataManager.GetDailyBonusSheetNumFunc();
        int dspSheetNum = _dataManager.GetDspDailyBonusSheetNumFunc();
        if (dspSheetNum > MaxSheetNum - 1)
        {
            dspSheetNum = MaxSheetNum - 1;
        }
        //表示するシートのスタンプ数（押し終わって次のシートに進んでいたら全部）
        int stampNum = (dspSheetNum < sheetNum) ? MaxStampNum : _dataManager.GetDailyBonusStampNumFunc(dspSheetNum);
        // If the saved sheet has moved past the shown one, that shown sheet is full: shown 4 and
        // saved 5 gives 7 stamps. For a new stamp the walk starts from the count before today, so
        // 3 before and 4 now walks kuma to stamp 3 only.
        int oldStampNum = isNewStamp ? _dataManager.GetDspDailyBonusStampNumFunc(dspSheetNum) : stampNum;

        if (_dailyBonusSheetGO)
        {
            Destroy(_dailyBonusSheetGO);
        }

        GameObject sheetGO = Instantiate(Resources.Load<GameObject>("dailyBonus/dailyBonusSheet"));
        sheetGO.name = "dailyBonusSheet";
        sheetGO.transform.SetParent(canvasGO.transform);
        sheetGO.transform.localPosition = Vector3.zero;
        sheetGO.transform.localScale = Vector3.one;
        sheetGO.SetActive(true);
        _dailyBonusSheetGO = sheetGO;

        // The sheet number is shown one-based: index 0 of 65 reads 1/65.
        sheetGO.transform.Find("sheetNumText").GetComponent<Text>().text = (dspSheetNum + 1) + "/" + MaxSheetNum;

        //スタンプ枠とご褒美
        for (int i = 0; i < MaxStampNum; i++)
        {
            Transform stampTran = sheetGO.transform.Find("stampRoot/stamp" + i);
            // Stamps before oldStampNum appear at once; later ones are turned on by the walk.
            stampTran.Find("stamp").gameObject.SetActive(i < oldStampNum);

            string presentStr = sheetDataArr[dspSheetNum][i];
            Text presentText = stampTran.Find("presentText").GetComponent<Text>();
            if (presentStr.StartsWith("ink"))
            {
                presentText.text = "x" + presentStr.Substring(3);
            }
            else
            {
                //スペシャルぬりえはサムネイル
                presentText.text = string.Empty;
                // Any entry not starting with ink is read as illust_. The number after its first
                // seven characters builds the thumbnail path.
                string nurieNumStr = presentStr.Substring(7);
                stampTran.Find("presentImage").GetComponent<Image>().sprite = Resources.Load<Sprite>("stageSelect/nurie/nurie" + nurieNumStr + "/nurie" + nurieNumStr + "_waku");
            }
        }

        // Closing stops the walk and refreshes the ink count, since the present was already added
        // to the saved total.
        sheetGO.transform.Find("btnClose").GetComponent<Button>().onClick.AddListener(() =>
        {
            StopKumaStampCoroutinFunc();
            Destroy(sheetGO);
            //クマが押し終わる前に閉じても
            UpdateInkNumFunc();
        });

        // A walk starts only when a new stamp raised the count.
        if (isNewStamp && oldStampNum < stampNum)
        {
            StartCoroutine(KumaStampFunc(sheetGO, oldStampNum, stampNum));
        }
    }

    //クマがスタンプ枠まで歩いて、スタンプを押す
    IEnumerator KumaStampFunc(GameObject sheetGO, int fromStampNum, int toStampNum)
    {
        Transform kumaTran = sheetGO.transform.Find("kuma");
        Transform stampRootTran = sheetGO.transform.Find("stampRoot");

        for (int i = fromStampNum; i < toStampNum; i++)
        {
            Transform stampTran = stampRootTran.Find("stamp" + i);
            Vector3 startPos = kumaTran.localPosition;
            Vector3 endPos = stampTran.localPosition;

            float time = 0f;
            while (time < KUMA_WALK_TIME)
            {
                //シートが閉じられた
                if (!sheetGO)
                {
                    yield break;
                }
                time += Time.deltaTime;
                // rate is held at 1 once time reaches KUMA_WALK_TIME, so an overshooting frame
                // such as time 1.02 still ends exactly on the stamp.
                float rate = (time < KUMA_WALK_TIME) ? time / KUMA_WALK_TIME : 1f;
                kumaTran.localPosition = startPos + (endPos - startPos) * rate;
                yield return null;
            }

            if (!sheetGO)
            {
                yield break;
            }
            stampTran.Find("stamp").gameObject.SetActive(true);

            //スタンプのパーティクル
            Transform particleTran = sheetGO.transform.Find("stampParticle");
            particleTran.position = stampTran.position;
            // Turning the particle object off and on again makes it start afresh at each stamp's
            // position.
            particleTran.gameObject.SetActive(false);
            particleTran.gameObject.SetActive(true);
        }

        // After the walk, the ink display is refreshed and the shown count is recorded, so a later
        // new-stamp showing does not walk to the same stamps again.
        UpdateInkNumFunc();

        //今日のスタンプを見せ終わった
        _dataManager.SetDspDailyBonusStampNumFunc(_dataManager.GetDspDailyBonusSheetNumFunc(), toStampNum);
    }

    //インク数表示更新
    void UpdateInkNumFunc()
    {
        // The ink display is found by the name inkManager; without it nothing is refreshed.
        GameObject inkManagerGO = GameObject.Find("inkManager");
        if (inkManagerGO)
        {
            inkManagerGO.GetComponent<InkManager>().UpdateInkNumFunc();
        }
    }

    void GetDataManagerCompFunc()
    {
        // DataManager is searched for only until it is found, and is then kept.
        if (!_dataManager)
        {
            GameObject dataManagerGO = GameObject.Find("DataManager");
            if (dataManagerGO)
            {
                _dataManager = dataManagerGO.GetComponent<DataManager>();
            }
        }
    }
}
