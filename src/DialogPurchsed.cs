/*
 * Sets the purchased-notice message to Japanese or English from StatusManager.LanguageStr each
 * time the dialog is enabled, and its close button deactivates the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogPurchsed : MonoBehaviour
{
    [SerializeField]
    Text _textExplain;
    [SerializeField]
    Button _btnClose;

    void OnEnable()
    {
        // Every language other than Japanese gets the English text.
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            _textExplain.text = "Already purchased. Restore it.";
        }
        else
        {
            _textExplain.text = "既に購入済みのため、復元します。";
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        _btnClose.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

    }
}
