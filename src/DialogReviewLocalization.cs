/*
 * When the language is not Japanese, swaps the review dialog's title and button images for English
 * sprites loaded from Resources. In Japanese the authored sprites stay.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogReviewLocalization : MonoBehaviour
{

		[SerializeField]
		private Image _txtReview;
		[SerializeField]
		private Image _btnYes;
		[SerializeField]
		private Image _btnNo;

    // Use this for initialization
    void Start()
    {

				// The language is checked only once, in Start, so a language change while this
				// object exists is not picked up. SetNativeSize resizes each image to match its
				// new sprite.
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
						this._txtReview.sprite = Resources.Load<Sprite>("english/dialog/review/txtReview");
						this._txtReview.SetNativeSize();
						
						this._btnYes.sprite = Resources.Load<Sprite>("english/dialog/review/btn/btnYes");
						this._btnYes.SetNativeSize();

						this._btnNo.sprite = Resources.Load<Sprite>("english/dialog/review/btn/btnNo");
						this._btnNo.SetNativeSize();
				}

    }
}
