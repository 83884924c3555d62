/*
 * Debug button that starts DebugRestoreClearColorFunc as a coroutine on the NurieManager, so it
 * runs under that component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBlinkLine : MonoBehaviour {
    [SerializeField] private NurieManager _nurieManager;

    private void Start() {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(() => {
            _nurieManager.StartCoroutine(_nurieManager.DebugRestoreClearColorFunc());
        });
    }
}
