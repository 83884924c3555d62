/*
 * Keeps a single persistent TwitterInit across scenes. The first instance to wake calls
 * Twitter.AwakeInit once, records itself in the static field and survives scene loads. Any later
 * copy destroys its own GameObject.
 */
using TwitterKit.Unity;
using UnityEngine;

namespace TwitterKit.Internal
{
    /// <summary>
    /// javaの初期化を行います
    /// </summary>
    public class TwitterInit : MonoBehaviour
    {
        private static TwitterInit instance;

        //Androidの場合javaの初期化を行います
        void Awake()
        {
            if (instance == null)
            {
                // 定義が行われていない場合初回起動とみなし、javaの初期化を行います
                AwakeOnce();
                // 定義を行います
                instance = this;
                // シーン切り替え時に削除を行わないように指定します
                DontDestroyOnLoad(this);
            }
            else if (instance != this)
            {
                // シーン切り替え時に本オブジェクトと紐付いたゲームオブジェクトを削除します
                Destroy(gameObject);
            }
        }


        //Androidの場合javaの初期化を行います
        void AwakeOnce()
        {
            Twitter.AwakeInit();
        }
    }
}
