/*
 * Wires the two buttons of a dialog opened from stage selection. Reset flags a reset start, sets
 * the selected stage's clear value to 0, records that stage as the last played one and loads the
 * Game scene. Close strips the selected stage's color-edit button of its listeners and its Button
 * component, then hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogUnLockColorEditEnd : MonoBehaviour {
	[SerializeField]
	Button _btnResetStart;
	[SerializeField]
	Button _btnClose;


	// Use this for initialization
	void Start () {
		// All three manager objects must exist when Start runs, because each Find result is used
		// without a check.
		DataManager dataManager = GameObject.Find ("DataManager").GetComponent<DataManager>();
		StageSelectManager stageSelectManager = GameObject.Find ("StageSelectManager").GetComponent<StageSelectManager>();
		StatusManager statusMGR = GameObject.Find ("StatusManager").GetComponent<StatusManager> ();

		//ゲームリセットして、ゲームスタート
		_btnResetStart.onClick.AddListener (() => {
			statusMGR.IsGameResetStart = true;

			dataManager.SetIsStageClearFunc(stageSelectManager.SelectStageNum, 0);
			dataManager.SetLastPlayStageNum(stageSelectManager.SelectStageNum);

			StatusManager.OldScene = "SelectStage";
			StatusManager.NowScene = "Game";

			SceneManager.LoadScene ("Game");

			GameObject.Find ("SoundManager").GetComponent<SoundManager> ().PlayClickSEFunc (this.gameObject);
		});

		//閉じるボタンクリック
		_btnClose.onClick.AddListener (() => {
			GameObject btnColorEdit = GameObject.Find("stage" + stageSelectManager.SelectStageNum +  "/btnColorEdit");
			btnColorEdit.GetComponent<Button> ().onClick.RemoveAllListeners();
			Destroy(btnColorEdit.GetComponent<Button> ());
			this.gameObject.SetActive (false);	
		});

	}
}
