/*
 * Both the close and yes buttons route to OnClickCloseDialogFunc. It only deactivates the dialog,
 * so the object stays in the scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;

public class DialogNetworkError : MonoBehaviour
{
	[SerializeField]
	private GameObject _btnClose;

	[SerializeField]
	private GameObject _btnYes;


	// Use this for initialization
	void Start()
	{
		Button closeBtn = _btnClose.GetComponent<Button>();
		Button yesBtn = _btnYes.GetComponent<Button>();
		//閉じる用btnをCloseDialog関数に紐づけ
		closeBtn.onClick.AddListener(() => 
		{
			OnClickCloseDialogFunc();
		});

		//ネットワーク接続btnをCloseDialog関数に紐づけ
		yesBtn.onClick.AddListener(() => 
		{
			OnClickCloseDialogFunc();
		});
	}




	//btnを押した際、ダイアログを非アクティブにする処理
	private void OnClickCloseDialogFunc()
	{
		this.gameObject.SetActive(false);
	}
}
