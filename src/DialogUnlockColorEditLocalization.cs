/*
 * Localizes the explanation image, the ink background image and two button labels on every enable.
 * The sprites found in Awake are kept as the Japanese set and restored when the language is
 * Japanese.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUnlockColorEditLocalization : MonoBehaviour {
	[SerializeField]
	Text _textBtnUse;
	[SerializeField]
	Text _textBtnClose;
	[SerializeField]
	Image _imageExplain;
	[SerializeField]
	Image _imageInkBG;


	Sprite _spriteExplainJP;
	Sprite _spriteInkBGJP;


	void Awake () {
			_spriteExplainJP = _imageExplain.sprite;
			_spriteInkBGJP = _imageInkBG.sprite;
	}

	void OnEnable () {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
			// The English sprites are loaded from Resources on each enable. SetNativeSize then
			// resizes each image to match the loaded sprite.
			_imageExplain.sprite = Resources.Load<Sprite>("english/dialog/unlockColorEdit/explain1");
			_imageExplain.SetNativeSize();
			_imageInkBG.sprite = Resources.Load<Sprite>("english/dialog/unlockColorEdit/inkBg");
			_imageInkBG.SetNativeSize();
			_textBtnUse.text = "Use";
			_textBtnClose.text = "Close";

		} else {
			
			_imageExplain.sprite = _spriteExplainJP;
			_imageExplain.SetNativeSize();
			_imageInkBG.sprite = _spriteInkBGJP;
			_imageInkBG.SetNativeSize();
			_textBtnUse.text = "つかう";
			_textBtnClose.text = "とじる";

		}
	}
}
