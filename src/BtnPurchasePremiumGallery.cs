/*
 * Replaces the purchase button inside the premium gallery unlock dialog with a copy of this
 * button. SetParentForDialogFunc saves the old button's local position and destroys it. It then
 * clones this GameObject under the dialog root, gives the clone the same name and position, and
 * restyles its Text child. Start is empty, so the method must be called from elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnPurchasePremiumGallery : MonoBehaviour
{
    private void Start()
    {
    }

    /// <summary>
    /// ダイアログ内ボタン配置メソッド
    /// </summary>
    public void SetParentForDialogFunc()
    {
        GameObject dialog = GameObject.Find("DialogUnLockPremiumGallery/root");

        GameObject existBtnPurchase = GameObject.Find("DialogUnLockPremiumGallery/root/btnPurchase");

        // 既存のオブジェクト削除
        Vector3 pos = existBtnPurchase.transform.localPosition;
        // The position is read before Destroy, which removes the object at the end of the frame.
        Destroy(existBtnPurchase);

        // 複製して親を変更
        GameObject btn = Instantiate(this.gameObject);
        btn.transform.SetParent(dialog.transform);
        // The clone takes the name btnPurchase, so a later call finds and replaces it the same
        // way.
        btn.name = "btnPurchase";

        // 子要素取得
        Transform t_btnNextGallery = btn.transform.Find("Text");

        // 位置調整
        btn.transform.localPosition = pos;
        // SetParent keeps world scale by default, so the local scale is reset to one.
        btn.transform.localScale = Vector3.one;

        // 子要素設定
        string nextGalleryName = string.Empty;
        string nextGalleryMessage = string.Empty;

 
        // nextGalleryName is string.Empty rather than null, so this block runs and sets the label
        // to nextGalleryMessage, which is also empty.
        if(nextGalleryName != null) {
       
            t_btnNextGallery.transform.SetParent(btn.transform);
            t_btnNextGallery.GetComponent<Text>().text = nextGalleryMessage;
            t_btnNextGallery.GetComponent<Text>().fontSize = 32;
            t_btnNextGallery.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
            t_btnNextGallery.transform.localPosition = new Vector2(-10 , 2);
            t_btnNextGallery.transform.localScale = Vector3.one;
        }
    }

}
