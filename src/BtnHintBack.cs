/*
 * Back button for hint mode: a click logs, calls the same toggle on the assigned
 * NurieHintCntManager that the hint button uses, and plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnHintBack : MonoBehaviour {
    [SerializeField] private NurieHintCntManager _hintCntManager;
    
    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(() => {
            Debug.Log("BtnHintBack");
            _hintCntManager.ChangeHintModeFunc();

            // SoundManager
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
        });
    }
}
