/*
 * Click handler that hides the assigned button root. Start also caches the GenNurieBlock component
 * found on the GenNurieManager object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnGenNurieBlock : MonoBehaviour {
    [SerializeField]
    private GameObject _btnRootGO;
    private GenNurieBlock _genNurieBlock;

    [SerializeField]
    private bool _isEndExportStep1 = false;

    [SerializeField]
    private bool _isSequence = false;
    [SerializeField]
    private int _isSequenceStartNum = 0;
    [SerializeField]
    private int _isSequenceEndNum = 0;

    [SerializeField]
    private string _genSequanceTxtNumStr;

    // Use this for initialization
    void Start () {
        // GameObject.Find returns null when no active object has that name, and calling
        // GetComponent on that null then throws NullReferenceException.
        _genNurieBlock = GameObject.Find("GenNurieManager").GetComponent<GenNurieBlock>();
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    public void BtnClickFunc()
    {

        _btnRootGO.SetActive(false);

    }

}
