/*
 * Click handler that hides its parent button panel and starts GenNurie's scan, then shows the
 * panel again from the completion callback. If the scan returns early, the callback never runs and
 * the panel stays hidden.
 */
using UnityEngine;


public class BtnGenNurieData : MonoBehaviour {
    // Use this for initialization

    private GenNurie _genNurie;

    private GameObject _btnRoot;

    void Start () {
        _btnRoot = transform.parent.gameObject;
        _genNurie = GameObject.Find("GenNurieManager").GetComponent<GenNurie>();
    }

    public void GenNurieDataFunc()
    {

        _btnRoot.SetActive(false);

        _genNurie.GenNurieFunc(() => {

            _btnRoot.SetActive(true);


        });


    }

}
