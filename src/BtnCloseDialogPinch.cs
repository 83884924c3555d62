/*
 * On click, passes 1 to DataManager's SetIsDspEndPinchExplainFunc when that object exists, then
 * hides the parent dialog either way.
 */
using UnityEngine;

public class BtnCloseDialogPinch : MonoBehaviour {

	[SerializeField] UnityEngine.UI.Button _button;

	void Start () {
		_button.onClick.AddListener(
			()=>{
				GameObject dataManagerGO = GameObject.Find("DataManager");
				if( dataManagerGO ) {
					DataManager dataManager = dataManagerGO.GetComponent<DataManager>();
					dataManager.SetIsDspEndPinchExplainFunc( 1 );
				}
				transform.parent.gameObject.SetActive(false);
			}
		);
	}

}
