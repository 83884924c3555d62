/*
 * A logout notice dialog that its close button hides. ShowDialogLogoutFunc activates it and sets a
 * Japanese message, which is replaced with English when the language is not Japanese.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogLogout : MonoBehaviour {

    [SerializeField]
    private Button _btnClose;
    [SerializeField]
    private Text _textExplain;

	// Use this for initialization
	void Start () {

        this._btnClose.onClick.AddListener(() => { this.gameObject.SetActive(false); });
		
	}

    public void ShowDialogLogoutFunc()
    {
        this.gameObject.SetActive(true);
        // The Japanese text is set first, so the English branch only has to overwrite it.
        this._textExplain.text = "ログアウトしました。";


				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
            this._textExplain.text = "Logged out.";
        }
        
    }

}
