/*
 * On each enable, sets every label of the title settings dialog, from the title to restore:
 * English literals when the language is not Japanese, Japanese literals otherwise. Both branches
 * write the same eight fields, so no text carries over from a previous language, and nothing is
 * cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using NCMB;

public class DialogTitleSettingLocalization : MonoBehaviour {

		[SerializeField]
		private Text _textTitle;
		[SerializeField]
    private Text _textAccount;
		[SerializeField]
    private Text _textTermsOfUse;
		[SerializeField]
    private Text _textPrivacyPolicy;
		[SerializeField]
    private Text _textCacheClear;
		[SerializeField]
    private Text _textReview;
		[SerializeField]
    private Text _textInquiry;
		[SerializeField]
    private Text _textRestore;
    
	  private void OnEnable()
    {

				// As in the other localization scripts, any LanguageStr other than the Japanese
				// enum name selects English, including an empty one.
				if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()){
            this._textTitle.text = "Setting";
            this._textAccount.text = "Account(Login)";
            this._textCacheClear.text = "Delete Cache Data";
            this._textTermsOfUse.text = "Terms of Use";
            this._textPrivacyPolicy.text = "Privacy Policy";
            this._textReview.text = "Review";
            this._textInquiry.text = "Inquiry";
            this._textRestore.text = "Restore";
				}else{
            this._textTitle.text = "設定";
            this._textAccount.text = "アカウント(ログイン)";
            this._textCacheClear.text = "キャッシュ削除";
            this._textTermsOfUse.text = "利用規約";
            this._textPrivacyPolicy.text = "プライバシーポリシー";
            this._textReview.text = "評価";
            this._textInquiry.text = "お問い合わせ";
            this._textRestore.text = "リストア";
				}
    }

}
