/*
 * Forwards each click to NurieManager.WhiteCheckFunc, then plays the click sound through the
 * SoundManager found by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnWhiteCheck : MonoBehaviour {
    [SerializeField] private NurieManager _nurieManager;

    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(WhiteCheckFunc);
    }

    private void WhiteCheckFunc() {
        _nurieManager.WhiteCheckFunc();

        // SoundManager
        GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(gameObject);
    }
}
