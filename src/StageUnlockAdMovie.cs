/*
 * Shows a Unity Ads rewarded video to unlock a stage. ShowAd checks readiness, shows a blocking
 * image and stores the callback. If no ad is ready, it opens the error dialog instead.
 * HandleShowResult hides the blocker and runs the callback only when the ad finished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class StageUnlockAdMovie : MonoBehaviour
{
    [SerializeField]
    private Image _blockBGImg;
    
    
    private Action _showCompleteAction;

    private StageSelectManager _stageSelectManager;


    // Use this for initialization
    void Start()
    {
        // StageSelectManager must sit on the same object as this component.
        _stageSelectManager = gameObject.GetComponent<StageSelectManager>();


        _blockBGImg.gameObject.SetActive(false);
    }
    
    public void ShowAd(Action action)
    {
        Debug.Log("StageUnlockAdMovie ShowAd");
        Debug.Log("StageUnlockAdMovie Advertisement.IsReady()" + Advertisement.IsReady());
        // Clearing first stops a callback from an earlier call running after an ad that was not
        // ready.
        _showCompleteAction = null;
        if (Advertisement.IsReady())
        {
            _blockBGImg.gameObject.SetActive(true);
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
            _showCompleteAction = action;
        }
        else
        {
            _stageSelectManager.ShowDialogAdMovieErrorFunc();
            _blockBGImg.gameObject.SetActive(false);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        Debug.Log("HandleShowResult result : " + result);
        _blockBGImg.gameObject.SetActive(false);


        // Skipped and Failed leave the callback unrun and give no unlock; the next ShowAd clears
        // it.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (_showCompleteAction != null)
                {
                    _showCompleteAction();
                }

                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");


                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
