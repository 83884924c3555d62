/*
 * Failure dialog whose text callers set through SetTextFunc. Back reopens the login dialog and
 * hides this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLoginFailed : MonoBehaviour {

	[SerializeField] private Button _btnBack;
	[SerializeField] private Text _text;
	[SerializeField] private GameObject _dialogLoginGO;

	// Use this for initialization
	void Start () {
		_btnBack.onClick.AddListener(() => {
			_dialogLoginGO.SetActive(true);
			gameObject.SetActive(false);
		});
	}

	public void SetTextFunc(string str){
		_text.text = str;
	}

}
