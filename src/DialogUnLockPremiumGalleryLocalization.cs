/*
 * Fills the premium-gallery unlock dialog with English texts when the language setting is not
 * Japanese, and leaves the scene's texts in place otherwise. A coroutine started in Start waits
 * for the sibling DialogUnLockPremiumGallery component and its product. It then reads the
 * product's display name and the ink cost from StageSelectManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localize instruction texts in the confirmation dialog for premium galleries
/// </summary>
public class DialogUnLockPremiumGalleryLocalization : MonoBehaviour
{
    [SerializeField] Text _textExplain;
    [SerializeField] Text _textExplain2;
    [SerializeField] Text _textBtnUseInk;
    [SerializeField] Text _textBtnTermsOfService;
    [SerializeField] Text _textLeagal;
    [SerializeField] Text _textRestore;

    private void Start() {
        StopAllCoroutines();
        StartCoroutine(SetTextFunc());
    }

    private IEnumerator SetTextFunc() {
        DialogUnLockPremiumGallery dialogUnLockPremiumGallery = GetComponent<DialogUnLockPremiumGallery>();

        while (!dialogUnLockPremiumGallery) {
            yield return null;
            dialogUnLockPremiumGallery = GetComponent<DialogUnLockPremiumGallery>();
        }

        // Polls once per frame with no time limit until the dialog has a product, so the texts
        // stay unchanged until then.
        while (dialogUnLockPremiumGallery.GetProductFUnc() == null) {
            yield return null;
        }

        UM_InAppProduct product = dialogUnLockPremiumGallery.GetProductFUnc();

        // Size 20 applies in every language; the English branch lowers it to 16 for its longer
        // legal label.
        _textLeagal.fontSize = 20;

        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {

            string productName = product.DisplayName;

            string str = "Would you like to unlock " + productName;
            _textExplain.text = str;

            _textExplain2.text ="or";

            StageSelectManager stageSelectManager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();

            _textBtnUseInk.text = stageSelectManager.GetUnlockPremiumGalleryConsumeInkValFunc().ToString();

            _textBtnTermsOfService.text = "Terms of use";

            _textLeagal.text = "About Act on Specified Commercial";
            _textLeagal.fontSize = 16;

            _textRestore.text = "Restore";
        }
    }
}
