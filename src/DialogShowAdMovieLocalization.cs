/*
 * When the language is not Japanese, Start once replaces the Yes and No button sprites with
 * English ones from Resources, resizes them and sets the English explanation. In Japanese the
 * scene's content is kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogShowAdMovieLocalization : MonoBehaviour {

	[SerializeField] private Image _btnYes;
	[SerializeField] private Image _btnNo;
	[SerializeField] private Text _txtExplain;

	// Use this for initialization
	void Start () {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
			_btnYes.sprite = Resources.Load<Sprite>("english/dialog/btnYes");
			_btnYes.SetNativeSize();
			_btnNo.sprite = Resources.Load<Sprite>("english/dialog/btnNo");
			_btnNo.SetNativeSize();
			_txtExplain.text = "To those who saw video ads\n\"Rainbow color ink\" gift";
		}
	}
	
}
