/*
 * Whenever the language is not Japanese, swaps the game clear text image for its English sprite
 * and resizes the image to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameClearLocalization : MonoBehaviour {
    [SerializeField] private Image _txtGameClear;

    private void Start() {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
            _txtGameClear.sprite = Resources.Load<Sprite>("english/game/txtGameClear");
            _txtGameClear.SetNativeSize();
        }
    }
}
