/*
 * On each enable, swaps the explanation image and close label to English, or restores the Japanese
 * sprite and text saved in Awake. The image is resized to its sprite each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogShortageInkNumLocalization : MonoBehaviour {

	[SerializeField] private Image _imageExplain;
	[SerializeField] private Text _textBtnClose;

	private Sprite _spriteExplainJP;
	private string _strBtnCloseJP;

	void Awake(){
		_spriteExplainJP = _imageExplain.sprite;
		_strBtnCloseJP = _textBtnClose.text;
	}

	void OnEnable(){
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
			_imageExplain.sprite = Resources.Load<Sprite>("english/dialog/inkShortage/explain1");
			_imageExplain.SetNativeSize();
			_textBtnClose.text = "Close";
		}else{
			_imageExplain.sprite = _spriteExplainJP;
			_imageExplain.SetNativeSize();
			_textBtnClose.text = _strBtnCloseJP;
		}
	}
}
