using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Display after unlocking premium gallery
/// </summary>
public class DialogUnLockPremiumGallerySuccess : MonoBehaviour
{
    /// <summary>
    /// Purchase Product
    /// </summary>
    public UM_InAppProduct Product;

    //Product Gallery name
    [SerializeField] Text _textGalleryName;

    //CLOSE button
    [SerializeField] Button _btnClose;

    void Start() {

        // CLOSE button
        _btnClose.onClick.AddListener(() => {

            // Confirmation UI
            GameObject dialogUnLockPremiumGalleryGO = GameObject.Find("DialogUnLockPremiumGallery");

            if (dialogUnLockPremiumGalleryGO) {
                dialogUnLockPremiumGalleryGO.SetActive(false);
            }

            if (StatusManager.NowScene == "SelectStage") {
                StageSelectManager stageSelectManager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();

                // Set gallery images and buttons to select available states
                Debug.Log("_btnClose.onClick.AddListener gelleryNum : " + stageSelectManager.GetGalleryLevelNumFunc());
                stageSelectManager.SetSelectGalleryStateFunc();

                // Reload the scene
                SceneManager.LoadScene("SelectStage");
            }
            gameObject.SetActive(false);
        });
    }

}
