/*
 * Routes the account menu to one of three follow-up dialogs. Start hides all three. Each button
 * then shows its matching dialog and deactivates this menu, so only one panel is visible at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogAccount : MonoBehaviour {

	[SerializeField] private Button _btnLogin;
	[SerializeField] private Button _btnSignUp;
	[SerializeField] private Button _btnLater;
	[SerializeField] private GameObject _dialogLogin;
	[SerializeField] private GameObject _dilaogSignUp;
	[SerializeField] private GameObject _dilaogLater;

	// Use this for initialization
	void Start () {
		_dialogLogin.SetActive(false);
		_dilaogSignUp.SetActive(false);
		_dilaogLater.SetActive(false);

		// Listeners are added in Start, which runs once, so each button gets a single handler.
		_btnLogin.onClick.AddListener(() => {
			_dialogLogin.SetActive(true);
			gameObject.SetActive(false);
		});

		_btnSignUp.onClick.AddListener(() => {
			_dilaogSignUp.SetActive(true);
			gameObject.SetActive(false);
		});

		_btnLater.onClick.AddListener(() => {
			_dilaogLater.SetActive(true);
			gameObject.SetActive(false);
		});
	}
}
