/*
 * Toggles a hint overlay on the coloring screen and fills in its count labels. Start finds the
 * sibling managers on the "NurieManager" object and hides the overlay, the remaining-white dialog
 * and the gray background. The back button and outside callers share the ChangeHintModeFunc
 * toggle, which refreshes the same-color count from the judge manager and passes the judge's
 * white-block result to the line manager. ShowWhiteCheckFunc only writes a count it is given. For
 * non-Japanese languages both labels get English text, an OS font and a lower position.
 */
using UnityEngine;
using UnityEngine.UI;

public class NurieHintCntManager : MonoBehaviour {

	NurieManager _nurieManager;
	NurieJudegeManager _judeManager;
	NurieLineManager _nurieLineManager;
	NuriePutColorManager _nuriePutColorManager;
	const int maxHintCountNum = 10; // お手本のたての横の最大数
	[SerializeField] private GameObject _hintDspRootGO, _gameBgGray;
	[SerializeField] private Text _hintCntText, _whiteBlockCntText;
	[SerializeField] private Button _btnBack;
	[SerializeField] private GameObject _dialogRemainWhite;
	/// <summary>
	/// Starts false in Start and is flipped on every ChangeHintModeFunc call, so an even number of
	/// calls returns to normal mode.
	/// </summary>
	private bool _isHintMode;

	void Start () {
		_nurieManager = GameObject.Find("NurieManager").GetComponent<NurieManager>();
		_judeManager = GameObject.Find("NurieManager").GetComponent<NurieJudegeManager>();
		_nurieLineManager = GameObject.Find("NurieManager").GetComponent<NurieLineManager>();
		_nuriePutColorManager = GameObject.Find("NurieManager").GetComponent<NuriePutColorManager>();
		_btnBack.onClick.AddListener (delegate () {
			ChangeHintModeFunc();

			// Runs after the toggle, so any outlines that ChangeHintModeFunc has just shown are
			// hidden again.
			_nurieLineManager.HideLineWhiteBlockPartsWakuFunc();

			GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(this.gameObject);
		});
		_isHintMode = false;
		_dialogRemainWhite.SetActive(false);
		_hintDspRootGO.SetActive(false);
		_gameBgGray.SetActive(false);
	}
	public void Init () {
	}
	public void ChangeHintModeFunc () {
		_isHintMode = !_isHintMode;
		// The gray background follows the hint flag only when the default fill color exactly
		// equals Color.gray (0.5, 0.5, 0.5, 1); otherwise it keeps its current state.
		if (_nuriePutColorManager.GetDefaultColorFunc() == Color.gray) {
			_gameBgGray.SetActive(_isHintMode);
		}
		
		_nurieManager.WhiteCheckFunc();
		_nurieManager.ResetBlinkFunc();

		_hintDspRootGO.SetActive (_isHintMode);
		// The judge manager receives the new flag and returns the total that is shown in the
		// label.
		int sameColorCntTotal = _judeManager.JudgeHintFunc (_isHintMode);
		_hintCntText.text = "同じ色がZ" + sameColorCntTotal + "箇所隣合っています";

		// StatusManager.LanguageStr is compared with the enum name "Japanese", so any other stored
		// value selects the English text.
		if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
			_hintCntText.font = Font.CreateDynamicFontFromOSFont("defFont", 24);
			_hintCntText.text = "The same color is next to " + sameColorCntTotal + " places.";
			// Only y changes, to -225; x and z are kept.
			_hintCntText.transform.localPosition = new Vector3(_hintCntText.transform.localPosition.x, -225, _hintCntText.transform.localPosition.z);
		}

		if (!_judeManager) {
			_judeManager = GetComponent<NurieJudegeManager>();
		}
		// The judge's white-block check result is passed straight to the line manager to draw
		// outlines.
		_nurieLineManager.ShowWhiteBlockPartsWakuFunc (_judeManager.CheckWhiteBlockFunc());
	}

	public bool GetHintModeFunc () {
		return _isHintMode;
	}
	public void ShowWhiteCheckFunc (int whiteBlockCnt) {
		_whiteBlockCntText.text = "塗り残しがZ" + whiteBlockCnt + "箇所あります";
		if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
			_whiteBlockCntText.font = Font.CreateDynamicFontFromOSFont("defFont", 24);
			_whiteBlockCntText.text = "There are " + whiteBlockCnt + " unpainted areas.";
			// English text moves this label to y = -264, below the hint label's -225.
			_whiteBlockCntText.transform.localPosition = new Vector3(_whiteBlockCntText.transform.localPosition.x, -264, _whiteBlockCntText.transform.localPosition.z);
		}
	}
}
