/*
 * For any language other than Japanese, swaps the pinch explanation image for the English sprite
 * from Resources and resizes it to the sprite's native size.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogPinchLocalization : MonoBehaviour
{
    [SerializeField]
    private Image _imgPinch;

    void Start()
    {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
        {
            _imgPinch.sprite = Resources.Load<Sprite>("english/game/dialog/imgPinchExplain");
            _imgPinch.SetNativeSize();
        }
    }
}
