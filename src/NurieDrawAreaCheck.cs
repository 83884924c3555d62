/*
 * Keeps the static NurieManager.IsInDrawArea flag in step with pointer events on the drawing area:
 * entering or clicking sets it at once, leaving clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NurieDrawAreaCheck : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void InAreaFunc()
    {
        Debug.Log("InArea------------");
        NurieManager.IsInDrawArea = true;
    }

    public void OnClickFunc()
    {
        Debug.Log("OnClickFunc------------");
        NurieManager.IsInDrawArea = true;
    }

    public void OnExitPointerFunc()
    {
        StartCoroutine(SetIsDrawAreaFalseFunc());
    }

    private IEnumerator SetIsDrawAreaFalseFunc()
    {
        // Clearing waits until the end of the frame, so input handled later in the same frame
        // still sees the pointer as inside.
        yield return new WaitForEndOfFrame();

        Debug.Log("OnExitPointerFunc------------");
        NurieManager.IsInDrawArea = false;
    }
}
