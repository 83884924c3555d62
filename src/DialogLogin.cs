/*
 * Login dialog. The login button passes the ID and password text to NormalLogingFunc, which checks
 * length, then character rules via NiftyNCMBManager, then asks the manager to log in. Each failure
 * opens DialogLoginFailed with a message, and success opens the success dialog. This dialog
 * deactivates itself right after the click, before the asynchronous result arrives; the failure
 * dialog's Back button reopens it.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogLogin : MonoBehaviour {
	[SerializeField] private Button _btnLogin;
	[SerializeField] private Button _btnSignUp;
	[SerializeField] private Button _btnClose;
	[SerializeField] private Text _textId;
	[SerializeField] private Text _textPW;
	[SerializeField] private GameObject _idCautionGO;
	[SerializeField] private GameObject _pwCautionGO;
	[SerializeField] private GameObject _dialogSignUpGO;
	[SerializeField] private GameObject _dialogLoginFailedGO;
	[SerializeField] private GameObject _dialogLoginSuccessGO;
	[SerializeField] private NiftyNCMBManager _niftyNCMBManager;

	[SerializeField] private int _debugBranchNum = 0;
	private Text _debugText;
	// Use this for initialization
	void Start () {
		_debugBranchNum = 1;
		// Start hides the three follow-up dialogs so they open only through this flow.
		_dialogSignUpGO.SetActive(false);
		_dialogLoginFailedGO.SetActive(false);
		_dialogLoginSuccessGO.SetActive(false);
		_btnLogin.onClick.AddListener(() => {
			NormalLogingFunc(_textId.text, _textPW.text);
			gameObject.SetActive(false);
		});

		_btnSignUp.onClick.AddListener(() => {
			_dialogSignUpGO.SetActive(true);
			gameObject.SetActive(false);
		});

		_btnClose.onClick.AddListener(() => {
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Both fields must be 8 to 12 characters inclusive. For example, a 7-character ID with a
	/// 13-character password builds "・ID" + "と" + "パスワード", so both field names appear in the
	/// Japanese message.
	/// </summary>
	private void NormalLogingFunc(string id, string pw) {
		bool isCorrectText = true;
		string textID = string.Empty;
		if(id.Length < 8 || id.Length > 12) {
			Debug.Log("id : " + id);
			isCorrectText = false;
			textID = "・ID";
		}
		string textPW = string.Empty;
		if(pw.Length < 8 || pw.Length > 12) {
			Debug.Log("pw length : " + pw.Length);
			// The joining particle is added only when the ID has already failed, which is why the
			// ID check runs first.
			if(!isCorrectText) {
				textPW = "と";
			}
			isCorrectText = false;
			textPW += "パスワード";
		}

		Debug.Log("isCorrectText : " + isCorrectText);
		if(!isCorrectText) {
			string strExplain = "入力された値が正しくありません。\n\n" + textID + textPW + "の文字数が適切ではありません。\n8～12文字内で入力してください。";
			// The English text does not name which field failed.
			if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
				strExplain = "The entered value is incorrect.\n\nPlease enter within 8 to 12 characters.";
			}
			_dialogLoginFailedGO.SetActive(true);
			_dialogLoginFailedGO.GetComponent<DialogLoginFailed>().SetTextFunc(strExplain);
			return;
		}
		// The manager is looked up by scene object name on each call, replacing the serialized
		// reference. GetComponent throws if no object named "NiftyNCMBManager" is found.
		_niftyNCMBManager = GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();
		bool isCorrectStringID = _niftyNCMBManager.CheckRegexAndLengthStringFunc(id);
		bool isCorrectStringPW = _niftyNCMBManager.CheckRegexAndLengthStringFunc(pw);

		Debug.Log("isCorrectStringID : " + isCorrectStringID);
		Debug.Log("isCorrectStringPW : " + isCorrectStringPW);
		if(!isCorrectStringID || !isCorrectStringPW){
			Debug.Log("id : " + id);
			Debug.Log("pw length : " + pw.Length);
			_dialogLoginFailedGO.SetActive(true);
			string strExplain = "入力された値が正しくありません。\n\n";
			if(!isCorrectStringID){
				strExplain += "・ID";
			}
			// As in the length check, "と" is added only when both fields fail.
			if(!isCorrectStringID && !isCorrectStringPW){
				strExplain += "と";
			}
			if(!isCorrectStringPW){
				strExplain += "パスワード";
			}
			strExplain += "の文字が適切ではありません。\n半角英数文字で入力してください。";
			if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
				strExplain = "The entered value is incorrect.\n\n";
				strExplain += "Please enter within 8 to 12 characters.";
			}
			_dialogLoginFailedGO.GetComponent<DialogLoginFailed>().SetTextFunc(strExplain);
			return;
		}
		// A null exception is treated as success; any exception shows a generic message that does
		// not include the error code.
		_niftyNCMBManager.NormalLoginFunc(id, pw, (NCMBException e) =>{
			if(_debugText){
				_debugText.text = e.ErrorCode;
			}
			if(e != null){
				if(_debugText){
					_debugText.text = e.ErrorCode;
				}
				_dialogLoginFailedGO.SetActive(true);
				string strExplain = "入力された値が正しくありません。";
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
					strExplain = "Input value is incorrect";
				}
				_dialogLoginFailedGO.GetComponent<DialogLoginFailed>().SetTextFunc(strExplain);
				return;
			}
			else{
				Debug.Log("ログイン成功");
				_dialogLoginSuccessGO.SetActive(true);
				gameObject.SetActive(false);
			}
		});
	}
}
