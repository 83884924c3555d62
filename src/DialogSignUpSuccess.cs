/*
 * A sign-up success dialog with a close button that hides it. SetTextUserNameFunc writes the
 * current user's name into the first line.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogSignUpSuccess : MonoBehaviour {

    [SerializeField]
    private Button _btnClose;
    [SerializeField]
    private Text _textExplain1;
    [SerializeField]
    private Text _textExplain2;

	// Use this for initialization
	void Start () {
        this._btnClose.onClick.AddListener(() => {
            this.gameObject.SetActive(false);
        });
		
	}

    public void SetTextUserNameFunc()
    {
            // Reads NCMBUser.CurrentUser directly, so a logged-in user is needed when this is
            // called.
            this._textExplain1.text = "ID : " + NCMBUser.CurrentUser.UserName;

    }

}
