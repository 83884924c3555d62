/*
 * Shows exactly one of two assigned objects per click and plays a click sound. The flag holds the
 * state that the next toggle applies.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnChangeWaku : MonoBehaviour {

	[SerializeField] GameObject _lineGO;
	[SerializeField] GameObject _wakuGO;

	bool isWakuDsp;
	void Start () {
		Button btn = GetComponent<Button>();
		btn.onClick.AddListener(ChangeWakuFunc);
	}
	
	void Update () {
	}
	
	public void InitFunc(GameObject lineGO,GameObject wakuGO){
		_lineGO = lineGO;
		_wakuGO = wakuGO;
		// Setting true and toggling once leaves waku shown, line hidden and the flag false.
		isWakuDsp = true;
		ChangeWakuFunc();
	}
	void ChangeWakuFunc(){
		_lineGO.SetActive(!isWakuDsp);
		_wakuGO.SetActive(isWakuDsp);

		isWakuDsp = !isWakuDsp;
		GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);		
	}
}
