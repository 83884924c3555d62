using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manager of premium gallery
/// </summary>
public class PremiumGalleryManager : MonoBehaviour
{
    /// <summary>
    /// Manager of saved data, used to store the unlock state
    /// </summary>
    [SerializeField] DataManager _dataManager;

    /// <summary>
    /// Display UI when purchase is completed and premium gallery is unlocked
    /// </summary>
    [SerializeField] GameObject _dialogUnLockPremiumGallerySuccess;

    /// <summary>
    /// Display UI when purchase failed
    /// </summary>
    [SerializeField] GameObject _dialogPurchaseFailed;

    GameObject[] _iapBtnGOArr;

    List<string> _premiumGalleryProductList;

    string _noAdsProduct;

    /// <summary>
    /// Selected product
    /// </summary>
    public UM_InAppProduct SelectProduct;

    private void Awake() {
        if (_dialogUnLockPremiumGallerySuccess) {
            // Blocks as it will be displayed twice when the dialogUnLockPremiumGallerySuccess is called
            _dialogUnLockPremiumGallerySuccess.SetActive(false);
        }

        if (_dialogPurchaseFailed){
            _dialogPurchaseFailed.SetActive(false);
        }

        _premiumGalleryProductList = new List<string>();
    }

    /// <summary>
    /// Adjust IAP button position based on IAPManager button
    /// </summary>
    /// <param name="prGalleryNum">Premium gallery unlocking settings</param>
    public void SetBtnPositionFunc(int prGalleryNum) {
        Debug.Log("SetBtnPositionFunc prGalleryNum : "+ prGalleryNum);

        // Default matches the 0 element of the corresponding list.
        prGalleryNum--;

        if (prGalleryNum < 0) {
            return;
        }
    }

    public void SetBtnPositionDisableFunc(GameObject go) {
        Debug.Log("SetBtnPositionDisableFunc go : " + go.name);
        // As the IAP button corresponding to _iapBtnGoArr is reusable, it will return to its original position.
        go.SetActive(true);
        go.transform.SetParent(this.transform);
    }

    /// <summary>
    /// Method to call after purchase process is completed
    /// 
    /// Purchase proces completion
    /// </summary>
    /// <param name="result">Purchasing result</param>
    public void PurchaseCompleteFun(UM_PurchaseResult result = null) {
        Debug.Log("TestComplete product : " + result.product);
        // Purchase waiting for UI
        GameObject dialogPurchaseWaitGO = GameObject.Find("DialogPurchaseWait");

        if (dialogPurchaseWaitGO) {
            dialogPurchaseWaitGO.SetActive(false);
        }

        // Purchase waiting block
        GameObject purchaseBlockBGGO = GameObject.Find("purchaseBlockBG");

        if (purchaseBlockBGGO) {
            purchaseBlockBGGO.SetActive(false);
        }
        if (_dataManager) {
            SetUnlockPremiumGalleryFunc(result.product);
        }
        else {
            StopAllCoroutines();
            StartCoroutine(GetDataManagerFunc(() => {
                SetUnlockPremiumGalleryFunc(result.product);
            }));
        }
    }
    public void PurchaseCompleteFun(UM_InAppProduct product) {
        Debug.Log("PurchaseCompleteFun product : " + product);
        // Purchase waiting for UI
        GameObject dialogPurchaseWaitGO = GameObject.Find("DialogPurchaseWait");

        if (dialogPurchaseWaitGO) {
            dialogPurchaseWaitGO.SetActive(false);
        }

        // Purchase waiting block
        GameObject purchaseBlockBGGO = GameObject.Find("purchaseBlockBG");

        if (purchaseBlockBGGO) {
            purchaseBlockBGGO.SetActive(false);
        }
        if (_dataManager) {
            SetUnlockPremiumGalleryFunc(product);
        }
        else {
            StopAllCoroutines();
            StartCoroutine(GetDataManagerFunc(() => {
                SetUnlockPremiumGalleryFunc(product);
            }));
        }
    }
    /// <summary>
    /// Method to call after failed purchase process is 
    /// 
    ///Setting process when authentication fails
    /// </summary>
    /// <param name="product">Purchase Product</param>
    public void PurchaseFailedFunc(UM_InAppProduct product) {
        Debug.Log("PurchaseFailedFunc product : " + product);
        // Purchase waiting for UI
        GameObject dialogPurchaseWaitGO = GameObject.Find("DialogPurchaseWait");

        if (dialogPurchaseWaitGO) {
            dialogPurchaseWaitGO.SetActive(false);
        }

        // Purchase waiting block
        GameObject purchaseBlockBGGO = GameObject.Find("purchaseBlockBG");

        if (purchaseBlockBGGO) {
            purchaseBlockBGGO.SetActive(false);
        }

        // Display UI for failed purchase; the gallery stays locked
        if (_dialogPurchaseFailed) {
            _dialogPurchaseFailed.SetActive(true);
        }
    }
    /// <summary>
    /// Process upon completion of purchase
    /// </summary>
    /// <param name="product">Purchase Product</param>
    private void SetUnlockPremiumGalleryFunc(UM_InAppProduct product) {
        Debug.Log("SetUnlockPremiumGalleryFunc");

        string galleryNumString = product.id;

        galleryNumString = product.id.Substring(product.id.Length - 1, 1);

        int galleryNum = System.Convert.ToInt32(galleryNumString);

        // 0 is a temporary process when receipt has not come from the server yet

        if (galleryNum == 0) {
            return;
        }

        if (_dataManager.GetUnLockPremiumGalleryNum(galleryNum) == 1) {
            return;
        }
        // Unlock premium gallery
        _dataManager.SetUnLockPremiumGalleryNum(galleryNum, 1);

        // purchaseBgBlock
        GameObject purchaseBgBlockGO = GameObject.Find("purchaseBgBlock");

        if (purchaseBgBlockGO) {
            Destroy(purchaseBgBlockGO);
        }
        GameObject dialogUnLockPremiumGallerySuccessGO = GameObject.Find("bgCanvas/DialogRoot/PremiumGalleryRoot/DialogUnLockPremiumGallerySuccess");
        
        if (dialogUnLockPremiumGallerySuccessGO) {
            //Display of UI that owns completion text after unlocking
            dialogUnLockPremiumGallerySuccessGO.SetActive(true);
        } else if (StatusManager.NowScene == "SelectStage"){
            GameObject premiumGalleryRootGO = GameObject.Find("bgCanvas/DialogRoot/PremiumGalleryRoot");

            dialogUnLockPremiumGallerySuccessGO = Instantiate(_dialogUnLockPremiumGallerySuccess);
            dialogUnLockPremiumGallerySuccessGO.name = _dialogUnLockPremiumGallerySuccess.name;
            dialogUnLockPremiumGallerySuccessGO.transform.SetParent(premiumGalleryRootGO.transform);
            dialogUnLockPremiumGallerySuccessGO.transform.localPosition = Vector3.zero;
            dialogUnLockPremiumGallerySuccessGO.transform.localScale = Vector3.one;

        } else {
            return;
        }
        
        DialogUnLockPremiumGallerySuccess dialogUnLockPremiumGallerySuccess = dialogUnLockPremiumGallerySuccessGO.GetComponent<DialogUnLockPremiumGallerySuccess>();

        // Receipt process / Used for storing product data
        dialogUnLockPremiumGallerySuccess.Product = product;

        //Display of UI that owns completion text after unlocking
        dialogUnLockPremiumGallerySuccessGO.SetActive(true);

    }
    /// <summary>
    /// 
    ///Method used when restoring purchases from UM, which is used to restore purchase premium gallery of other devices to this device
    /// </summary>
    public IEnumerator RestoreFunc() {
        yield break;
    }


    IEnumerator GetDataManagerFunc(System.Action action) {
        GameObject dataManagerGO = GameObject.Find("DataManager");

        while (!dataManagerGO) {
            yield return null;
            dataManagerGO = GameObject.Find("DataManager");
        }

        _dataManager = dataManagerGO.GetComponent<DataManager>();

        if (action != null) {
            action();
        }
    }
}
