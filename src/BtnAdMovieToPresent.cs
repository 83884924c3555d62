/*
 * 広告動画を見てインクをもらうボタン（GameObject "btnAdMovie"）。
 * AdMovieManager から見られる残り回数をもらって表示を切り替え、押されたら動画を見るかのダイアログを出す。
 */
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

            GameObject adMovieManagerGO = GameObject.Find("AdMovieManager");
            if (adMovieManagerGO)
            {
                adMovieManagerGO.GetComponent<AdMovieManager>().ShowDialogFunc();
            }
        });
    }

    /// <summary>
    /// 残り回数でボタンの画像を切り替え。0回のときは暗くする
    /// </summary>
    public void SetBtnImageFunc(int canAdMovieCnt)
    {
        _canAdMovieCnt = canAdMovieCnt;

        Image image = GetComponent<Image>();
        if (_btnSpriteArr != null && canAdMovieCnt >= 0 && canAdMovieCnt < _btnSpriteArr.Length && _btnSpriteArr[canAdMovieCnt])
        {
            image.sprite = _btnSpriteArr[canAdMovieCnt];
        }
        image.color = (canAdMovieCnt > 0) ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);

        //残り回数の表示
        Transform cntTextTran = transform.Find("cntText");
        if (cntTextTran)
        {
            cntTextTran.GetComponent<Text>().text = canAdMovieCnt.ToString();
        }
    }
}
