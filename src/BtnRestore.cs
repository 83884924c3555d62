/*
 * The button asks UM_InAppPurchaseManager to restore purchases. RestoreStartFunc and
 * RestoreEndFunc are public so other code can call them around the restore: _blockBG is shown
 * between the two calls, and only a successful end shows the completion dialog.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リストアのダイアログボタン
/// </summary>
public class BtnRestore : MonoBehaviour
{
    // リストア完了ダイアログ
    [SerializeField]
    private GameObject _dialogResotre;

    [SerializeField]
    private GameObject _blockBG;

    void OnEnable()
    {
        _dialogResotre.SetActive(false);
    }


    void Start()
    {
        // アクティブ
        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            UM_InAppPurchaseManager.Client.RestorePurchases();
        });
    }


    // リストア開始
    public void RestoreStartFunc()
    {
        Debug.LogWarning("RestoreStartFunc");
        _blockBG.SetActive(true);
    }

    // リストア完了
    public void RestoreEndFunc(bool success)
    {
        Debug.LogWarning("RestoreEndFunc success : "+ success);
        _blockBG.SetActive(false);

        if(success)
        {
            _dialogResotre.SetActive(true);
            // Hides the object two levels above this button, leaving the completion dialog in its
            // place.
            this.transform.parent.parent.gameObject.SetActive(false);
        }
    }
}
