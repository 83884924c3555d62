/*
 * The close button deactivates _targetGO, the object assigned in the Inspector, rather than this
 * component's own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLoggedIn : MonoBehaviour {

	[SerializeField] private Text _textExplain;
	[SerializeField] private Button _btnClose;

	[SerializeField] private GameObject _targetGO;

	// Use this for initialization
	void Start () {
		_btnClose.onClick.AddListener(() => {
			_targetGO.SetActive(false);
		});
	}
}
