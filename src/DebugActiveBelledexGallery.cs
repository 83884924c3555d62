/*
 * When the attached button is clicked and a DataManager object exists, sets the dialog count to 4
 * and both the unlock-gallery and push-install flags to true. Otherwise it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugActiveBelledexGallery : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {

            var dataManagerGO = GameObject.Find("DataManager");

            if (dataManagerGO)
            {
                DataManager dataManager = dataManagerGO.GetComponent<DataManager>();
                dataManager.SetBelledexShowDialogCntFunc(4);
                dataManager.SetBelledexUnlockGalleryFunc(true);
                dataManager.SetBelledexPushBtnInstallFunc(true);
            }

        });
    }

}
