/*
 * Closes the dialog by destroying its GameObject; Yes and No lead to the same result.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogCollaboration : MonoBehaviour
{
	[SerializeField]
	private Button _btnYes;
	[SerializeField]
	private Button _btnNo;


	// Use this for initialization
	void Start()
	{
		_btnYes.onClick.AddListener(()=>
			{
				Destroy(this.gameObject);
			});

		_btnNo.onClick.AddListener(()=>
			{
				Destroy(this.gameObject);
			});
	}
}
