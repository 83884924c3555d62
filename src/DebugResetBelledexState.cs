/*
 * When the attached button is clicked and a DataManager object exists, resets the dialog count to
 * 0 and the unlock-gallery and push-install flags to false. Without a DataManager it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugResetBelledexState : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {

            var dataManagerGO = GameObject.Find("DataManager");

            if (dataManagerGO)
            {
                DataManager dataManager = dataManagerGO.GetComponent<DataManager>();
                dataManager.SetBelledexShowDialogCntFunc(0);
                dataManager.SetBelledexUnlockGalleryFunc(false);
                dataManager.SetBelledexPushBtnInstallFunc(false);
            }

        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
