/*
 * Whenever the stored language is anything other than Japanese, swaps the camera-roll button image
 * for an English sprite and resizes the image to fit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrowseModeLocalization : MonoBehaviour {
    [SerializeField] private Image _btnCamRoll;

    private void Start() {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
            _btnCamRoll.sprite = Resources.Load<Sprite>("english/game/btn/btnCamRoll");
            _btnCamRoll.SetNativeSize();
        }
    }

    private void Update() {
        
    }
}
