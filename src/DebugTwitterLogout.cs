/*
 * Debug button that signs the user out of Twitter through Twitter Kit.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTwitterLogout : MonoBehaviour {

	void Start () {

		TwitterManager twitterManager = GameObject.Find ("TwitterManager").GetComponent<TwitterManager>();

		this.GetComponent<Button>()
			.onClick.AddListener (() => {
				TwitterKit.Unity.Twitter.LogOut();
			});
	}
}
