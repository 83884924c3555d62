/*
 * Shows the ink explanation dialog, which Start hides. It opens when this button is clicked, or
 * when ShowDialogInkExplainFunc is called while the current scene is Title or SelectStage.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnShowDialogInkExplain : MonoBehaviour
{
	[SerializeField]
	private GameObject _dialogInkExplainGO;

	// Use this for initialization
	void Start()
	{
		_dialogInkExplainGO.SetActive(false);


		Button _btn = this.GetComponent<Button>();
		_btn.onClick.AddListener(()=>
			{
				Debug.Log("BtnShowDialogInkExplain");
				_dialogInkExplainGO.SetActive(true);
			});
	}

	public void ShowDialogInkExplainFunc()
	{
		// Calls from any other scene do nothing.
		if(StatusManager.NowScene == "Title" || StatusManager.NowScene == "SelectStage")
		{
			Debug.Log("ShowDialogInkExplainFunc");
			_dialogInkExplainGO.SetActive(true);
		}
	}
}
