using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Manager responsible for logging in automatically when coming from the background
/// </summary>
public class AutoLoginManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnApplicationPause(bool pauseStatus) {

        if (!pauseStatus) {
            AutoLoginFunc();
        }
    }

    public void AutoLoginFunc() {
        StopAllCoroutines();
        StartCoroutine(AutoLoginStartFunc());
    }

    IEnumerator AutoLoginStartFunc() {
        GameObject niftyNCMBManagerGO = GameObject.Find("NiftyNCMBManager");

        while (!niftyNCMBManagerGO) {
            yield return null;
            niftyNCMBManagerGO = GameObject.Find("NiftyNCMBManager");
        }

        NiftyNCMBManager niftyNCMBManager = niftyNCMBManagerGO.GetComponent<NiftyNCMBManager>();

        niftyNCMBManager.StopAllCoroutines();
        niftyNCMBManager.StartCoroutine(niftyNCMBManager.AutoNormalLoginFunc(null));
    }
}
