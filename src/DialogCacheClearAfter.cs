/*
 * Completion notice shown after a cache clear; its close button only hides this dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogCacheClearAfter : MonoBehaviour {

	[SerializeField] private Button _btnClose;

	// Use this for initialization
	void Start () {
		_btnClose.onClick.AddListener(() => {
			gameObject.SetActive(false);
		});
	}
	
}
