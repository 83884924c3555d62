/*
 * On click, shows the no-ads explanation dialog, which Start hides. If the serialized reference is
 * missing at click time, the handler searches for an active object named _dialogNoAdsExplain and
 * does nothing if none is found.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// 広告停止購入ボタン
/// </summary>
public class BtnPurchaseAd : MonoBehaviour
{
    // 広告削除の説明ダイアログ
    [SerializeField]
    private GameObject _dialogNoAdsExplain;

    void Awake()
    {
    }

    void Start()
    {
        _dialogNoAdsExplain.SetActive(false);

        // アクティブ
        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            if(!_dialogNoAdsExplain)
            {
                _dialogNoAdsExplain=GameObject.Find("_dialogNoAdsExplain");
            }
            if(_dialogNoAdsExplain)
            {
                _dialogNoAdsExplain.SetActive(true);
            }
        });

    }
    void Update()
    {
    }
}
