/*
 * Same as the first activation button, but through the Func2 setters: on click, if DataManager
 * exists, sets the count to 4 and both flags to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugActiveBelledexGallery2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {

            var dataManagerGO = GameObject.Find("DataManager");

            if (dataManagerGO)
            {
                DataManager dataManager = dataManagerGO.GetComponent<DataManager>();
                dataManager.SetBelledexShowDialogCntFunc2(4);
                dataManager.SetBelledexUnlockGalleryFunc2(true);
                dataManager.SetBelledexPushBtnInstallFunc2(true);
            }

        });
    }



}
