/*
 * Shows a hint count as one or two digit images. Each character of the number's decimal text picks
 * a sprite by name from one sprite sheet under Resources. The layout switches between one centred
 * image and a side-by-side pair.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// 手助けテキストの横に表示する残りヒント数を画像で管理する

public class TextHintCountNum : MonoBehaviour
{
    [SerializeField] private Image _numImage1;
    [SerializeField] private Image _numImage2;

    // 初期化
    void Start()
    {
    }

    /// <summary>
    /// Example: 12 loads the sprites ending _1 and _2 and places them at x -7 and 7, while 5 loads
    /// _5, centres it at x 0 and hides the second image. Only the first two characters of the text
    /// are used.
    /// </summary>
    public void SetTextImageFunc(int hintCntNum){
        
        Debug.Log("SetTextImageFunc hintCntNum : " + hintCntNum);

        var tmpHintCntNum1 = hintCntNum.ToString().Substring(0, 1);   // 1桁目を取得
        _numImage1.sprite = LoadSprite("game/font/hintCntNum-export", "hintCntNum-export_" + tmpHintCntNum1);   // 1桁目の画像を変更

        if(hintCntNum > 9){
            _numImage1.rectTransform.localPosition = new Vector3( -7, 4, 0);   // 位置調整
            _numImage2.rectTransform.localPosition = new Vector3( 7, 4, 0);    // 位置調整
            _numImage2.gameObject.SetActive(true);
            var tmpHintCntNum2 = hintCntNum.ToString().Substring(1, 1);   // 2桁目を取得
            _numImage2.sprite = LoadSprite("game/font/hintCntNum-export", "hintCntNum-export_" + tmpHintCntNum2);   // 2桁目の画像を変更
            
        }else{      // 一桁の場合
            _numImage1.rectTransform.localPosition = new Vector3( 0, 4, 0 );   // 位置調整
            _numImage2.gameObject.SetActive(false);
        }
    }

    // シートから対象の画像を探す
    private Sprite LoadSprite(string fileName, string spriteName)
    {
        // Loads every sprite in the sheet on each call and returns the one whose name matches, or
        // null when none does.
        Sprite[] sprites = Resources.LoadAll<Sprite>(fileName);
        Debug.Log("SetTextImageFunc sprites : " + sprites);
        return Array.Find(sprites, sprite => sprite.name.Equals(spriteName));
    }
    
    // 更新
    void Update(){
    
    }

}
