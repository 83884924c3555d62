/*
 * Asks whether to allow push notifications. Start launches Init, which polls every frame for the
 * DataManager and then for the NiftyNCMBManager object; _isInited turns true only after both are
 * found. Until then both buttons ignore clicks. After that, Yes or No passes true or false to
 * SetPushNotificationFunc and hides the dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogUsePush : MonoBehaviour
{
    [SerializeField]
    private Button _btnYes;
    [SerializeField]
    private Button _btnNo;

    private NiftyNCMBManager _niftyNcmbManager;
    private DataManager _dataManager;

    private bool _isInited;

    // Use this for initialization
    void Start()
    {
        _isInited = false;
        StopAllCoroutines();
        StartCoroutine(Init());


        _btnYes.GetComponent<Button>().onClick.AddListener(() =>
        {

            if (!_isInited)
            {
                return;
            }

            _niftyNcmbManager.SetPushNotificationFunc(true);
            Debug.Log("DialogUsePush true");
            gameObject.SetActive(false);
        });

        _btnNo.GetComponent<Button>().onClick.AddListener(() =>
        {

            if (!_isInited)
            {
                return;
            }


            _niftyNcmbManager.SetPushNotificationFunc(false);
            Debug.Log("DialogUsePush false");
            gameObject.SetActive(false);
        });
    }


    IEnumerator Init()
    {

        // Polling has no limit. If DataManager never appears, the loop keeps running and the
        // buttons stay inert.
        while (!_dataManager)
        {

            var dataManagerGO = GameObject.Find("DataManager");

            if (dataManagerGO)
            {
                _dataManager = dataManagerGO.GetComponent<DataManager>();
            }

            yield return null;
        }

        while (!_niftyNcmbManager)
        {

            var niftyNcmbManagerGO = GameObject.Find("NiftyNCMBManager");

            if (niftyNcmbManagerGO)
            {
                _niftyNcmbManager = niftyNcmbManagerGO.GetComponent<NiftyNCMBManager>();
            }

            yield return null;
        }
        _isInited = true;

    }



}
