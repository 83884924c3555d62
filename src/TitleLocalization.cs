/*
 * When StatusManager.LanguageStr is not Japanese, replaces the title screen's button and
 * background sprites with versions loaded from english/title in Resources; in Japanese the sprites
 * set in the Inspector stay. Any non-Japanese language gets the English art, and every serialized
 * Image must be assigned for that branch to finish.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトル画面の多言語化処理
/// 【一覧】
/// buttonDaily
/// buttonStart
/// buttonStart2
/// buttonPremiumStart
/// buttonTutorial
/// buttonRecommend
/// headerPromotion
/// buttonCacheClear
/// </summary>
public class TitleLocalization : MonoBehaviour
{
    [SerializeField]
    private Image _btnStart;
    [SerializeField]
    private Image _btnStart2;
    [SerializeField]
    private Image _btnPremiumStart;
    [SerializeField]
    private Image _btnTutorial;
    [SerializeField]
    private Image _btnRecommend;
    [SerializeField]
    private Image _btnCacheClear;
    [SerializeField]
    private Image _titleBG;


    // Use this for initialization
    void Start()
    {
        // 英語
        if(StatusManager.LanguageStr!=SystemLanguage.Japanese.ToString())
        {
            // btnStart
            _btnStart.sprite=Resources.Load<Sprite> ("english/title/btn/btnStart" );
            // SetNativeSize resizes the Image to the loaded sprite's pixel size instead of keeping
            // the old rect, since the English art can have different dimensions.
            _btnStart.SetNativeSize();
            // btnStart2
            _btnStart2.sprite=Resources.Load<Sprite> ("english/title/btn/btnStart2" );
            _btnStart2.SetNativeSize();
            // btnStartPremium
            _btnPremiumStart.sprite=Resources.Load<Sprite> ("english/title/btn/btnStartPremium" );
            _btnPremiumStart.SetNativeSize();
            // btnTutorial
            _btnTutorial.sprite=Resources.Load<Sprite> ("english/title/btn/btnTutorial" );
            _btnTutorial.SetNativeSize();
            // btnRecommend
            _btnRecommend.sprite=Resources.Load<Sprite> ("english/title/btn/btnRecommend" );
            _btnRecommend.SetNativeSize();

            // btnCacheClear
            _btnCacheClear.sprite=Resources.Load<Sprite> ("english/title/btn/btnCacheClear" );
            _btnCacheClear.SetNativeSize();

            // bg
            _titleBG.sprite=Resources.Load<Sprite> ("english/title/titleBG" );
            // The background is swapped and resized the same way as the buttons.
            _titleBG.SetNativeSize();
        }
    }
}
