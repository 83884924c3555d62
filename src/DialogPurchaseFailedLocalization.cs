/*
 * Localizes the purchase-failure dialog at start for any language other than Japanese: the close
 * button gets the English sprite at native size, and the explanation text becomes an English
 * message.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogPurchaseFailedLocalization : MonoBehaviour
{
    [SerializeField]
    private Image _btnClose;

    [SerializeField]
    private Text _txtExplainCacheClear;

    void Start()
    {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            _btnClose.sprite = Resources.Load<Sprite>("english/dialog/clear/btn/btnClose");
            _btnClose.SetNativeSize();
            _txtExplainCacheClear.text = "Purchase failure.";
        }
    }
}
