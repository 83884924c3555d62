/*
 * In Awake, clears StatusManager's IsSpecialGallery and IsPremiumGallery flags so the tutorial
 * runs in normal gallery mode.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレゼント(チュートリアル)をあげるクラス
/// </summary>
public class TutorialManager : MonoBehaviour
{

    private void Awake() {

        // チュートリアルで猫幕が行くのを防ぐ
        StatusManager.IsSpecialGallery=false;

        //通常ギャラリフラグ
        StatusManager.IsPremiumGallery=false;
    }

}
