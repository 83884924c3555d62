/*
 * Adds a Button at start; its click opens the setting dialog through the assigned DialogManager
 * and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSetting : MonoBehaviour {

    [SerializeField] private DialogManager _dialogManager;

    private void Start() {
        Button button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(() => {
            _dialogManager.ShowSettingDialogFunc();

            // SoundManager
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
        });
    }
}
