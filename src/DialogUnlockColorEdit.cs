/*
 * Wires the Yes and No buttons of a dialog that unlocks color editing for the stage chosen in the
 * stage-select manager. Yes spends one ink and records the unlock in save data. It then swaps that
 * stage's button sprite and sends save data to the server, but only when the server manager object
 * exists. Finally it tells the stage-select manager the dialog ended and hides itself. No only
 * hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUnlockColorEdit : MonoBehaviour
{
    //UnityInspector
    [SerializeField] private StageSelectManager _stageSelectManager;
    [SerializeField] private Button _btnYes;
    [SerializeField] private Button _btnNo;

    private void Start()
    {
        _btnYes.onClick.AddListener(()=>{

            //インク残量計算
            InkManager inkManager = GameObject.Find("inkManager").GetComponent<InkManager>();
            inkManager.ConsumeInkFunc(1);

            //セーブデータ書き換え
            DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
            dataManager.SetUnLockColorEditNurieNum(_stageSelectManager.SelectStageNum,1);

            //ボタン切り替え
            int num = _stageSelectManager.SelectStageNum;
            // The button is found by path, so stage 5 gives stage5/btnColorEdit. Premium gallery
            // uses a sprite loaded from resources; otherwise the manager's normal sprite is used.
            GameObject btnColorEdit = GameObject.Find("stage" + num + "/btnColorEdit");
            if(StatusManager.IsPremiumGallery)
            {
                btnColorEdit.GetComponent<Image>().sprite = Resources.Load<Sprite>("stageSelect/btnColorEdit");
            }else
            {
                btnColorEdit.GetComponent<Image>().sprite = _stageSelectManager.BtnColorEditNormal;
            }

            //サーバーにセーブデータを送信
            if(GameObject.Find("NiftyNCMBManager"))
            {
                NiftyNCMBManager niftyNCMBManager = GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();
                niftyNCMBManager.StartCoroutine(niftyNCMBManager.SaveDataForServerFunc("gameClear",_stageSelectManager.SelectStageNum));
            }

            //ダイアログ終了
            _stageSelectManager.ShowDialogUnLockColorEditEndFunc();
            this.gameObject.SetActive(false);
        });

        _btnNo.onClick.AddListener(()=>{
            this.gameObject.SetActive(false);
        });
    }

}
