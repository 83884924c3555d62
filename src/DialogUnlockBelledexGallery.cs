/*
 * A dialog canvas that binds to Main Camera if that object is present, destroys itself when the
 * close button is pressed, and scales its content in from zero each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

///<summary>
/// スミっコギャラリー開放ダイアログ表示
///</summary>
public class DialogUnlockBelledexGallery : MonoBehaviour
{
    [SerializeField]
    private Button _btnClose;
    [SerializeField]
    private GameObject _animeRoot;

    void Start()
    {
        GameObject CameraMainGO = GameObject.Find("Main Camera");
        Canvas canvasComp = this.gameObject.GetComponent<Canvas>();
        if (CameraMainGO)
        {
            canvasComp.worldCamera = CameraMainGO.GetComponent<Camera>();
            canvasComp.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.428f;
        }

        _btnClose.onClick.AddListener(()=>
        {
            Destroy(gameObject);
        });
    }

    void OnEnable()
    {
        // Resetting to zero before the tween makes every enable replay the same pop: a 0.25 second
        // delay, then 0.75 seconds with OutBack.
        _animeRoot.transform.localScale = Vector3.zero;
        _animeRoot.transform.DOScale(1f,0.75f)
                            .SetEase(Ease.OutBack)
                            .SetDelay(0.25f);

    }
}
