/*
 * When the stored language is not Japanese, swaps the undo, reset-position and hint button images
 * for English sprites loaded from Resources and resizes each to its sprite's native size. In
 * Japanese, the scene's own images are kept.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLocalization : MonoBehaviour {
    [SerializeField] private Image _btnUndo;
    [SerializeField] private Image _btnResetPosition;
    [SerializeField] private Image _btnHint;
	
	private void Start () {
        if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString()) {
            _btnUndo.sprite = Resources.Load<Sprite>("english/game/btn/btnUndo");
            _btnUndo.SetNativeSize();

            _btnResetPosition.sprite = Resources.Load<Sprite>("english/game/btn/btnResetPostion");
            _btnResetPosition.SetNativeSize();

            _btnHint.sprite = Resources.Load<Sprite>("english/game/btn/btnHint");
            _btnHint.SetNativeSize();
        }
	}	
}
