/*
 * Shows a panel with the number of unpainted areas and blocks touching picture pieces while it is
 * open; the back button reopens touch, hides the panel and stops the blinking outlines through
 * NurieLineManager. Start hides the panel, and ShowWhiteCheckFunc opens it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NurieWhiteCheckManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _whiteCheckDspRootGO;
    [SerializeField]
    private Text _whiteBlockCntText;

    [SerializeField]
    private Button _btnWhiteCheckBack;

    private NurieManager _nurieManager;
    private NurieLineManager _nurieLineManager;
    private Font _defFont;

	// Use this for initialization
	void Start () {

        _nurieManager = GetComponent<NurieManager>();

        _nurieLineManager = GetComponent<NurieLineManager>();

        _btnWhiteCheckBack.onClick.AddListener(() =>
        {
            NurieManager.IsCanTouchBlockParts = true;
            _whiteCheckDspRootGO.SetActive(false);
            _nurieLineManager.HideLineWhiteBlockPartsWakuFunc();
        });

        _whiteCheckDspRootGO.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowWhiteCheckFunc(int whiteBlockCnt)
    {

        _nurieManager = GetComponent<NurieManager>();

        _whiteCheckDspRootGO.SetActive(true);
        // Stays false until the back button's listener sets it true again.
        NurieManager.IsCanTouchBlockParts = false;
        _whiteBlockCntText.text = "塗り残しがZ" + whiteBlockCnt + "箇所あります";
        // Any language other than Japanese switches to an OS dynamic font and English text, and
        // moves the label to y = -264.
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            if (!_defFont)
            {
                _defFont = Font.CreateDynamicFontFromOSFont("defFont", 24);
            }
            _whiteBlockCntText.font = _defFont;

            _whiteBlockCntText.text = "There are " +whiteBlockCnt+" unpainted areas.";

            _whiteBlockCntText.transform.localPosition = new Vector3(_whiteBlockCntText.transform.localPosition.x, -264, _whiteBlockCntText.transform.localPosition.z);
        }
    }
}
