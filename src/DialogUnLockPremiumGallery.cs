/*
 * Unlocks the next premium gallery level, either by an in-app purchase or by spending ink. Each
 * time the dialog is enabled, a coroutine finds the stage-select and purchase managers, shows the
 * ink cost, and finds the store product whose id matches the next gallery level. It then wires up
 * the three buttons. The ink button passes that product to the confirmation dialog and opens
 * either it or the shortage dialog, depending on the balance. If no product is found, the purchase
 * label shows animated loading dots and, after about five seconds, the purchase button is replaced
 * by a quit-app button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogUnLockPremiumGallery : MonoBehaviour
{
    #region Variables

    [SerializeField]
    private GameObject _btnPurchase;

    [SerializeField]
    // 「インクを消費して開く」ボタン
    private Button _btnUseInk;

    [SerializeField]
    private Text _textBtnUseInk;

    [SerializeField]
    private Button _btnClose;

    [SerializeField]
    private Button _btnRestore;

    [SerializeField]
    private Image _imgBG;

    [SerializeField]
    private Text _textExplain;

    [SerializeField]
    private PurchaseManager _purchaseManager;
    [SerializeField]
    private PremiumGalleryManager _premiumGalleryManager;

    [SerializeField]
    // インク消費確認ダイアログ
    private GameObject _dialogUseInkConfirmation;

    [SerializeField]
    // インク不足ダイアログ
    private GameObject _dialogShortageInk;

    private StageSelectManager _stageSelectManager;

    [SerializeField]
    // ブロック用の透明なBG
    private GameObject _blockBGGO;

    // 選択した課金商品
    private UM_InAppProduct _product;
    #endregion

    #region Functions
    /// <summary>
    /// Awake runs before the first OnEnable, so the restore button is hidden and the background
    /// height is set to 550 before InitFunc first touches the layout.
    /// </summary>
    void Awake()
    {
        // 復元ボタン(iOS用)関連
        _btnRestore.gameObject.SetActive(false);
        // テキスト量に応じたBGサイズに
        _imgBG.rectTransform.sizeDelta = new Vector2(_imgBG.rectTransform.sizeDelta.x, 550);
    }

    /// <summary>
    /// Start runs only once, so both child dialogs begin hidden. After that, only the ink button
    /// decides which of them is visible.
    /// </summary>
    void Start()
    {
        // 初期化
        _dialogUseInkConfirmation.SetActive(false);
        _dialogShortageInk.SetActive(false);
    }

    /// <summary>
    /// Stopping first means only one InitFunc runs when the dialog is reopened. OnDisable also
    /// stops it, so a dialog that is closed mid-load never keeps polling.
    /// </summary>
    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(InitFunc());
    }

    IEnumerator InitFunc()
    {
        // GameObject.Find only returns active objects, so StageSelectManager must be active in the
        // scene or the next call throws.
        _stageSelectManager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
        int consumeInkVal = _stageSelectManager.GetUnlockPremiumGalleryConsumeInkValFunc();
        // This part of the coroutine runs synchronously inside OnEnable, so the cost label is
        // filled before the first yield. The ink listener below compares against this captured
        // consumeInkVal.
        _textBtnUseInk.text = consumeInkVal + "個";

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        GameObject purchaseManagerGO = GameObject.Find("PurchaseManager");
        // Polls once per frame until a PurchaseManager exists. Both managers are then read from
        // that same object, which replaces whatever was assigned in the inspector.
        while(!purchaseManagerGO)
        {
            yield return null;
            purchaseManagerGO = GameObject.Find("PurchaseManager");
        }
        _purchaseManager = purchaseManagerGO.GetComponent<PurchaseManager>();
        _premiumGalleryManager = purchaseManagerGO.GetComponent<PremiumGalleryManager>();


        // InitFunc runs on every enable, so existing handlers are removed first. Otherwise each
        // reopening would add another handler and one click would run it several times.
        _btnUseInk.onClick.RemoveAllListeners();
        _btnUseInk.onClick.AddListener(() =>
            {
                // 念のため、再確認
                if(!_purchaseManager)
                {
                    // Unity treats a destroyed component as false, so the reference is looked up
                    // again if it is gone.
                    purchaseManagerGO = GameObject.Find("PurchaseManager");
                    if(purchaseManagerGO)
                    {
                        _purchaseManager = purchaseManagerGO.GetComponent<PurchaseManager>();
                    }
                }
                // The confirmation dialog reads Product in its Start and in its Yes handler, so it
                // is assigned before that dialog is activated below.
                _dialogUseInkConfirmation.GetComponent<DialogUseInkConfirmation>().Product = GetProductFUnc();

                GameObject dataManager = GameObject.Find("DataManager");
                if(!dataManager)
                {
                    // Without a DataManager the click does nothing, and this dialog stays open.
                    return;
                }
                DataManager dataManagerCom = dataManager.GetComponent<DataManager>();
                // With a balance of 3 and a cost of 5, the shortage dialog opens. With a balance
                // of exactly 5, the confirmation opens. Either way this dialog hides itself on the
                // next step.
                if(dataManagerCom.GetTotalInkNumFunc() < consumeInkVal)
                {
                    _dialogUseInkConfirmation.SetActive(false);
                    _dialogShortageInk.SetActive(true);
                }
                else
                {
                    _dialogUseInkConfirmation.SetActive(true);
                    _dialogShortageInk.SetActive(false);
                }
                gameObject.SetActive(false);
            }
        );

        _btnClose.onClick.RemoveAllListeners();
        _btnClose.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
            }
        );

        // 解禁する課金アイテムにより、表示メッセージを書きかえる
        string _explainStr = "";
        GameObject stageSelectManagerGO = GameObject.Find("StageSelectManager");
        StageSelectManager stageSelectManager = stageSelectManagerGO.GetComponent<StageSelectManager>();
        // The product id is "premiumGallery" plus the next level, so a current level of 2 looks
        // for "premiumGallery3". The first match wins, and if none matches, _product stays null.
        int galleryNum = (stageSelectManager.GetGalleryLevelNumFunc() + 1);
        _product = null;
        for(int i = 0; i < UM_InAppPurchaseManager.InAppProducts.Count; i++)
        {
            Debug.LogWarning(UM_InAppPurchaseManager.InAppProducts[i].id);
            if(UM_InAppPurchaseManager.InAppProducts[i].id == ("premiumGallery" + galleryNum))
            {
                _product = UM_InAppPurchaseManager.InAppProducts[i];
                break;
            }
        }
        if(_product != null)
        {
            _premiumGalleryManager.SelectProduct = _product;
            _explainStr = _product.DisplayName + "を\n解禁しますか？";
        }
        else
        {
            _explainStr = "課金アイテムを読み込み中";
        }
        _textExplain.text = _explainStr;

        // This Transform, found by path, supplies the label and the enabled state, while the
        // serialized _btnPurchase receives the listener.
        Transform btnPurchase = transform.Find("root/btnPurchase");
        // 前回の読み込み待ち・失敗で止めたボタンを戻し、アプリを閉じるボタンは消す
        btnPurchase.gameObject.SetActive(true);
        btnPurchase.GetComponent<Button>().enabled = true;
        Transform btnAppQuitTF = transform.Find("root/btnAppQuit");
        if(btnAppQuitTF)
        {
            Destroy(btnAppQuitTF.gameObject);
        }
        _btnPurchase.GetComponent<Button>().onClick.RemoveAllListeners();
        _btnPurchase.GetComponent<Button>().onClick.AddListener(() =>
            {
                GameObject purchaseManagerObj = GameObject.Find("PurchaseManager");
                PurchaseManager purchaseManager = purchaseManagerObj.GetComponent<PurchaseManager>();
                // The level is read again at click time, so the purchase uses the current gallery
                // level rather than the one seen when the dialog opened.
                galleryNum = (stageSelectManager.GetGalleryLevelNumFunc() + 1);
                purchaseManager.PurchasePremiumGalleryFunc(galleryNum);

                GameObject purchaseWaitGO = GameObject.Find("purchaseWaitGO");
                // The overlay is created only if none named purchaseWaitGO exists yet, so repeated
                // taps do not stack overlays. It is 800×1300, black at alpha 186/255, parented
                // under DialogRoot.
                if(!purchaseWaitGO)
                {
                    GameObject dialogRootGO = GameObject.Find("DialogRoot");
                    purchaseWaitGO = new GameObject("purchaseWaitGO");
                    Image imageCom = purchaseWaitGO.AddComponent<Image>();
                    imageCom.sprite = Resources.Load<Sprite>("white10px");
                    imageCom.type = Image.Type.Sliced;
                    imageCom.rectTransform.sizeDelta = new Vector2(800, 1300);
                    imageCom.transform.SetParent(dialogRootGO.transform);
                    imageCom.transform.localPosition = Vector3.zero;
                    imageCom.transform.localScale = Vector3.one;
                    imageCom.color = new Color(0, 0, 0, 186f/255f);
                }
            }
        );

        Transform textBtnPurchaseGO = btnPurchase.transform.Find("Text");
        Text textBtnPurchase = textBtnPurchaseGO.GetComponent<Text>();
        if(_product != null)
        {
            textBtnPurchase.text = _product.LocalizedPrice;
        }

        string discStr = "読み込み中";
        // Any language other than Japanese gets the English loading word. The check compares
        // against the enum name "Japanese".
        if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            discStr = "Now loading";
            if(_product != null)
            {
                textBtnPurchase.text = _product.LocalizedPrice;
            }
        }
        string loadingOptionStr = ".";
        float timer = 0;
        // Each pass disables the button and advances the dots: "." becomes "..", then "...", then
        // "...." which is longer than 3 and resets to empty, so the label cycles through "..",
        // "...", "" and ".".
        while(!(_product != null))
        {
            btnPurchase.GetComponent<Button>().enabled = false;
            textBtnPurchase.text = discStr + loadingOptionStr;
            textBtnPurchase.fontSize = 24;
            textBtnPurchase.alignment = TextAnchor.MiddleCenter;
            textBtnPurchase.transform.localPosition = Vector3.zero;
            loadingOptionStr += ".";
            if(loadingOptionStr.Length > 3)
            {
                loadingOptionStr = string.Empty;
            }
            textBtnPurchase.text = discStr + loadingOptionStr;
            textBtnPurchase.fontSize = 24;

            // The timer grows by 0.7 per pass, so the eighth pass reaches 5.6 and exceeds 5. By
            // then seven 0.7-second waits, about 4.9 seconds, have passed.
            timer += 0.7f;
            if(timer > 5)
            {
                // 5秒経っても読み込まれない場合はユーザーに警告
                Transform rootGO = transform.Find("root");
                btnPurchase.gameObject.SetActive(false);
                string discStr2 = "課金アイテムの読み込みに\n失敗しました。アプリを再起動し、\n再度お試し下さい。";
                if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
                {
                    discStr2 = "Failed to load billing item.Please restart the application and try again.";
                }
                _textExplain.text = discStr2;
                _textExplain.fontSize = 25;

                // Builds the quit button at runtime, 116 units above the centre of root. It
                // borrows the font of the TextInkNum child and the sprite of the ink button so it
                // matches the existing buttons.
                GameObject btnAppQuitGO = new GameObject("btnAppQuit");
                btnAppQuitGO.transform.SetParent(rootGO);
                btnAppQuitGO.transform.localScale = Vector3.one;
                btnAppQuitGO.transform.localPosition = Vector3.up * 116;
                GameObject textBtnAppQuitGO = new GameObject("textBtnAppQuit");
                Text textBtnAppQuit = textBtnAppQuitGO.AddComponent<Text>();
                textBtnAppQuitGO.transform.SetParent(btnAppQuitGO.transform);
                textBtnAppQuitGO.transform.localScale = Vector3.one;
                textBtnAppQuitGO.transform.localPosition = Vector3.zero;
                textBtnAppQuit.rectTransform.sizeDelta = new Vector2(400, 40);
                textBtnAppQuit.text = "アプリを閉じる";
                textBtnAppQuit.color = new Color(0, 0, 0, 1f);
                textBtnAppQuit.fontSize = 30;
                textBtnAppQuit.font = _btnUseInk.transform.Find("TextInkNum").GetComponent<Text>().font;
                textBtnAppQuit.alignment = TextAnchor.MiddleCenter;

                Image btnAppQuitImage = btnAppQuitGO.AddComponent<Image>();
                btnAppQuitImage.sprite = _btnUseInk.GetComponent<Image>().sprite;
                btnAppQuitImage.type = Image.Type.Sliced;
                btnAppQuitImage.rectTransform.sizeDelta = new Vector2(340, 80);
                Button btnAppQuitButtonCom = btnAppQuitGO.AddComponent<Button>();
                btnAppQuitButtonCom.onClick.AddListener(() =>
                        {
                        Debug.Log("btnAppQuit.onClick");
                        Application.Quit();
                        }
                );

                // The coroutine ends here and leaves the failure message and quit button in place,
                // with the purchase button hidden.
                yield break;
            }
            yield return new WaitForSeconds(0.7f);
            // 読み込まれたら、はじめから表示し直す
            if(UM_InAppPurchaseManager.InAppProducts.Exists(p => p.id == ("premiumGallery" + galleryNum)))
            {
                StartCoroutine(InitFunc());
                yield break;
            }
        }
    }

    /// <summary>
    /// Returns null until InitFunc has found a matching product.
    /// </summary>
    public UM_InAppProduct GetProductFUnc()
    {
        return _product;
    }

    /// <summary>
    /// Only activates the blocking background; nothing in this class hides it again.
    /// </summary>
    public void EnableBlockBGFunc()
    {
        _blockBGGO.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Both the ink and close buttons hide this dialog, so any loading loop still running stops
    /// here.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }
}
