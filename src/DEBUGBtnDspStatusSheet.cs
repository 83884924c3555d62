/*
 * Hides the debug status sheet when the scene starts, then shows it again each time the attached
 * Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DEBUG攻略情報を表示するボタンを制御（初期設定で非表示）
/// </summary>
public class DEBUGBtnDspStatusSheet : MonoBehaviour
{
    [SerializeField] GameObject _debugStatusSheetGO;

    void Start()
    {
        // Hidden on start so the sheet appears only after a click.
        _debugStatusSheetGO.SetActive(false);

        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            _debugStatusSheetGO.SetActive(true);
        });
    }

    void Update()
    {

    }
}
