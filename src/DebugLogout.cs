/*
 * Debug button that logs the player out through NiftyNCMBManager.
 */
using UnityEngine.UI;
using UnityEngine;


public class DebugLogout : MonoBehaviour {

	[SerializeField]
	private NiftyNCMBManager _niftyNcmbManager;

	void Start () {

		this.GetComponent<Button>()
			.onClick.AddListener (() => {

				// When no manager was assigned, it is found by name on the first click and kept
				// for later clicks.
				if (!_niftyNcmbManager) {
					_niftyNcmbManager = GameObject.Find ("NiftyNCMBManager").GetComponent<NiftyNCMBManager> ();
				}

				Debug.Log ("DebugLogout");
				_niftyNcmbManager.NormalLogoutFunc();
			});
	}

	void Update () {
		
	}
}
