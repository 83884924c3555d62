using UnityEngine;

public class RandomScaleUpdate : MonoBehaviour {

    //オブジェクトにアタッチしておいてください

    #region[ 変数 ]
    //スクリプトをアタッチする各オブジェクトのベースのスケールを記憶しておく
    private float _goBaseScaleX;
    private float _goBaseScaleY;
    #endregion


    // Start is called before the first frame update
    void Start(){        
        //オブジェクトの元のスケールを保存しておく
        _goBaseScaleX = transform.localScale.x;
        _goBaseScaleY = transform.localScale.y;

    }


    // Update is called once per frame
    void Update(){
    }   
}
