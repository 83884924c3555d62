/*
 * On each enable, writes the purchased product's name into the unlock-success dialog, adding an
 * English message and a Close label when the language is not Japanese.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Localize instruction texts in the uncap notification UI
/// </summary>
public class DialogUnLockPremiumGallerySuccessLocalization : MonoBehaviour
{
    [SerializeField] Text _textExplain1;
    [SerializeField] Text _textExplain2;
    [SerializeField] Text _textBtnClose;
    /// <summary>
    /// Uses OnEnable rather than Start, so the text is rebuilt each time the dialog is reactivated
    /// for another purchase.
    /// </summary>
    private void OnEnable() {
        StopAllCoroutines();
        StartCoroutine(SetExplainTextFunc());
    }
    IEnumerator SetExplainTextFunc() {

        // Wait for set animation to be completed before retrieving object
        yield return new WaitForEndOfFrame();

        // The end-of-frame wait lets code that activates the dialog assign Product in the same
        // frame before it is read here.
        DialogUnLockPremiumGallerySuccess dialogUnLockPremiumGallerySuccess = GetComponent<DialogUnLockPremiumGallerySuccess>();

        while (!dialogUnLockPremiumGallerySuccess) {
            yield return null;
            dialogUnLockPremiumGallerySuccess = GetComponent<DialogUnLockPremiumGallerySuccess>();
        }
        UM_InAppProduct product = dialogUnLockPremiumGallerySuccess.Product;
        string productName = product.DisplayName;

        _textExplain1.text = productName + "を";

        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
            _textExplain1.text = productName + "\nLet’s enjoy it!";
            _textExplain2.text = string.Empty;
            _textBtnClose.text = "Close";
        }
    }

}
