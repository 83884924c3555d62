/*
 * Shows the stage clear time and the best time with a pop-in animation, then picks the follow-up
 * dialogs on close. SetDialogClearTimeFunc activates the dialog and fills it. The close handler
 * hides it, then shows either the color-edit announcement or the push-permission and
 * collaboration-banner dialogs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

/// <summary>
/// リッチに追加
/// </summary>
public class DialogStageClearTime : MonoBehaviour
{
    [SerializeField]
    private Button _btnClose;

    [SerializeField]
    private Text _txtClearTime;
    
    [SerializeField]
    private Text _txtBestTime;

    [SerializeField]
    private GameObject _dialogGO;

    [SerializeField]
    private Image _txtImgLetsChallenge;
    
    [SerializeField]
    private Image _txtImgNewRecord;

    private DataManager _dataManager;

    // Use this for initialization
    void Start()
    {
        _btnClose.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            // DataManager is looked up again on each click rather than reused.
            _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

            //カラー塗りアナウンス表示
            var showDspColorEditModeAnnounceCnt = _dataManager.GetDspColorEditModeAnnounceCntFunc();
            //表示要件 && 3回未満かどうか
            if (StatusManager.IsShowDialogColorEditAnnounce && showDspColorEditModeAnnounceCnt < 3)
            {
                showDspColorEditModeAnnounceCnt += 1;
                _dataManager.SetDspColorEditModeAnnounceCntFunc(showDspColorEditModeAnnounceCnt);
                StatusManager.IsShowDialogColorEditAnnounce = false; //ボタン押下時にfalseにする

                GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>()
                    .ShowDialogUnLockColorEditAnnounceFunc();
                
            }
            else //アンロック画面表示条件でなければ、プッシュ説明の表示要否判定を行う
            {

                //プッシュ承諾ダイアログを出す
                GameObject dialogUsePushManagerGO = GameObject.Find("DialogUsePushManager");
                if (dialogUsePushManagerGO)
                {

                    DialogUsePushManager dialogUsePushManager = dialogUsePushManagerGO.GetComponent<DialogUsePushManager>();
                    dialogUsePushManager.ShowDialogUsePushFunc();

                }

                //コラボバナーダイアログを出す
                if (GameObject.Find("CollaborationManager"))
                {
                    CollaborationManager collaborationManager = GameObject.Find("CollaborationManager").GetComponent<CollaborationManager>();
                    collaborationManager.ShowDialogFunc();
                }
                
            }

            // The click sound plays on both paths.
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);

        });
    }


    /// <summary>
    /// クリアタイムダイアログを表示
    /// </summary>
    /// <param name="clearTime"></param>
    public void SetDialogClearTimeFunc(float clearTime, float bestTime)
    {

        Debug.Log("SetDialogClearTimeFunc");

        gameObject.SetActive(true);

        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        // The cast drops fractional seconds, and TimeSpan prints as hh:mm:ss, so 125.9 becomes 125
        // and shows "00:02:05".
        TimeSpan clearTimeSpan = TimeSpan.FromSeconds((int)clearTime);

        _txtClearTime.text = clearTimeSpan.ToString();

        Debug.Log("bestTime : " + bestTime);
        Debug.Log("(bestTime < 0f) : " + (bestTime < 0f));

        // A best time of 0 or less counts as no record, and a placeholder is shown instead.
        if (bestTime <= 0)
        {
            _txtBestTime.text = "--:--:--";
        }
        else
        {
            TimeSpan bestTimeSpan = TimeSpan.FromSeconds((int)bestTime);
            _txtBestTime.text = bestTimeSpan.ToString();
        }




        //アニメ追加
        _dialogGO.transform.localScale = Vector3.zero;

        // The dialog waits 1 s, then grows from zero over 0.75 s.
        _dialogGO.transform.DOScale(1.0f, 0.75f)
            .SetEase(Ease.OutBack)
            .SetDelay(1.0f);
            
        
        
        _txtImgLetsChallenge.gameObject.SetActive(false);
        _txtImgNewRecord.gameObject.SetActive(false);
        
        // A new record needs a strictly smaller clear time. An equal time shows the challenge
        // image, and so does a best time of 0 or less, since clear times are not negative. For
        // example, 80 against 90 is a new record.
        if (clearTime < bestTime)
        {
            _txtImgNewRecord.gameObject.SetActive(true);
        }
        else
        {
            _txtImgLetsChallenge.gameObject.SetActive(true);
        }



    }






}
