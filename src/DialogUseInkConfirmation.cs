/*
 * Confirms spending ink to unlock the premium gallery level named by the Product handed in from
 * the unlock dialog. OnEnable refreshes the cost, gallery name and balance texts on every
 * activation. Start runs once: it fills in the gallery name and balance, wires up Yes and No, and
 * shows a login prompt when no NCMB user is logged in. Yes reads the level from the product id,
 * deducts the ink, records the level as cleared, opens the success dialog and starts a cloud save.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogUseInkConfirmation : MonoBehaviour
{
    // 選択した課金商品
    public UM_InAppProduct Product;

    #region Variables

    [SerializeField]
    // 「解禁する」ボタン
    private Button _btnYes;
    [SerializeField]
    // 「やめておく」ボタン
    private Button _btnNo;

    [SerializeField]
    // 未ログインの場合に表示される「ログインする」ボタン
    private Button _btnLogin;

    [SerializeField]
    // 背景
    private Image _imgBG;
    [SerializeField]
    // どのギャラリーを解禁するか
    private Text _textGalleryName;

    [SerializeField]
    // 所持インク
    private Text _textHasInkVal;

    [SerializeField]
    // ログインが必要であることを説明するテキスト
    private Text _textLoginExplain;
    [SerializeField]
    // インク消費量を説明するテキスト
    private Text _textInkValExplain;

    [SerializeField]
    // 課金ギャラリー解禁直後のダイアログ
    private GameObject _dialogUnLockPremiumGallerySuccess;
    [SerializeField]
    // ログイン誘導ダイアログ
    private GameObject _dialogLogin;
    private DataManager _dataManager;
    #endregion

    #region Functions

    private StageSelectManager _stageSelectManager;

    /// <summary>
    /// Runs on every activation, unlike Start, so the cost, gallery name and balance texts stay
    /// current each time the dialog reopens.
    /// </summary>
    void OnEnable()
    {
        _stageSelectManager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
        int consumeInkVal = _stageSelectManager.GetUnlockPremiumGalleryConsumeInkValFunc();
        _textInkValExplain.text = "を" + consumeInkVal + "個使用して";
        _textGalleryName.text = Product.DisplayName + "を";
        GameObject dataManagerGO = GameObject.Find("DataManager");
        if(dataManagerGO)
        {
            _textHasInkVal.text = "所持：" + dataManagerGO.GetComponent<DataManager>().GetTotalInkNumFunc() + "個";
        }
    }

    void Start()
    {
        // 初期化
        _stageSelectManager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
        int consumeInkVal = _stageSelectManager.GetUnlockPremiumGalleryConsumeInkValFunc();
        _textInkValExplain.text = "を" + consumeInkVal + "個使用して";


        // Product must already be set when the dialog is first activated; the unlock dialog
        // assigns it just before doing so.
        _textGalleryName.text = Product.DisplayName + "を";
        _dialogUnLockPremiumGallerySuccess.SetActive(false);
        _dialogLogin.SetActive(false);
        GameObject dataManagerGO = GameObject.Find("DataManager");
        if(dataManagerGO)
        {
            _dataManager = dataManagerGO.GetComponent<DataManager>();
            // If no DataManager exists, the balance label keeps its previous text.
            _textHasInkVal.text = "所持：" + _dataManager.GetTotalInkNumFunc() + "個";
        }

        // 押下した時の挙動をAddする
        _btnYes.onClick.AddListener(() =>
                {
                dataManagerGO = GameObject.Find("DataManager");
                if(!dataManagerGO)
                {
                return;
                }
                _dataManager = dataManagerGO.GetComponent<DataManager>();

                // 課金アイテム側から課金ギャラリーレベルが何レベか取得する
                string requestLevelNumStr = Product.id.Substring(Product.id.Length-1, 1);
                Debug.Log("SetUnlockPremiumGalleryFunc productStr : " + Product.id);
                Debug.Log("SetUnlockPremiumGalleryFunc productStr : " + requestLevelNumStr);

                int requestLevelNum = Convert.ToInt32(requestLevelNumStr);
                // A level of 0 returns without deducting any ink.
                if(requestLevelNum == 0)
                {
                return;
                }

                // The cost and balance are read again at click time. For example, a balance of 7
                // and a cost of 5 saves 2, and the balance is never driven below zero here.
                consumeInkVal = _stageSelectManager.GetUnlockPremiumGalleryConsumeInkValFunc();
                int hasInkVal = _dataManager.GetTotalInkNumFunc();
                if(hasInkVal < consumeInkVal)
                {
                // インク不足はここには通らないかも
                return;
                }
                else
                {
                hasInkVal -= consumeInkVal;
                _dataManager.SetTotalInkNumFunc(hasInkVal);
                _dataManager.SetUnLockPremiumGalleryNum(requestLevelNum, (int)StatusManager.IsReleaseState.CLEAR);
                _dialogUnLockPremiumGallerySuccess.SetActive(true);
                _dialogUnLockPremiumGallerySuccess.GetComponent<DialogUnLockPremiumGallerySuccess>().Product = Product;
                GameObject niftyNCMBManagerGO = GameObject.Find("NiftyNCMBManager");
                if(niftyNCMBManagerGO)
                {
                    NiftyNCMBManager niftyNCMBManager = niftyNCMBManagerGO.GetComponent<NiftyNCMBManager>();
                    // The save coroutine runs on NiftyNCMBManager, so deactivating this dialog on
                    // the next step does not stop it. If that manager is absent, only the local
                    // unlock is kept.
                    niftyNCMBManager.StartCoroutine(niftyNCMBManager.SaveDataForServerFunc("unLockPremiumGallery", -1));
                }
                gameObject.SetActive(false);
                }
                }
                );

        _btnNo.onClick.AddListener(() =>
                {
                gameObject.SetActive(false);
                }
                );

        CheckNCMBLoginedFunc();
    }

    /// <summary>
    /// Called only from Start. When a user is logged in, the prompt is hidden and the background
    /// shrinks to 420. Otherwise it grows to 620 to fit the login text and button.
    /// </summary>
    private void CheckNCMBLoginedFunc()
    {
        if(NCMB.NCMBUser.CurrentUser != null)
        {
            // ログイン済みの場合、ログイン誘導を非表示にして、BG縦サイズを小さくする
            _textLoginExplain.gameObject.SetActive(false);
            _btnLogin.gameObject.SetActive(false);
            _imgBG.rectTransform.sizeDelta = new Vector2(_imgBG.rectTransform.sizeDelta.x, 420);
        }
        else
        {
            _imgBG.rectTransform.sizeDelta = new Vector2(_imgBG.rectTransform.sizeDelta.x, 620);
            _textLoginExplain.gameObject.SetActive(true);
            _btnLogin.gameObject.SetActive(true);
            // Pressing login opens the login dialog and hides this confirmation without spending
            // any ink.
            _btnLogin.onClick.AddListener(() =>
                    {
                    // 「ログインする」押下時、ギャラリーロックを解除確認ダイアログ(現状のダイアログ)を非表示にする
                    _dialogLogin.SetActive(true);
                    gameObject.SetActive(false);
                    }
                    );
        }
    }
    #endregion
}
