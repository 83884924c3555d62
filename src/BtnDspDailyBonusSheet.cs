/*
 * Shows or hides this button by comparing the saved daily-bonus sheet number with
 * DailyBonusManager.MaxSheetNum, and on click asks DailyBonusManager to display the sheet.
 * SetDspFunc runs at Start and again when the app resumes while on the Title scene, and it waits
 * for DailyBonusManager to appear before comparing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// デイリーボーナスシートを表示ボタン
/// </summary>
public class BtnDspDailyBonusSheet : MonoBehaviour
{

    void Start()
    {
        // アクティブ
        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            GameObject tmpGO=GameObject.Find("DailyBonusManager");
            if(tmpGO)
            {
                tmpGO.GetComponent<DailyBonusManager>().DspDailuyBonusSheetFunc();
            }
        });
        StartCoroutine(SetDspFunc());
    }
    IEnumerator SetDspFunc()
    {
        // Waits three frame ends before reading DataManager, giving other objects time to set up
        // first.
        yield return new WaitForEndOfFrame();yield return new WaitForEndOfFrame();yield return new WaitForEndOfFrame();
        DataManager dataManager=GameObject.Find("DataManager").GetComponent<DataManager>();
        int nowSheetNum=dataManager.GetDailyBonusSheetNumFunc();
        while(!GameObject.Find("DailyBonusManager"))
        {
            yield return null;
        }
        DailyBonusManager dailyBonusManager=GameObject.Find("DailyBonusManager").GetComponent<DailyBonusManager>();
        // The button stays shown only while nowSheetNum is at most MaxSheetNum-1; e.g. with
        // MaxSheetNum 5, sheet 4 keeps it shown and sheet 5 hides it.
        if(nowSheetNum > dailyBonusManager.MaxSheetNum-1)
        {
            this.gameObject.SetActive(false);
        }
        else{
            this.gameObject.SetActive(true);
        }
    }

    private void OnApplicationPause(bool pauseStatus) {
        //アプリを閉じた
        if(pauseStatus==true)
        {
            Debug.Log("applicationWillResignActive or onPause");
        }
        else//起動
        {
            if(StatusManager.NowScene=="Title")
            {
                // StopAllCoroutines keeps an earlier SetDspFunc that is still polling from running
                // alongside the new one.
                StopAllCoroutines();StartCoroutine(SetDspFunc());
            }
        }
    }
}
