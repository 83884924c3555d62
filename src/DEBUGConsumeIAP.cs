/*
 * Hides the assigned dialog at start and shows it again each time this object's Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
public class DEBUGConsumeIAP : MonoBehaviour
{
	[SerializeField]	private GameObject	_dialogConsumeIAPGO;

	private void Start ()
	{
		_dialogConsumeIAPGO.SetActive (false);
		GetComponent<Button>().onClick.AddListener( () => {
			_dialogConsumeIAPGO.SetActive (true);
		});
	}
}
