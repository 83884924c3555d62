/*
 * Adds a Button at start. A click re-enables touching block parts, resumes play-time counting on
 * the NurieManager found by name, hides the parent dialog and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnDialogClose : MonoBehaviour {
    private void Start() {
        Button button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(DialogClose);
    }

    private void DialogClose() {
        NurieManager.IsCanTouchBlockParts = true;
        GameObject.Find("NurieManager").GetComponent<NurieManager>().IsCountPlayTime = true;
        transform.parent.gameObject.SetActive(false);

        // SoundManager
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
    }
}
