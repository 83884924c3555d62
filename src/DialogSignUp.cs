/*
 * A sign-up dialog that validates the entered ID and password, then registers them through
 * NiftyNCMBManager. Clicking sign-up calls NormalSignUpFunc and hides this dialog at once. Any
 * failure, whether from the length check, the character check or the server callback, activates
 * the failed dialog with a message, and that dialog's back button reopens this one. Success
 * activates the success dialog and fills in the user name. Messages are built in Japanese and
 * replaced with English when the language is not Japanese.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogSignUp : MonoBehaviour
{

    [SerializeField]
    private Button _btnSignUp;
    /// <summary>
    /// キャンセルボタン
    /// </summary>
    [SerializeField]
    private Button _btnCancel;

    [SerializeField]
    private GameObject _dialogSignUpFailed;
    [SerializeField]
    private GameObject _dialogSignUpSuccess;

    [SerializeField]
    private Text _textId;
    [SerializeField]
    private Text _textPW;

    // Debug.
    [SerializeField]
    private int _debugBranchNum;

    /// <summary>
    /// Assigned in NormalSignUpFunc, only after the length check passes.
    /// </summary>
    NiftyNCMBManager _niftyNCMBManager;

    /// <summary>
    /// Stays null unless the dev-server lookup in Start finds a DebugText child.
    /// </summary>
    private Text _debugText;


    // Use this for initialization
    void Start()
    {

        // Start overwrites whatever value was serialized for this field with 1.
        this._debugBranchNum = 1;

        this._dialogSignUpFailed.SetActive(false);
        this._dialogSignUpSuccess.SetActive(false);

        // The debug text is looked up only when the dev-server flag is set and a child named
        // DebugText exists; otherwise _debugText stays null and the error-code display in the
        // callback is skipped.
        if (StatusManager.IsDevServerTimeUrl)
        {
            Transform debugTextTran = this.transform.Find("DebugText");
            if (debugTextTran)
            {
                this._debugText = debugTextTran.GetComponent<Text>();
            }

        }

        // The dialog is hidden right after the call. Validation failures return synchronously and
        // show the failed dialog; server results arrive later through the callback.
        this._btnSignUp.onClick.AddListener(() =>
        {
            this.NormalSignUpFunc(this._textId.text, this._textPW.text);
            this.gameObject.SetActive(false);
        });

        this._btnCancel.onClick.AddListener(() => { this.gameObject.SetActive(false); });

    }

    /// <summary>
    /// Runs three checks in order and returns at the first that fails: length, then characters
    /// through the manager, then the asynchronous server registration.
    /// </summary>
    void NormalSignUpFunc(string id, string pw)
    {
        bool isCorrectText = true;

        string textID = string.Empty;
        // Lengths 8 through 12 inclusive pass. For example, a 7-character ID sets textID, while a
        // 12-character ID passes.
        if (id.Length < 8 || id.Length > 12)
        {
            Debug.Log("id : " + id);
            isCorrectText = false;
            textID = "・ID";
        }

        string textPW = string.Empty;
        if (pw.Length < 8 || pw.Length > 12)
        {
            Debug.Log("pw length : " + pw.Length);
            // The joining particle is added only when the ID also failed. Both failing gives the
            // ID, the particle and the password word in one phrase; only the password failing
            // gives just the password word.
            if (!isCorrectText)
            {
                textPW = "と";
            }
            isCorrectText = false;
            textPW += "パスワード";
        }

        Debug.Log("isCorrectText : " + isCorrectText);

        if (!isCorrectText)
        {
            string strExplain = "入力された値が正しくありません。\n\n";
            strExplain += textID + textPW + "の文字数が適切ではありません。\n8～12文字内で入力してください。";

            if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
            {
                // The English text is generic and does not say which field failed.
                strExplain = "The entered value is incorrect.Please enter within 8 to 12 characters.";
            }

            if(strExplain.IndexOf("E409001") != -1){
                strExplain = "すでにIDが利用されています。\n別のIDをお試しください。";

				                if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
				                {
				                    strExplain = "The ID has already been used. Please try another ID.";
				                }
            }


            this._dialogSignUpFailed.SetActive(true);
            this._dialogSignUpFailed.GetComponent<DialogSignUpFailed>().SetTextFunc(strExplain);

            return;
        }

        // The manager is found only here, so length failures never need it.
        this._niftyNCMBManager = GameObject.Find ("NiftyNCMBManager").GetComponent<NiftyNCMBManager> ();

        // Both fields use the same manager check; a false result leads to the message asking for
        // half-width alphanumeric input.
        bool isCorrectStringID = this._niftyNCMBManager.CheckRegexAndLengthStringFunc(id);
        bool isCorrectStringPW = this._niftyNCMBManager.CheckRegexAndLengthStringFunc(pw);

        Debug.Log("isCorrectStringID : " + isCorrectStringID);
        Debug.Log("isCorrectStringPW : " + isCorrectStringPW);

        if (!isCorrectStringID || !isCorrectStringPW)
        {
            this._dialogSignUpFailed.SetActive(true);
            string strExplain = "入力された値が正しくありません。\n\n";

            if (!isCorrectStringID)
            {
                strExplain += "・ID";
            }
            // Same joining rule as the length message: the particle appears only when both fields
            // fail.
            if (!isCorrectStringID && !isCorrectStringPW)
            {
                strExplain += "と";
            }
            if(!isCorrectStringPW){
                strExplain += "パスワード";
            }
            strExplain += "の文字が適切ではありません。\n半角英数文字で入力してください。";

            if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
            {
                strExplain = "Characters are not appropriate.";
            }
            
            this._dialogSignUpFailed.GetComponent<DialogSignUpFailed> ().SetTextFunc (strExplain);

            return;
        }

        // Registration is asynchronous. The callback receives an NCMBException on failure, and the
        // branch below is chosen by checking it against null.
        this._niftyNCMBManager.NormalSignUpFunc(id, pw, (NCMB.NCMBException e)=>{


            if (this._debugText && e != null)
            {
                _debugText.text = e.ErrorCode;
            }
            if (e != null)
            {
                if (this._debugText)
                {
                    _debugText.text = e.ErrorCode;
                }

                // The message starts from the server error code. A failure other than a duplicate
                // ID therefore shows the code followed by the failure text, in both languages.
                string strExplain = e.ErrorCode;

                // An error code containing E409001 gets the already-used-ID message in place of
                // the code.
                if(strExplain.IndexOf("E409001") != -1){
                    strExplain = "すでにIDが利用されています。\n別のIDをお試しください。";

				                if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
				                {
				                    strExplain = "The ID has already been used. Please try another ID.";
				                }
                }else{
                    strExplain += "新規登録に失敗しました。";

				                if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
				                {
				                    strExplain = e.ErrorCode + "New registration failed";
				                }
                }
                
                this._dialogSignUpFailed.SetActive(true);
                this._dialogSignUpFailed.GetComponent<DialogSignUpFailed>().SetTextFunc(strExplain);

            }
            else
            {
                //会員登録成功時の処理
                this._dialogSignUpSuccess.SetActive(true);
                // SetTextUserNameFunc reads NCMBUser.CurrentUser without a null check, so it
                // relies on the user being set once sign-up succeeds.
                this._dialogSignUpSuccess.GetComponent<DialogSignUpSuccess>().SetTextUserNameFunc();
                this.gameObject.SetActive(false);
            }


        });

    }

}
