/*
 * Whenever the language is not Japanese, swaps the hint-mode back button image for its English
 * sprite and resizes the image to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHintModeLocalizatoin : MonoBehaviour {
    [SerializeField] private Image _btnBackHint;

    private void Start() {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
            _btnBackHint.sprite = Resources.Load<Sprite>("english/game/btn/btnBackHint");
            _btnBackHint.SetNativeSize();
        }
    }
}
