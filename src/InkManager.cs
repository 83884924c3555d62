/*
 * Keeps a three-digit ink label in step with the total held by DataManager. InitFunc, run from
 * Start and from every OnEnable, shows 000 and polls each frame until a DataManager is found, then
 * shows the stored total. ConsumeInkFunc subtracts from that total, saves it back and refreshes
 * the label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InkManager : MonoBehaviour {
	[SerializeField]
	Text _inkText;
	[SerializeField]
	DataManager _dataManager;

	// Use this for initialization
	void Start () {
		_inkText = transform.Find ("inkText").GetComponent<Text> ();
		StartCoroutine (InitFunc ());
	}
    private void OnEnable()
    {
		StartCoroutine(InitFunc());
    }

	IEnumerator InitFunc(){
		_inkText = transform.Find ("inkText").GetComponent<Text> ();
		// D3 pads the number to three digits, so 7 shows as 007, while 1234 shows in full.
		_inkText.text = string.Format("{0:D3}", 0);
		while (!_dataManager) {
			yield return null;
			GameObject go = GameObject.Find ("DataManager");

			if (GameObject.Find ("DataManager") == true) {
				_dataManager = go.GetComponent<DataManager> ();
			}
		}
		int nowInkNum = _dataManager.GetTotalInkNumFunc();
		_inkText.text = string.Format("{0:D3}", nowInkNum);
	}

	public int GetInkNumFunc(){
		return _dataManager.GetTotalInkNumFunc();
	}

	public void ConsumeInkFunc(int consumeInkNnum){
		GetDataManagerFunc ();
		int nowInkNum = _dataManager.GetTotalInkNumFunc ();
		// The difference is stored as it is; for example, a total of 12 minus 5 consumed saves 7,
		// and the label then shows 007.
		nowInkNum = nowInkNum - consumeInkNnum;
		_dataManager.SetTotalInkNumFunc(nowInkNum);

		UpdateInkNumFunc ();
	}

	public void UpdateInkNumFunc(){
		int nowInkNum = _dataManager.GetTotalInkNumFunc ();
		_inkText.text = string.Format("{0:D3}", nowInkNum);
	}

	void GetDataManagerFunc(){
		if (!_dataManager) {
			GameObject go = GameObject.Find ("DataManager").gameObject;

			if (GameObject.Find ("DataManager") == true) {
				_dataManager = go.GetComponent<DataManager> ();
			}
		}
	}
}
