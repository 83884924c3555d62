using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manager for UM ad
/// </summary>
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Whether the creation of ad manager has been finished or not
    /// </summary>
    public static bool IsGenAdManager;

    /// <summary>
    /// Whether initialization is complete or not
    /// </summary>
    public bool IsInited;

    /// <summary>
    /// The ID of the created banner
    /// </summary>
	private int _bannerId;

    /// <summary>
    ///true when the ads have been initialized because ads are not purchased off.
    /// </summary>
	private bool _isInitStart;

	void Start () {
        if (IsGenAdManager) {
            Destroy(this.gameObject);
            return;
        }
        StopAllCoroutines();
        IsGenAdManager = true;
		DontDestroyOnLoad (this.gameObject);

        StartCoroutine(InitAdFunc());
    }

	public void OnApplicationPause(bool pause){
	}

    IEnumerator InitAdFunc() {

        // DataManager
        GameObject dataManagerGO = GameObject.Find("DataManager");

        while (!dataManagerGO) {
            yield return null;
            dataManagerGO = GameObject.Find("DataManager");
        }

        DataManager dataManager = dataManagerGO.GetComponent<DataManager>();

        // Init
        UM_AdManager.Init();

        bool isPurchasedUnlockAd = dataManager.GetIsPurchasedUnlockAdFunc();

        if (!isPurchasedUnlockAd) {

            _isInitStart = true;

            InitializeActions();

            // Banner settings
            _bannerId = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);

            // Banner Show
            UM_AdManager.ShowBanner(_bannerId);

            // Pre-loading of interstitial ads
            UM_AdManager.LoadInterstitialAd();
        }

        IsInited = true;
    }

    public void StartCheckPurchaseFunc() {
        StopAllCoroutines();
        StartCoroutine(CheckPurchaseFunc());
    }
    /// <summary>
    /// When Start ends, it checks whether it is purchased and turns off the banner ID if it is purchased.
    /// 
    /// This is because ad release does not work unless the comparison is done after Start ends.
    /// </summary>
    /// <returns></returns>
    public IEnumerator CheckPurchaseFunc() {
        yield return null;

        if (!_isInitStart) {
            yield break;
        }
        Debug.LogWarning("CheckPurchaseFunc _bannerId : "+ _bannerId);

        Debug.LogWarning("2 CheckPurchaseFunc _bannerId : " + _bannerId);

        HideBannerFunc();
    }

    #region Interstitials

    void InitializeActions()
    {
        // In order to clear the events that have been added up to now, first stop subscribing,
        // Then reacquire the request and re-subscribe
        UM_AdManager.ResetActions();

        UM_AdManager.OnInterstitialLoaded += HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail += HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed += HandleOnInterstitialClosed;
    }

    void HandleOnInterstitialClosed()
    {
        Debug.Log("Interstitial Ad was closed");
        UM_AdManager.LoadInterstitialAd();
    }

    void HandleOnInterstitialLoadFail(int errorCode)
    {
        Debug.Log("Interstitial is failed to load. Error Code: " + errorCode);
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
        UM_AdManager.OnInterstitialClosed -= HandleOnInterstitialClosed;
    }

    void HandleOnInterstitialLoaded()
    {
        Debug.Log("Interstitial ad content ready");
        UM_AdManager.OnInterstitialLoaded -= HandleOnInterstitialLoaded;
        UM_AdManager.OnInterstitialLoadFail -= HandleOnInterstitialLoadFail;
    }

    #endregion

    #region Banner

    public void ShowBannerFunc() {
        UM_AdManager.ShowBanner(_bannerId);
    }

    public void HideBannerFunc() {
        Debug.LogWarning("HideBannerFunc");
        StopAllCoroutines();
        UM_AdManager.HideBanner(_bannerId);

        StartCoroutine(DelayMethod(5.0f, () => {
            UM_AdManager.HideBanner(_bannerId);
        }));
        StartCoroutine(DelayMethod(10.0f, () => {
            UM_AdManager.HideBanner(_bannerId);
        }));
        StartCoroutine(DelayMethod(15.0f, () => {
            UM_AdManager.HideBanner(_bannerId);
        }));
        StartCoroutine(DelayMethod(20.0f, () => {
            UM_AdManager.HideBanner(_bannerId);
        }));
    }


    public void DestroyBannerFunc() {
        StopAllCoroutines();
        UM_AdManager.DestroyBanner(_bannerId);
    }

    public int GetBannerIDFunc() {
        return _bannerId;
    }
    #endregion

    /// <summary>
    /// Runs a method after a delay through a coroutine
    /// </summary>
    /// <param name="waitTime">Waiting time</param>
    /// <param name="action">Method to process</param>
    /// <returns></returns>
    IEnumerator DelayMethod(float waitTime, System.Action action) {
        yield return new WaitForSeconds(waitTime);
        action();
    }
    public void AdfurikunIntersAdClose(int index) {

    }
    public void AdfurikunIntersAdNotDisplayed(int index) {

    }
}
