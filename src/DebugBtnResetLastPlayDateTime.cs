/*
 * On each click of this object's Button, finds the scene object named DataManager and sets both
 * its last-play date and its last ink-ad-movie date to the current local time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class DebugBtnResetLastPlayDateTime : MonoBehaviour
{
	private void Start ()
	{
		GetComponent<Button> ().onClick.AddListener (() => {
			DataManager dataManager = GameObject.Find ("DataManager").GetComponent<DataManager> ();
			dataManager.SetLastPlayAppDateFunc (DateTime.Now);
			dataManager.SetLastInkShowAdMovieDateFunc (DateTime.Now);
		});
	}
}
