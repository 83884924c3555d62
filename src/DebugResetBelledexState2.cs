/*
 * Resets the second set of state through the Func2 setters on click. If DataManager exists, the
 * count becomes 0 and both flags false; otherwise nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugResetBelledexState2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {

            var dataManagerGO = GameObject.Find("DataManager");

            if (dataManagerGO)
            {
                DataManager dataManager = dataManagerGO.GetComponent<DataManager>();
                dataManager.SetBelledexShowDialogCntFunc2(0);
                dataManager.SetBelledexUnlockGalleryFunc2(false);
                dataManager.SetBelledexPushBtnInstallFunc2(false);
            }

        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
