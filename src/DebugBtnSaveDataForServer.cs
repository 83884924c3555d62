/*
 * Starts a server save of all data from a debug button, running the NiftyNCMBManager coroutine for
 * the "allData" key on that manager itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBtnSaveDataForServer : MonoBehaviour
{
	[SerializeField]	private NiftyNCMBManager	_niftyNcmbManager;

	private void Start ()
	{
		GetComponent<Button> ().onClick.AddListener (() => {
			SaveDataForServer ();
		});
	}

	private void SaveDataForServer ()
	{
		// The manager is looked up by name on every click, replacing any inspector value; when no
		// such object exists, nothing is started.
		GameObject	niftyNcmbManagerGO	= GameObject.Find ("NiftyNCMBManager");
		if (niftyNcmbManagerGO)
		{
			_niftyNcmbManager	= niftyNcmbManagerGO.GetComponent <NiftyNCMBManager> ();
		}

		if (niftyNcmbManagerGO)
		{
			_niftyNcmbManager.StartCoroutine (_niftyNcmbManager.SaveDataForServerFunc ("allData"));
		}
	}

}
