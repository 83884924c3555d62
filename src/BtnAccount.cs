/*
 * On click, opens one of two dialogs depending on whether NCMBUser.CurrentUser is set, and hides
 * _targetParentGO either way. Start hides both dialogs and looks up an object named
 * NiftyNCMBManager, so that object must exist in the scene when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

/// <summary>
/// 引越しボタン
/// </summary>
public class BtnAccount : MonoBehaviour
{
    //表示するオブジェクト
    [SerializeField]
    private GameObject _targetParentGO;
    //表示するダイアログ
    [SerializeField]
    private GameObject _dialogAccountGO;
    [SerializeField]
    private GameObject _dialogLoggedInGO;

    private NiftyNCMBManager _niftyNcmbManager;
    [SerializeField]
    private int _debugBranchNum;

    void Start()
    {
        // Overrides whatever value the Inspector set for this field each time Start runs.
        _debugBranchNum=1;//デバッグ用
        _dialogAccountGO.SetActive(false);
        _dialogLoggedInGO.SetActive(false);
        _niftyNcmbManager=GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();

        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            //NCMBUserクラスのcurrentUserプロパティでログイン状態の確認
            if (NCMBUser.CurrentUser != null)
            {
                string niftyIDStr=NCMBUser.CurrentUser.UserName;
                _dialogLoggedInGO.SetActive(true);
                string addStr="\n すでにログイン済みです。";
                //英語
                if(StatusManager.LanguageStr!=SystemLanguage.Japanese.ToString())
                {
                    addStr="\n You are already logged in.";
                }
                // The logged-in dialog needs a child at root/Text with a Text component; the
                // message is the user name, then a Japanese or English line chosen by
                // StatusManager.LanguageStr.
                Text tmpText=_dialogLoggedInGO.transform.Find("root/Text").GetComponent<Text>();
                tmpText.text="ID : "+niftyIDStr+addStr;
            }
            else{
                _dialogAccountGO.SetActive(true);
            }
            _targetParentGO.SetActive(false);

        });

    }
}
