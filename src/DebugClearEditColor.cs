/*
 * On click, finds DataManager by name and resets the edit-color flag to 0 for every index from 0
 * to 199; Update has no body.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugClearEditColor : MonoBehaviour
{
	private DataManager	_dataManager;

	private void Start ()
	{
		GetComponent <Button> ().onClick.AddListener (() => {
			_dataManager	= GameObject.Find ("DataManager").GetComponent <DataManager> ();
			for (int i = 0; i < 200; i++)
			{
				_dataManager.SetIsEditColorFunc (i, 0);
			}
		});

	}

	private void Update ()
	{
	}
}
