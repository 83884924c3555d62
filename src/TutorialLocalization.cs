/*
 * When the language is not Japanese, replaces four tutorial Image sprites with versions loaded
 * from english/tutorial in Resources, resizing each to its sprite with SetNativeSize. In Japanese
 * the sprites set in the Inspector are left unchanged, and all four fields must be assigned for
 * the English branch to run through.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// チュートリアル画面の多言語化処理
/// 【一覧】
/// buttonclose
/// headerTitle
/// txtExplain1
/// imgExplain2
/// headerTitle
/// page2
///</summary>
public class TutorialLocalization : MonoBehaviour
{
    [SerializeField]
    private Image _txtExplaine;
    [SerializeField]
    private Image _imgExplain2;
    [SerializeField]
    private Image _headerTitle;
    [SerializeField]
    private Image _page2Image;


    // Use this for initialization
    void Start()
    {
        // 英語
        if(StatusManager.LanguageStr!=SystemLanguage.Japanese.ToString())
        {
            // explain文
            _txtExplaine.sprite=Resources.Load<Sprite> ("english/tutorial/txtExplain1" );
            _txtExplaine.SetNativeSize();
            // explain画像
            _imgExplain2.sprite=Resources.Load<Sprite> ("english/tutorial/imgExplain2" );
            _imgExplain2.SetNativeSize();

            // titleHeader
            _headerTitle.sprite=Resources.Load<Sprite> ("english/tutorial/headerTitle" );
            _headerTitle.SetNativeSize();

            // pagepage2
            _page2Image.sprite=Resources.Load<Sprite> ("english/tutorial/page2" );
            _page2Image.SetNativeSize();
        }
    }
}
