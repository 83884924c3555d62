/*
 * Game clear dialog that destroys its own object when its Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogGameClear : MonoBehaviour {
    private Button _button;

    private void Start() {
        _button = gameObject.GetComponent<Button>();
        _button.onClick.AddListener(OnClickFunc);
    }

    private void Update() {

    }

    public void OnClickFunc() {
        Destroy(gameObject);
    }
}
