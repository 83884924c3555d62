/*
 * After login, decides whether server data exists by checking the current NCMBUser for an
 * "inkValue" key, then shows either an overwrite choice or a no-data notice. Yes stops the
 * manager's coroutines and starts a server recovery whose completion opens the overwrite-yes
 * dialog. No opens the overwrite-no dialog. Both choices hide this dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogLoginSuccess : MonoBehaviour {
	[SerializeField] private Button _btnYes;
	[SerializeField] private Button _btnNo;
	[SerializeField] private Button _btnClose;
	[SerializeField] private Text _textExplain1;
	[SerializeField] private Text _textExplain2;
	[SerializeField] private Text _textExplain3;
	[SerializeField] private Text _textExplain4;
	[SerializeField] private Text _textNoDataExplain;

	[SerializeField] private GameObject _dialogServerDataOverWriteYes;
	[SerializeField] private GameObject _dialogServerDataOverWriteNo;

	private NiftyNCMBManager _niftyNCMBManager;

	[SerializeField] private int _debugBranchNum = 0;
	// Use this for initialization
	void Start () {
		_debugBranchNum = 1;
		// Everything starts hidden so that only the elements for the chosen branch are turned on
		// below.
		_btnYes.gameObject.SetActive(false);
		_btnNo.gameObject.SetActive(false);
		_textExplain1.gameObject.SetActive(false);
		_textExplain2.gameObject.SetActive(false);
		_textExplain3.gameObject.SetActive(false);
		_textExplain4.gameObject.SetActive(false);
		_btnClose.gameObject.SetActive(false);
		_textNoDataExplain.gameObject.SetActive(false);
		_dialogServerDataOverWriteYes.SetActive(false);
		_dialogServerDataOverWriteNo.SetActive(false);
		bool isHaveServerData = true;
		// A missing user counts as no server data, which also keeps the UserName read below from
		// running without a user.
		if(NCMBUser.CurrentUser == null){
			isHaveServerData = false;
		}
		else{
			isHaveServerData = NCMBUser.CurrentUser.ContainsKey("inkValue");

			Debug.LogWarning("NCMBUser.CurrentUser : " + NCMBUser.CurrentUser);
			Debug.LogWarning("NCMBUser.CurrentUser.ContainsKey(inkValue) : " + NCMBUser.CurrentUser.ContainsKey("inkValue"));
		}

		if(isHaveServerData){
			_textExplain1.text = "ID:" + NCMBUser.CurrentUser.UserName;
			_btnYes.gameObject.SetActive(true);
			_btnNo.gameObject.SetActive(true);
			_textExplain1.gameObject.SetActive(true);
			_textExplain2.gameObject.SetActive(true);
			_textExplain3.gameObject.SetActive(true);
			_textExplain4.gameObject.SetActive(true);
			_btnYes.onClick.AddListener(() => {
				
				Debug.LogWarning("_btnYes");
				_niftyNCMBManager = GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();
				// StopAllCoroutines halts every coroutine running on that manager component before
				// the recovery starts.
				_niftyNCMBManager.StopAllCoroutines();
				_niftyNCMBManager.StartCoroutine(_niftyNCMBManager.RecoveryDataFromServerFunc(()=>{
					_dialogServerDataOverWriteYes.SetActive(true);
				}));
				// Runs right after the coroutine starts, so this dialog closes before recovery
				// finishes. The callback still reaches the yes dialog through the captured field.
				gameObject.SetActive(false);
			});
			_btnNo.onClick.AddListener(() => {
				_dialogServerDataOverWriteNo.SetActive(true);
				gameObject.SetActive(false);
			});
		}
		else{
			_btnClose.gameObject.SetActive(true);
			_textNoDataExplain.gameObject.SetActive(true);
			_btnClose.onClick.AddListener(() =>{
				gameObject.SetActive(false);
			});
		}
		
	}

	/// <summary>
	/// Opens the same dialog that the recovery callback opens.
	/// </summary>
	public void RecoveryFromServerCompleteFunc(){
		_dialogServerDataOverWriteYes.SetActive(true);
	}
}
