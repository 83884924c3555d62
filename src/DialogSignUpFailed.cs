/*
 * Shows a sign-up failure message set by the caller. Its back button reopens the sign-up dialog
 * and hides this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSignUpFailed : MonoBehaviour {

    [SerializeField]
    /// <summary>
    /// 戻るボタン
    /// </summary>
    private Button _btnBack;

    [SerializeField]
    private Text _text;
    [SerializeField]
    /// <summary>
    /// 新規登録のダイアログ
    /// </summary>
    private GameObject _dialogSignUpGO;

    // Use this for initialization
    void Start()
    {

        this._btnBack.onClick.AddListener(() => {
            this._dialogSignUpGO.SetActive(true);
            this.gameObject.SetActive(false);
        });

    }

    /// <summary>
    /// DialogSignUp calls this after activating the object, so the caller's message is the last
    /// text written.
    /// </summary>
    public void SetTextFunc(string str)
    {
        this._text.text = str;
    }

}
