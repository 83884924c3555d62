/*
 * A restore-complete dialog. Start wires the close button to hide it. Each OnEnable chooses
 * English strings or the Japanese originals cached in Awake, so a language change between showings
 * appears the next time the dialog opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogRestoreEnd : MonoBehaviour
{

		[SerializeField]
		private Text _textExplain;
		[SerializeField]
		private Text _textBtnClose;
		[SerializeField]
		private Button _btnClose;

		private string _textExplainJP;
		private string _textBtnCloseJP;

		private void Awake(){
				this._textExplainJP = this._textExplain.text;
				this._textBtnCloseJP = this._textBtnClose.text;
		}

    private void Start()
    {
        this._btnClose.onClick.AddListener(() => { this.gameObject.SetActive(false); });
    }


    private void OnEnable()
    {
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
						this._textExplain.text = "Restored.";
						this._textBtnClose.text = "Close";
				}else{
						// Restoring the cached text undoes any English written on an earlier
						// showing.
						this._textExplain.text = this._textExplainJP;
						this._textBtnClose.text = this._textBtnCloseJP;
				}
    }

}
