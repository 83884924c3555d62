/*
 * Click handler that hides the button panel and the frame object, then starts the capture
 * coroutine by name on the SaveDotToPng component, so the coroutine runs on that component rather
 * than on this button.
 */
using UnityEngine;

public class BtnSaveToDotPng : MonoBehaviour
{

    [SerializeField]
    private GameObject _wakuGO;

    [SerializeField]
    private GameObject _btnRoot;

    private SaveDotToPng _saveDotToPng;

    // Use this for initialization
    void Start()
    {
        _saveDotToPng = GameObject.Find("GenNurieManager").GetComponent<SaveDotToPng>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickSaveDotToPngFunc()
    {

        _btnRoot.SetActive(false);
        _wakuGO.SetActive(false);

        _saveDotToPng.StartCoroutine("SaveDotToPngFunc");

    }

}
