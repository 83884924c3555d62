/*
 * Swaps the no-ads explanation dialog to English whenever the stored language is anything but
 * Japanese. Both button images are loaded from the english resources folder and resized to their
 * sprites, and the explanation text is replaced and moved. Japanese keeps the scene's own art and
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogNoAdsExplainLocalization : MonoBehaviour {

    [SerializeField] UnityEngine.UI.Image _btnYes;
    [SerializeField] UnityEngine.UI.Image _btnNo;
    [SerializeField] UnityEngine.UI.Text _txtExplainCacheClear;

    void Start()
    {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            _btnYes.sprite = Resources.Load<Sprite>("english" + "/dialog/btnPurchase");
            _btnYes.SetNativeSize();

            _btnNo.sprite = Resources.Load<Sprite>("english" + "/dialog/btnNo");
            _btnNo.SetNativeSize();

            _txtExplainCacheClear.transform.localPosition = Vector3.up * 60;
            _txtExplainCacheClear.text = "Hide banner ads and full screen ads.In addition, you can receive it when you see a video advertisementThe rainbow color ink increases from one to three.";
        }
    }

    void Update()
    {

    }
}
