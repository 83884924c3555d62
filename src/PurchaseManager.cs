/*
 * Drives in-app purchases through UM_InAppPurchaseManager.Client: it connects to billing in Start,
 * starts purchases for the ad-removal product or a numbered premium gallery, and reacts to the
 * client's connect, purchase and restore events. Products are routed by id substring: ids
 * containing "Ad" unlock ads through DataManager and AdManager, and ids containing
 * "premiumGallery" go to the PremiumGalleryManager on the same object. Coroutines poll each frame
 * with GameObject.Find until DataManager, AdManager and the title buttons exist, then show or hide
 * the purchase button and shift the settings button. When more than one manager exists at Awake,
 * the newcomer destroys itself before subscribing to any event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    [SerializeField] GameObject _dialogPurchaseCompleteGO;
    [SerializeField] GameObject _dialogPurchaseFailedGO;
    [SerializeField] GameObject _dialogRestoreCompleteGO;
    [SerializeField] GameObject _dialogNoAdsExplainGO;
    /// <summary>
    /// Serialized, but replaced by a scene lookup of btnPurchaseAd each time a coroutine runs, so
    /// the inspector value matters only until the first lookup.
    /// </summary>
    [SerializeField] GameObject _btnPurchase;
    [SerializeField] GameObject _dialogPurchasedGO;

    /// <summary>
    /// Found lazily by name in the coroutines; stays null until an object named DataManager
    /// appears.
    /// </summary>
    DataManager _dataManager;

    /// <summary>
    /// Cleared in Start and set true only after a successful billing connection.
    /// </summary>
    bool _isPurchaseInitEnd;

    //ノンコン課金
    public const string NON_CONSUMABLE_PURCHASE_AD_ID = "purchaseAd";
    /// <summary>
    /// Product id of the last purchase started here, later checked after a restore; stays null
    /// until PurchaseAdsFunc or PurchasePremiumGalleryFunc runs.
    /// </summary>
    string _selectPurchaseID;


    #region unity関数

    void Awake()
    {
        if (FindObjectsOfType(typeof(PurchaseManager)).Length > 1)
        {
            Destroy(gameObject);

            return;
        }

        // These three subscriptions pair with the removals in OnDisable.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += PurchaseCompleteFunc;
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnRestoreFinishedFunc;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
        if (_dialogPurchasedGO)
        {
            _dialogPurchasedGO.SetActive(false);
        }
    }

    /// <summary>
    /// OnBillingConnectFinishedAction, added in Start, is not removed here; it removes itself once
    /// a connection succeeds.
    /// </summary>
    private void OnDisable()
    {
        StopAllCoroutines();

        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= PurchaseCompleteFunc;
        UM_InAppPurchaseManager.Client.OnRestoreFinished -= OnRestoreFinishedFunc;
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnConnectFinished;
    }

    void OnConnectFinished(UM_BillingConnectionResult result)
    {
        if (result.isSuccess)
        {
            Debug.Log("Billing init Success");
            _isPurchaseInitEnd = true;
        }
        else
        {
            Debug.Log("Billing init Failed");
        }
    }

    /// <summary>
    /// Every assigned dialog is hidden before billing starts, and the connect handler is subscribed
    /// before Connect is called, so the connection result cannot arrive unheard.
    /// </summary>
    void Start()
    {
        // Returning to the Title scene thereby re-runs the purchase button check.
        SceneManager.activeSceneChanged += OnActiveSceneChanged;

        StopAllCoroutines();

        if (_dialogPurchaseCompleteGO)
        {
            _dialogPurchaseCompleteGO.SetActive(false);
        }
        if (_dialogPurchaseFailedGO)
        {
            _dialogPurchaseFailedGO.SetActive(false);
        }
        if (_dialogRestoreCompleteGO)
        {
            _dialogRestoreCompleteGO.SetActive(false);
        }
        if (_dialogNoAdsExplainGO)
        {
            _dialogNoAdsExplainGO.SetActive(false);
        }

        _isPurchaseInitEnd = false;
        UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
        UM_InAppPurchaseManager.Client.Connect();
        Debug.Log("Initializing billing...");

        // Two chains start together, so InitStartFunc can run twice: once directly and once after
        // btnPurchaseAd is found. Each pass applies the same layout.
        StartCoroutine(InitStartFunc());
        StartCoroutine(CheckBtnPurchaseAdsFunc());
    }

    void OnActiveSceneChanged(Scene preChangedScene, Scene postChangedScene)
    {
        if (postChangedScene.name == "Title")
        {
            // Stopping everything first keeps a single button-check chain after each return to
            // Title.
            StopAllCoroutines();
            StartCoroutine(CheckBtnPurchaseAdsFunc());
        }
    }

    /// <summary>
    /// Polls each frame until an object named btnPurchaseAd exists, then runs InitStartFunc to set
    /// its visibility; in a scene without that button it keeps polling until stopped.
    /// </summary>
    IEnumerator CheckBtnPurchaseAdsFunc()
    {
        _btnPurchase = GameObject.Find("btnPurchaseAd");
        while (!_btnPurchase)
        {
            yield return null;
            _btnPurchase = GameObject.Find("btnPurchaseAd");
        }
        StartCoroutine(InitStartFunc());
    }

    /// <summary>
    /// Reparents tf and resets it to the parent's origin at unit scale.
    /// </summary>
    void SetInstantAndInitPosScaleFunc(Transform tf, Transform parent)
    {
        tf.SetParent(parent.transform);
        tf.localPosition = Vector3.zero;
        tf.localScale = Vector3.one;
    }

    /// <summary>
    /// Waits for DataManager, then for btnTitleSetting, and lays out the title buttons from the
    /// ad-removal flag. If not purchased, btnPurchaseAd is shown and the settings button sits at x
    /// 180; if purchased, btnPurchaseAd is hidden and settings moves to x 255, the same x that
    /// UnlockAdsFromPurchaseCompleteFunc uses.
    /// </summary>
    IEnumerator InitStartFunc()
    {
        while (_dataManager == null)
        {
            if (GameObject.Find("DataManager"))
            {
                _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
            }
            // The yield follows the lookup, so this wait costs at least one frame even when
            // DataManager is found on the first try.
            yield return null;
        }


        GameObject btnTitleSetting = GameObject.Find("btnTitleSetting");
        while (!btnTitleSetting)
        {
            yield return null;
            btnTitleSetting = GameObject.Find("btnTitleSetting");
        }
        // Looked up but not waited for, so the layout still applies when the purchase button is
        // absent.
        _btnPurchase = GameObject.Find("btnPurchaseAd");

        int posX = 180;
        if (!_dataManager.GetIsPurchasedUnlockAdFunc())
        {
            if (_btnPurchase)
            {
                _btnPurchase.SetActive(true);
            }
        }
        else
        {
            if (_btnPurchase)
            {
                _btnPurchase.SetActive(false);
            }
            posX = 255;
        }
        // Only x changes; y and z keep their scene values.
        btnTitleSetting.transform.localPosition = new Vector3(posX, btnTitleSetting.transform.localPosition.y, btnTitleSetting.transform.localPosition.z);
    }

    #endregion

    #region 広告削除


    public void PurchaseAdsFunc()
    {
        // Recorded before Purchase is called so restore handling can query it; the outcome arrives
        // through PurchaseCompleteFunc.
        _selectPurchaseID = NON_CONSUMABLE_PURCHASE_AD_ID;
        Debug.Log("_selectPurchaseID : " + _selectPurchaseID);

        UM_InAppPurchaseManager.Client.Purchase(_selectPurchaseID);
    }



    /// <summary>
    /// プレミアムギャラリー購入ボタン押した時
    /// </summary>
    /// <param name="premiumGalleryNum"></param>
    public void PurchasePremiumGalleryFunc(int premiumGalleryNum)
    {
        Debug.Log("PurchasePremiumGalleryFunc");

        // For example, 3 gives "premiumGallery3", which the id routing matches by its
        // premiumGallery substring.
        _selectPurchaseID = "premiumGallery" + premiumGalleryNum;
        Debug.Log("_selectPurchaseID : " + _selectPurchaseID);

        UM_InAppPurchaseManager.Client.Purchase(_selectPurchaseID);
    }

    /// <summary>
    /// On success, removes itself so that later connections do not replay this pass, then
    /// re-applies every product the client already reports as owned. On failure it stays
    /// subscribed.
    /// </summary>
    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        if (result.isSuccess)
        {
            UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;

            Debug.Log("Connected");
            for (int i = 0; i < UM_InAppPurchaseManager.InAppProducts.Count; i++)
            {
                UM_InAppProduct product = UM_InAppPurchaseManager.InAppProducts[i];
                Debug.Log("IsPurchased : " + UM_InAppPurchaseManager.InAppProducts[i].id + " : " + UM_InAppPurchaseManager.InAppProducts[i].IsPurchased);
                // The "Ad" test runs first, so an id containing both substrings takes the ad path;
                // "premiumGallery" ids contain no capital-A "Ad".
                if (product.id.IndexOf("Ad") != -1)
                {
                    if (product.IsPurchased)
                    {
                        // Stops this manager's polling coroutines, including InitStartFunc, before
                        // the unlock coroutine starts.
                        StopAllCoroutines();
                        StartCoroutine(PurchaseCompleteCoroutineFunc(product));

                        // An object named AllAnalyticsManager must already exist, or GetComponent
                        // is called on null.
                        AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
                        allAnalyticsManager.PurchaseEventFunc(product.id, "non_consumable", product.ActualPrice, "JPY");
                    }
                }
                else if (product.id.IndexOf("premiumGallery") != -1)
                {
                    if (product.IsPurchased)
                    {
                        PremiumGalleryManager premiumGalleryManager = GetComponent<PremiumGalleryManager>();
                        premiumGalleryManager.PurchaseCompleteFun(product);

                        AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
                        allAnalyticsManager.PurchaseEventFunc(product.id, "non_consumable", product.ActualPrice, "JPY");
                    }
                }
            }
        }
        else
        {
            Debug.Log("Failed to connect");
        }
    }

    #endregion

    #region restore

    public void RestoreFunc()
    {
    }

    /// <summary>
    /// On success, the premium gallery restore is started on PremiumGalleryManager itself, so this
    /// manager's StopAllCoroutines does not cut it off. Only if the last selected product is owned
    /// does this handler unsubscribe and show the restore dialog, in English for non-Japanese
    /// players; after that, restores no longer reach it until Awake subscribes again.
    /// </summary>
    public void OnRestoreFinishedFunc(UM_BaseResult result)
    {
        Debug.Log("OnRestoreFinishedFunc result : " + result.IsSucceeded);
        if (result.IsSucceeded)
        {
            PremiumGalleryManager premiumGalleryManager = GetComponent<PremiumGalleryManager>();
            premiumGalleryManager.StartCoroutine(premiumGalleryManager.RestoreFunc());

            if (UM_InAppPurchaseManager.Client.IsProductPurchased(_selectPurchaseID))
            {
                Debug.Log("Product " + _selectPurchaseID + " purchase IsProductPurchased");

                UM_InAppPurchaseManager.Client.OnRestoreFinished -= OnRestoreFinishedFunc;
                _dialogRestoreCompleteGO.SetActive(true);
                if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
                {
                    _dialogRestoreCompleteGO.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Restore complete.";

                    UnityEngine.UI.Image btnCloseImg = _dialogRestoreCompleteGO.transform.Find("btnClose").GetComponent<UnityEngine.UI.Image>();
                    btnCloseImg.sprite = Resources.Load<Sprite>("english" + "/dialog/clear/btn/btnClose");
                    btnCloseImg.SetNativeSize();
                }
            }
            else
            {

            }
        }
        else
        {

        }
    }

    /// <summary>
    /// Routes by the same id substrings as the rest of the class; only premiumGallery ids reach
    /// PremiumGalleryManager.
    /// </summary>
    void PurchaseFailedFunc(UM_InAppProduct product)
    {
        Debug.Log("PurchaseFailedFunc-------- product : " + product.id);

        if (product.id.IndexOf("Ad") != -1)
        {

        }
        else if (product.id.IndexOf("premiumGallery") != -1)
        {
            PremiumGalleryManager premiumGalleryManager = GetComponent<PremiumGalleryManager>();
            premiumGalleryManager.PurchaseFailedFunc(product);
        }
    }

    #endregion



    /// <summary>
    /// 購入完了
    /// </summary>
    /// <param name="result"></param>
    public void PurchaseCompleteFunc(UM_PurchaseResult result = null)
    {
        Debug.Log("OnPurchaseFlowFinishedAction-------- result : " + result);
        Debug.Log("OnPurchaseFlowFinishedAction-------- result : " + result.ResponceCode);

        // Removed before the product check, so the wait indicator disappears even for results
        // without a product.
        GameObject purchaseWaitGO = GameObject.Find("purchaseWaitGO");
        if (purchaseWaitGO)
        {
            Destroy(purchaseWaitGO);
        }

        if (result.product == null)
        {
            return;
        }

        if (result.isSuccess)
        {
            Debug.Log("Product " + result.product.id + " purchase Success");
        }
        else if (result.product.IsPurchased)
        {
            if (_dialogPurchasedGO)
            {
                _dialogPurchasedGO.SetActive(true);
            }
        }
        else if (result.ResponceCode == 7)  //BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED = 7, ///< Failure to purchase since item is already owned
        {
            if (_dialogPurchasedGO)
            {
                _dialogPurchasedGO.SetActive(true);
            }
        }
        else
        {
            Debug.Log("Product id : " + result.product.id + " purchase Failed");
            Debug.Log("Product IsPurchased : " + result.product.IsPurchased + " purchase Failed");

            PurchaseFailedFunc(result.product);

            return;
        }


        // This check matches "premium" rather than "premiumGallery"; every other id, purchaseAd
        // included, goes through the coroutine, which routes again by id.
        if (result.product.id.IndexOf("premium") != -1)
        {
            PremiumGalleryManager premiumGalleryManager = GetComponent<PremiumGalleryManager>();
            premiumGalleryManager.PurchaseCompleteFun(result.product);
        }
        else
        {
            Debug.LogWarning("PurchaseCompleteFunc --------------");

            StopAllCoroutines();
            StartCoroutine(PurchaseCompleteCoroutineFunc(result.product));
        }
    }

    /// <summary>
    /// Waits for DataManager and AdManager, then hides the purchase button and both no-ads
    /// explanation dialogs (the serialized one and the one under PremiumGalleryRoot). Only then
    /// does it route: ad ids start AdManager's purchase check and unlock ads, and premiumGallery
    /// ids go to PremiumGalleryManager.
    /// </summary>
    IEnumerator PurchaseCompleteCoroutineFunc(UM_InAppProduct product)
    {
        Debug.Log("PurchaseCompleteCoroutineFunc----------------- ");

        // Here GetComponent is called on the Find result directly, so an object named DataManager
        // must exist by the time this loop runs.
        while (!_dataManager)
        {
            _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
            yield return null;
        }
        Debug.Log("GetIsPurchasedUnlockAdFunc : " + _dataManager.GetIsPurchasedUnlockAdFunc());

        yield return new WaitForEndOfFrame();

        GameObject adManagerGO = GameObject.Find("AdManager");
        // The condition tests a fresh Find, but adManagerGO is reassigned only after yielding, so
        // it holds the object found on the last pass.
        while (!GameObject.Find("AdManager"))
        {
            yield return null;
            adManagerGO = GameObject.Find("AdManager");
        }
        AdManager adManagerComp = adManagerGO.GetComponent<AdManager>();

        yield return null;

        _btnPurchase = GameObject.Find("btnPurchaseAd");
        if (_btnPurchase)
        {
            _btnPurchase.SetActive(false);
        }

        if (_dialogNoAdsExplainGO)
        {
            _dialogNoAdsExplainGO.SetActive(false);
        }
        GameObject dialogGO = GameObject.Find("PremiumGalleryRoot/DialogNoAdsExplain");
        if (dialogGO)
        {
            dialogGO.SetActive(false);
        }

        if (product.id.IndexOf("Ad") != -1)
        {
            adManagerComp.StartCheckPurchaseFunc();

            UnlockAdsFromPurchaseCompleteFunc();
        }
        else if (product.id.IndexOf("premiumGallery") != -1)
        {
            PremiumGalleryManager premiumGalleryManager = GetComponent<PremiumGalleryManager>();
            premiumGalleryManager.PurchaseCompleteFun(product);
        }
    }

    #region 広告削除

    /// <summary>
    /// Runs only while the purchased flag is unset, so a repeat completion neither shows the dialog
    /// again nor rewrites the flag. It reuses a DialogPurchaseComplete already under DialogRoot, or
    /// else instantiates the serialized prefab there at origin and unit scale. It then hides the
    /// failure dialog, stores 1 as the flag and moves btnTitleSetting to x 255. DialogRoot and
    /// btnTitleSetting must both exist.
    /// </summary>
    void UnlockAdsFromPurchaseCompleteFunc()
    {
        if (!_dataManager.GetIsPurchasedUnlockAdFunc())
        {
            GameObject dialogGO = GameObject.Find("DialogRoot/DialogPurchaseComplete");
            if (dialogGO)
            {
                dialogGO.transform.SetParent(GameObject.Find("DialogRoot").transform);
            }
            else
            {
                dialogGO = Object.Instantiate<GameObject>(_dialogPurchaseCompleteGO);
                dialogGO.transform.SetParent(GameObject.Find("DialogRoot").transform);
                dialogGO.transform.localPosition = Vector3.zero;
                dialogGO.transform.localScale = Vector3.one;
            }
            dialogGO.SetActive(true);

            if (_dialogPurchaseFailedGO)
            {
                _dialogPurchaseFailedGO.SetActive(false);
            }

            if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
            {
                GameObject YesGO = _dialogPurchaseCompleteGO.transform.Find("Text").gameObject;
                YesGO.GetComponent<UnityEngine.UI.Text>().text = "I canceled the advertisement.";
            }

            // InitStartFunc reads this flag back through GetIsPurchasedUnlockAdFunc to choose the
            // purchased layout.
            _dataManager.SetIsPurchasedUnlockAdFunc(1);

            Debug.Log("GetIsPurchasedUnlockAdFunc : " + _dataManager.GetIsPurchasedUnlockAdFunc());

            GameObject btnTitleSetting = GameObject.Find("btnTitleSetting");
            btnTitleSetting.transform.localPosition = new Vector3(255, btnTitleSetting.transform.localPosition.y, btnTitleSetting.transform.localPosition.z);
        }
    }

    #endregion

    /// <summary>
    /// Waits until the end of the current frame, so the serialized explanation dialog is hidden
    /// after that frame's other updates.
    /// </summary>
    IEnumerator DisableDialogNoAdsExplainFUnc()
    {
        yield return new WaitForEndOfFrame();

        if (_dialogNoAdsExplainGO)
        {
            _dialogNoAdsExplainGO.SetActive(false);
        }
    }
}
