/*
 * Loads the configured target scene on click, after logging a change_scene analytics event with
 * both scene names and the current ink total and recording old and new scene in StatusManager.
 * Clicked from the Title scene, it also resets the gallery and debug flags and then sets them from
 * substrings of this GameObject's name. A button named btnBack swaps to a premium sprite when the
 * premium gallery flag is set.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtnChangeScene : MonoBehaviour
{
    [SerializeField]
    private Button _button;
    [SerializeField]
    string _nowScene;
    [SerializeField]
    string _gotoScene;

    /// <summary>
    /// Channels are given as 0–255 values divided by 255 to fit Unity's 0–1 color range.
    /// </summary>
    Color _normalColor = new Color(72.0f / 255.0f, 52.0f / 255.0f, 44.0f / 255.0f);
    Color _premiumColor = new Color(195.0f / 255.0f, 192 / 255.0f, 63.0f / 255.0f);
    
    // Use this for initialization
    void Start()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnClickFunc);

        if (gameObject.name == "btnBack")
        {
            var image = GetComponent<Image>();
            if (StatusManager.IsPremiumGallery)
            {
                image.sprite = Resources.Load<Sprite>("Common/btn/btnBackPremium");
            }
        }
    }



    // Update is called once per frame
    void Update()
    {

    }

    void OnClickFunc()
    {
        if (StatusManager.NowScene == "Title")
        {
            // Each name check is independent, so a name like btnStart2DEBUG sets both IsDebugDsp
            // and IsSpecialGallery.
            if (gameObject.name.IndexOf("DEBUG") != -1)
            {
                StatusManager.IsDebugDsp = true;
            }
            else
            {
                StatusManager.IsDebugDsp = false;
            }

            // All four gallery flags are cleared first so none carries over from an earlier click;
            // only those whose substring appears in the name are set again.
            StatusManager.IsSpecialGallery = false;
            StatusManager.IsPremiumGallery = false;
            StatusManager.IsCaldevanGallery = false;
            StatusManager.IsBelledexGallery = false;
            if (gameObject.name.IndexOf("Start2") != -1)
            {
                StatusManager.IsSpecialGallery = true;
            }
            if (gameObject.name.IndexOf("StartPremium") != -1)
            {
                StatusManager.IsPremiumGallery = true;
            }
            if (gameObject.name.IndexOf("CaldevanGallery") != -1)
            {
                StatusManager.IsCaldevanGallery = true;
            }
            if (gameObject.name.IndexOf("BelledexGallery") != -1)
            {
                StatusManager.IsBelledexGallery = true;
            }

            StatusManager.IsDebugReadContactTxt = false;
            if (gameObject.name.IndexOf("DevText") != -1)
            {
                StatusManager.IsDebugReadContactTxt = true;
            }
        }


        DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        AllAnalyticsManager allAnalyticsManager = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
        var parameters = new Dictionary<string, string>();
        parameters.Add("old_scene", _nowScene);
        parameters.Add("new_scene", _gotoScene);
        parameters.Add("has_ink", dataManager.GetTotalInkNumFunc().ToString());
        allAnalyticsManager.CustomEventFunc("change_scene", parameters);

        // StatusManager's scene names are updated before LoadScene is called.
        StatusManager.OldScene = _nowScene;
        StatusManager.NowScene = _gotoScene;
        UnityEngine.SceneManagement.SceneManager.LoadScene(_gotoScene);
        // The click sound is requested after the scene load, passing this button's GameObject.
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
    }
}
