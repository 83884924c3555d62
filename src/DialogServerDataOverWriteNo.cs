/*
 * A confirmation dialog about overwriting server data. Yes finds NiftyNCMBManager by object name,
 * asks it to initialize the current user's server data, and hides this dialog. No shows the
 * login-success dialog and hides this one.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogServerDataOverWriteNo : MonoBehaviour
{
    [SerializeField]
    private Button _btnYes;
    [SerializeField]
    private Button _btnNo;
    [SerializeField]
    private Text _textUserID;

    [SerializeField]
    private GameObject _dialogLoginSuccessGO;

    // Use this for initialization
    void Start()
    {


        this._btnYes.onClick.AddListener(() => {

            // The manager is looked up at click time, so a missing NiftyNCMBManager object only
            // matters once yes is pressed.
            GameObject go = GameObject.Find("NiftyNCMBManager");
            NiftyNCMBManager NCMBMan = go.GetComponent<NiftyNCMBManager>();
            NCMBMan.InitCurrentUserServerDataFunc();

            this.gameObject.SetActive(false);
                                                                
        });

        this._btnNo.onClick.AddListener(() => {

            this._dialogLoginSuccessGO.SetActive(true);
            this.gameObject.SetActive(false);
                                                                
        });

    }


}
