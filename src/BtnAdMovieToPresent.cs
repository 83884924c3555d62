// 広告動画を見てインクをもらうボタン（GameObject "btnAdMovie"）。残り回数は AdMovieManager からもらい、押されたら動画を見るかのダイアログを出す。
using UnityEngine;
using UnityEngine.UI;

public class BtnAdMovieToPresent : MonoBehaviour
{
    /// <summary>
    /// 残り回数ごとのボタン画像（0回・1回・2回）
    /// </summary>
    [SerializeField]
    private Sprite[] _btnSpriteArr;

    /// <summary>
    /// 今見られる動画の回数
    /// </summary>
    private int _canAdMovieCnt = 0;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            //見られる動画がないときは何もしない
            if (_canAdMovieCnt <= 0)
            {
                return;
            }

            // The manager is looked up by name at click time; if no such object exists, the click
            // does nothing.
            GameObject adMovieManagerGO = GameObject.Find("AdMovieManager");
            if (adMovieManagerGO)
            {
                adMovieManagerGO.GetComponent<AdMovieManager>().ShowDialogFunc();
            }
        });
    }

    /// <summary>
    /// 残り回数でボタンの画像を切り替え
    /// </summary>
    public void SetBtnImageFunc(int canAdMovieCnt)
    {
        _canAdMovieCnt = canAdMovieCnt;

        // Only counts below the array length change the image. With three sprites, counts 0 to 2
        // pick indices 0 to 2, while 3 or more leave the image unchanged; the stored count still
        // lets the click through.
        if (canAdMovieCnt < _btnSpriteArr.Length)
        {
            GetComponent<Image>().sprite = _btnSpriteArr[canAdMovieCnt];
        }
    }
}
