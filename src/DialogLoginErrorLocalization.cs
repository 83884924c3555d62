/*
 * When the language is not Japanese, Start swaps the close button to the English sprite once and
 * resizes the Image to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLoginErrorLocalization : MonoBehaviour {

	[SerializeField] private Image _btnClose;
	
	// Use this for initialization
	void Start () {
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
			_btnClose.sprite = Resources.Load<Sprite>("english/dialog/btnClose");
			_btnClose.SetNativeSize();
		}
	}
	
}
