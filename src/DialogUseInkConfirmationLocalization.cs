/*
 * Rewrites the ink-consumption confirmation dialog in English when the language setting is not
 * Japanese, filling in the product name, the ink cost from StageSelectManager and the remaining
 * ink from DataManager. OnEnable checks the language first. The coroutine checks it again after an
 * end-of-frame wait and after finding the sibling DialogUseInkConfirmation component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Localize explanatory text in dialogues for paint consumption confirmation
/// </summary>
public class DialogUseInkConfirmationLocalization : MonoBehaviour
{
    [SerializeField] Text _textExplain1;
    [SerializeField] Text _textExplain2;
    [SerializeField] Text _textExplain3;
    [SerializeField] Text _textExplain4;
    [SerializeField] Text _textBtnYes;
    [SerializeField] Text _textBtnNo;
    [SerializeField] Text _textBtnLogin;
    [SerializeField] Text _textHasInkVal;

    StageSelectManager _stageSelectManager;

    /// <summary>
    /// In Japanese no coroutine starts, so the dialog keeps its scene texts.
    /// </summary>
    private void OnEnable() {
        // Retrieve object
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
            StopAllCoroutines();
            StartCoroutine(SetExplainTextFunc());
        }
    }
    IEnumerator SetExplainTextFunc() {

        // Wait for set animation to be completed before retrieving object
        yield return new WaitForEndOfFrame();

        DialogUseInkConfirmation dialogUseInkConfirmation = GetComponent<DialogUseInkConfirmation>();

        while (!dialogUseInkConfirmation) {
            yield return null;
            dialogUseInkConfirmation = GetComponent<DialogUseInkConfirmation>();
        }
        UM_InAppProduct product = dialogUseInkConfirmation.Product;

        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
            // The first two lines are blanked so that only the single English sentence in the
            // third line shows.
            _textExplain1.text = string.Empty;
            _textExplain2.text = string.Empty;

            _stageSelectManager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();

            int useVal = _stageSelectManager.GetUnlockPremiumGalleryConsumeInkValFunc();
            string productName = product.DisplayName;

            // For a product named Pack with a cost of 30, this reads "Get Pack with 30 rainbow
            // ink?".
            _textExplain3.text = "Get " + productName + " with " + useVal + " rainbow ink?";
            _textBtnYes.text = "Yes";
            _textBtnNo.text = "No";
            _textBtnLogin.text = "Account(Login)";
            _textExplain4.text = "※To backup the game data, we recommend you login first. ";

            // DataManager is optional here; when it is absent, the remaining-ink label keeps its
            // previous text.
            GameObject dataManagerGO = GameObject.Find("DataManager");

            if (dataManagerGO) {
                DataManager dataManager = dataManagerGO.GetComponent<DataManager>();
                _textHasInkVal.text = "Remain : " + dataManager.GetTotalInkNumFunc();
            }
        }
    }
}
