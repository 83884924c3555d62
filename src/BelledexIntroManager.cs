/*
 * Decides whether to show the collaboration intro dialog on the title screen. InitFunc finds
 * StatusManager and passes a callback to its period-check coroutine. The callback reads the stored
 * show count and two flags from DataManager. When the count allows it and both flags are false, it
 * saves the incremented count and then creates the dialog.
 */
using UnityEngine;
using System.Security.Cryptography; 

public class BelledexIntroManager : MonoBehaviour
{
	private string _serverTimeUrl;
	private StatusManager _statusManager;

	// Use this for initialization
	void Start ()
	{
		InitFunc();
	}

	public void InitFunc(){
		Debug.Log("BelledexIntroManager InitFunc");
		_statusManager = GameObject.Find("StatusManager").GetComponent<StatusManager>();
		//期間内チェック
		this.StopAllCoroutines();
		this.StartCoroutine(_statusManager.IsPeriodBelledexCollaboFunc(()=>{
			//ダイアログ表示条件判断
			GameObject dataManagerObj = GameObject.Find("DataManager");
			if(dataManagerObj){
				DataManager dataManager = dataManagerObj.GetComponent<DataManager>();
				//表示回数取得
				int showDialogCnt = dataManager.GetBelledexShowDialogCntFunc2();
				//ギャラリー解放されているかチェック
				bool unlockGallery = dataManager.GetBelledexUnlockGalleryFunc2();
				//PUSHボタンがインストールされているかチェック
				bool isPushBtnInstall = dataManager.GetBelledexPushBtnInstallFunc2();

				//ダイアログが表示出来るか判断
				if(3 > showDialogCnt && !unlockGallery && !isPushBtnInstall){
					showDialogCnt++;
					//表示回数保存
					dataManager.SetBelledexShowDialogCntFunc2(showDialogCnt);
					//ダイアログ表示
					ShowDialogIntroBelledexFunc();
				}
			}
		},null));

	}

	//すみっこフレンズ説明ダイアログ表示メソッド
	public void ShowDialogIntroBelledexFunc(){
        if(GameObject.Find("DialogIntroBelledex")) return;
		//ダイアログ生成
		GameObject dialogIntroBelledex = Instantiate(Resources.Load<GameObject>("Belledex/DialogIntroBelledex"));
		// The fixed name lets the Find check at the start of this method skip creating a second
		// copy.
		dialogIntroBelledex.name = "DialogIntroBelledex";
		dialogIntroBelledex.transform.localScale = Vector3.one;
		dialogIntroBelledex.transform.localPosition = Vector3.zero;
		dialogIntroBelledex.SetActive(true);
		
	}
}
