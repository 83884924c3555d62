/*
 * A settings dialog with toggle buttons for sound effects, music and push notifications. Start
 * finds the managers by object name, sets the SE and BGM labels from DataManager's stored flags,
 * and wires the buttons. Each toggle asks a manager to change the setting, then flips its own
 * label by checking whether the label contains ON. OnEnable rebuilds the push label from
 * DataManager each time the dialog is shown, in Japanese or English. The push handler wired in
 * Start relies on the _textCompBtnPush and _pushStr values set there.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogTitleSetting : MonoBehaviour {

    /// <summary>
    /// SEのON/OFFボタン
    /// </summary>
    [SerializeField]
    private Button _btnSE;
    /// <summary>
    /// BGMのON/OFFボタン
    /// </summary>
    [SerializeField]
    private Button _btnBGM;
    /// <summary>
    /// プッシュ通知のON/OFFボタン
    /// </summary>
    [SerializeField]
    private Button _btnPush;
    /// <summary>
    /// Not serialized; Start looks it up under root/btnClose, so that child must exist.
    /// </summary>
    private Button _btnClose;
    [SerializeField]
    private Button _btnRestore;

    private SoundManager _soundManager;
    private DataManager _dataManager;
    private NiftyNCMBManager _niftyNCMBManager;


    /// <summary>
    /// 背景のパネル
    /// </summary>
    [SerializeField]
    private Image _imgBG;

    /// <summary>
    /// The push button's label prefix, set in OnEnable; the push click handler appends the ON or
    /// OFF part to it.
    /// </summary>
    private string _pushStr;

    private Text _textCompBtnPush;


    // Use this for initialization
    void Start () {

        this._btnClose = this.transform.Find("root/btnClose").GetComponent<Button> ();
        this._btnClose.onClick.AddListener (() => {
            this.gameObject.SetActive (false);
        });

        // If a root/btnInquiry child exists, its x position is moved to 0 and its y and z are
        // kept.
        Transform inquiryTran = this.transform.Find("root/btnInquiry");
        if (inquiryTran)
        {
            inquiryTran.transform.localPosition = new Vector3(0f, inquiryTran.transform.localPosition.y, inquiryTran.transform.localPosition.z);
        }


        // The restore button is hidden once, in Start.
        this._btnRestore.gameObject.SetActive(false);


        this._dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        this._soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        this._niftyNCMBManager = GameObject.Find("NiftyNCMBManager").GetComponent<NiftyNCMBManager>();

        Text textCompBtnSE = this._btnSE.transform.Find("Text").GetComponent<Text>();
        // A stored value of 1 shows ON; any other value shows OFF.
        if (this._dataManager.GetIsPlaySEFunc() == 1)
        {
            textCompBtnSE.text = "SE                ON";
        }
        else
        {
            textCompBtnSE.text = "SE                OFF";
        }
        this._btnSE.onClick.AddListener(() =>
        {

            // After SetIsSEFunc the label is flipped from its own current text rather than reread
            // from DataManager.
            this._soundManager.SetIsSEFunc();

            // Any label containing uppercase ON becomes OFF, and anything else becomes ON. The
            // check works because OFF has no ON in it and is case-sensitive.
            if (textCompBtnSE.text.IndexOf("ON") != -1)
            {
                textCompBtnSE.text = "SE          OFF";
            }
            else
            {
                textCompBtnSE.text = "SE          ON";
            }

        });


        Text textCompBtnBGM = this._btnBGM.transform.Find("Text").GetComponent<Text>();
        if (this._dataManager.GetIsPlayBGMFunc() == 1)
        {
            textCompBtnBGM.text = "BGM          ON";
        }
        else
        {
            textCompBtnBGM.text = "BGM          OFF";
        }
        this._btnBGM.onClick.AddListener(() =>
        {

            this._soundManager.SetIsBGMFunc();

            // Same text-based flip as SE, with the BGM prefix.
            if (textCompBtnBGM.text.IndexOf("ON") != -1)
            {
                textCompBtnBGM.text = "BGM          OFF";
            }
            else
            {
                textCompBtnBGM.text = "BGM          ON";
            }

        });

        this._btnPush.onClick.AddListener(() =>
        {
            // The new value is the inverse of DataManager's current push flag, and
            // NiftyNCMBManager is asked to apply it.
            bool setVal = !this._dataManager.GetUsePushFunc();

            this._niftyNCMBManager.SetPushNotificationFunc(setVal);

            // As with SE and BGM, the label flips by its text. The prefix comes from _pushStr, so
            // the language chosen in OnEnable is kept.
            if (this._textCompBtnPush.text.IndexOf("ON") != -1)
            {
                this._textCompBtnPush.text = this._pushStr + "        OFF";
            }
            else
            {
                this._textCompBtnPush.text = this._pushStr + "        ON";
            }

        });


    }

    /// <summary>
    /// OnEnable runs before Start on the first activation, so _textCompBtnPush and _pushStr exist
    /// before the push handler can be clicked.
    /// </summary>
    private void OnEnable()
    {

        // DataManager is looked up here as well because OnEnable runs before Start assigns it.
        this._dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        this._textCompBtnPush = this._btnPush.transform.Find("Text").GetComponent<Text>();
        this._pushStr = "通知";
        string pushStateStr = "        ON";

				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
						this._pushStr = "Notification";
				}


        // For example, English with push off gives Notification followed by the spaced OFF.
        if (!this._dataManager.GetUsePushFunc())
        {
            pushStateStr = "        OFF";
        }

        this._textCompBtnPush.text = this._pushStr + pushStateStr;
    }

}
