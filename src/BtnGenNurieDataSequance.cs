/*
 * At start, attaches a listener to this object's Button. The listener hides the parent panel and
 * calls GenNurieBlockFunc on the GenNurieBlock assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnGenNurieDataSequance : MonoBehaviour
{

    [SerializeField]
    private GenNurie _genNurie;
    [SerializeField]
    private GenNurieBlock _genNurieBlock;

    private GameObject _btnRoot;



    // Use this for initialization
    void Start()
    {

        _btnRoot = transform.parent.gameObject;

        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {

            _btnRoot.SetActive(false);


            _genNurieBlock.GenNurieBlockFunc();


        });

    }


}
