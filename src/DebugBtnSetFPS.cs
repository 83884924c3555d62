/*
 * On click, sets Application.targetFrameRate to the inspector value _targetFPS and logs the rate
 * read back from Application.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBtnSetFPS : MonoBehaviour
{
	[SerializeField]	private int	_targetFPS;

	private void Start ()
	{
		Button	btn = GetComponent <Button> ();
		btn.onClick.AddListener (() => {
			Application.targetFrameRate = _targetFPS;
			Debug.Log ("Application.targetFrameRate : " + Application.targetFrameRate);
		});
	}
}
