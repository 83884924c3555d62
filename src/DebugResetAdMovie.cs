/*
 * Debug button that sets three stages back to locked through DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

using Nifty;
using Nifty.Utility;
using NCMB;


public class DebugResetAdMovie :MonoBehaviour{

	[SerializeField]
	private Button _button;

	void Start () {
		_button.onClick.AddListener (() => {
			DataManager dataManager = GameObject.Find ("DataManager").GetComponent<DataManager>();
			//39〜41を非解放状態にする。
			for(int i = 38; i <= 40 ; i++){
				// Loop index 38 to 40 is passed unchanged as the stage argument.
				dataManager.SetIsStageUnLockFunc(i,0);

			}
		});
	}
}
