/*
 * On click, finds the TwitterManager object by name and runs its TweetFunc coroutine on that
 * manager, passing fixed request text, a hashtag-and-link line, and null as the third argument.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 選択した画像をツイートするスクリプト（テスト用）
/// </summary>
public class BtnIllustRequest : MonoBehaviour
{

    void Start()
    {
        // アクティブ
        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {

            TwitterManager tmpTwitterManager=GameObject.Find("TwitterManager").GetComponent<TwitterManager>();
            tmpTwitterManager.StartCoroutine( tmpTwitterManager.TweetFunc( "【】をリクエスト！" , "#塗り絵パズル #イラストリクエスト https://app.example/request", null) );

        });
    }
}
