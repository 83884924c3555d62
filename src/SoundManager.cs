/*
 * Plays background music, jingles and sound effects through MasterAudio, following the BGM and SE
 * flags stored in DataManager. ChangeBGMFunc plays the title track in the Title and SelectStage
 * scenes and the game track in the Game scene. The static CurrentBGMName keeps the same track from
 * restarting. When MasterAudio.PlaySound returns null, the music and clear-jingle methods retry
 * one frame later through DelayMethodFunc. SetIsBGMFunc and SetIsSEFunc stop the matching buses
 * and then flip the stored flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundManager : MonoBehaviour
{

    // 初期生成フラグ
    public static bool IsSoundManager = false;

    [SerializeField]
    private DataManager _dataManager;
    [SerializeField]
    private AudioClip _titleBGM;
    [SerializeField]
    private AudioClip _gameBGM;
    [SerializeField]
    private AudioClip _gameClearJingle;

    // いろんなとこで使い回すのでスタティック
    // 現在の背景音の名前
    public static string CurrentBGMName = "Title";

    [SerializeField]
    private AudioClip _clickSE;

    [SerializeField]
    private AudioClip _drawSE;


    private void Start()
    {
        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
    }

    /// <summary>
    /// BGM再生メソッド
    /// </summary>
    public void ChangeBGMFunc()
    {
        // The DataManager is fetched again on each call, so this works even before Start has run.
        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        // A flag of 0 means music is off; any other value lets music play.
        if(_dataManager.GetIsPlayBGMFunc() == 0) {
            return;
        }

        // Cancels any pending retry, so only the newest request can start a track.
        StopAllCoroutines();

        // シーン名取得
        if(StatusManager.NowScene == "Title" || StatusManager.NowScene == "SelectStage"){

            // A track already playing under the same name keeps running; for example, moving from
            // Title to SelectStage leaves the title music on.
            if(CurrentBGMName != _titleBGM.name)
            {   
            // jinglebus内の音を再生しているとギブアップサウンドが再生されない
            MasterAudio.StopBus("BGM");
            MasterAudio.StopBus("Jingle");

                // bgm再生
                var result = MasterAudio.PlaySound(_titleBGM.name);

                if(result != null) {
                    CurrentBGMName = _titleBGM.name;
                } else {
                    // This retries next frame, and keeps retrying each frame while PlaySound
                    // returns null and music is enabled.
                    StartCoroutine(DelayMethodFunc((() =>
                    {
                        ChangeBGMFunc();
                    })));
                }
            }

        } else if(StatusManager.NowScene == "Game") {

            // Scenes other than Title, SelectStage and Game leave the music unchanged.
            if(CurrentBGMName != _gameBGM.name) 
            {   
                // jinglebus内の音を再生しているとギブアップサウンドが再生されない
                MasterAudio.StopBus("Jingle");
                MasterAudio.StopBus("BGM");

                // bmg再生
                var result = MasterAudio.PlaySound(_gameBGM.name);

                if(result != null) {
                    CurrentBGMName = _gameBGM.name;
                } else {
                    StartCoroutine(DelayMethodFunc((() =>
                    {
                        ChangeBGMFunc();
                    })));
                }
            }
        }
    }

    /// <summary>
    /// ゲームクリア時SE再生メソッド
    /// </summary>
    public void PlayGameClearSEFunc() 
    {

        Debug.Log("PlayGameClearSEFunc ------------------ ");

        // The clear jingle follows the BGM flag, not the SE flag. _dataManager must already be set
        // by Start or by an earlier ChangeBGMFunc call.
        if(_dataManager.GetIsPlayBGMFunc() == 0) {
            return;
        }

        // jinglebus内の音を再生しているとギブアップサウンドが再生されない
        MasterAudio.StopBus("BGM");

        // Clearing the name makes the next ChangeBGMFunc call restart the scene's track after the
        // jingle.
        CurrentBGMName = string.Empty;

        // se再生
        var result = MasterAudio.PlaySound(_gameClearJingle.name);

        if(result == null) {
            StartCoroutine(DelayMethodFunc((() =>
            {
                PlayGameClearSEFunc();
            })));
        }
    }

    /// <summary>
    /// ボタンクリック時SE再生メソッド
    /// </summary>
    public void PlayClickSEFunc(GameObject go) 
    {

        Debug.Log("PlayClickSEFunc : " + go.name);
        Debug.Log("_dataManager : " + _dataManager);
        
        // Click sounds follow the SE flag; 0 silences them.
        if(_dataManager.GetIsPlaySEFunc() == 0) {
            return;
        }

        // se再生
        MasterAudio.PlaySound(_clickSE.name);
    }


    /// <summary>
    /// 描画時SE再生メソッド
    /// </summary>
    public void PlayDrawSEFunc(GameObject go) 
    {

        Debug.Log("PlayDrawSEFunc : " + go.name);

        if(_dataManager.GetIsPlaySEFunc() == 0) {
            return;
        }

        // se再生
        MasterAudio.PlaySound(_drawSE.name);
    }
    
    public void SetIsBGMFunc()
    {
        // jinglebus内の音を再生しているとギブアップサウンドが再生されない
        MasterAudio.StopBus("Jingle");
        MasterAudio.StopBus("BGM");

        CurrentBGMName = string.Empty;

        if(_dataManager.GetIsPlayBGMFunc() == 1) {
            
            _dataManager.SetIsPlayBGMFunc(0);

        } else {
            
            _dataManager.SetIsPlayBGMFunc(1);

            // CurrentBGMName was cleared above, so this call starts the current scene's track
            // instead of skipping it.
            ChangeBGMFunc();

        }
    }

    public void SetIsSEFunc()
    {
        // Any sound effect still playing stops before the SE flag flips.
        MasterAudio.StopBus("SE");
        
        if(_dataManager.GetIsPlaySEFunc() == 1) {
            
            _dataManager.SetIsPlaySEFunc(0);

        } else {
            
            _dataManager.SetIsPlaySEFunc(1);

        }
    }

    /// <summary>
    /// Waits exactly one frame, then runs the action if it is not null.
    /// </summary>
    private IEnumerator DelayMethodFunc(Action action ) {

        yield return null;

        if(action != null) {
            action();
        }

    }

}
