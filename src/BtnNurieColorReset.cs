/*
 * Button whose click only plays the click sound; the constructor and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnNurieColorReset : MonoBehaviour {

    public BtnNurieColorReset() {
    }

    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(() => {

            // SoundManager
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
        });
    }

    private void Update() {

    }
}
