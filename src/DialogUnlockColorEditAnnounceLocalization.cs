/*
 * Swaps the dialog's title image, explanation images and close label by language. Awake keeps the
 * sprites already set on the Image components. Start loads English sprites from Resources when the
 * language is not Japanese, and puts the kept sprites back otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUnLockColorEditAnnounceLocalization : MonoBehaviour {
	[SerializeField]
	Image _imageTitle;
	[SerializeField]
	Image _imageExplain1;
	[SerializeField]
	Image _imageExplain2;
	[SerializeField]
	Text _textBtnClose;
		
	Sprite _spriteTitle;
	Sprite _spriteExplain1JP;
	Sprite _spriteExplain2JP;


	void Awake () {
		_spriteTitle = _imageTitle.sprite;
		_spriteExplain1JP = _imageExplain1.sprite;
		_spriteExplain2JP = _imageExplain2.sprite;

	}

	// Use this for initialization
	void Start () {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
			// Resources.Load returns null when no sprite exists at the path under a Resources
			// folder. SetNativeSize after each swap resizes the image to the new sprite's own
			// dimensions.
			_imageTitle.sprite = Resources.Load<Sprite>("english/dialog/colorEditAnnounce/titleText");
			_imageTitle.SetNativeSize ();
			_imageExplain1.sprite = Resources.Load<Sprite>("english/dialog/colorEditAnnounce/explain1");
			_imageExplain1.SetNativeSize ();
			_imageExplain2.sprite = Resources.Load<Sprite>("english/dialog/colorEditAnnounce/explain2");
			_imageExplain2.SetNativeSize ();
			_textBtnClose.text = "Close";
		} else {
			_imageTitle.sprite = _spriteTitle;
			_imageTitle.SetNativeSize ();
			_imageExplain1.sprite = _spriteExplain1JP;
			_imageExplain1.SetNativeSize ();
			_imageExplain2.sprite = _spriteExplain2JP;
			_imageExplain2.SetNativeSize ();
			_textBtnClose.text = "とじる";

		}
	}
}
