/*
 * Drives a purchase dialog from the Button on this object. Start hides the dialog and its wait
 * overlay. Each click shows the dialog, activates its btnPurchase, btnRestore, bg and bgBlack
 * children, and adds listeners: purchase and restore show the wait overlay, and bgBlack closes the
 * dialog. DisableDialogIOSPurchaseFunc hides both the overlay and the dialog one frame later
 * through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BtnIOSPurchaseAd : MonoBehaviour
{
    //for restore
    [SerializeField]
    GameObject _dialogIOSPurchase;
    [SerializeField]
    GameObject _dialogIOSPurchaseWait;
    [SerializeField]
    GameObject _dialogNoAdsExplain;

    Transform _btnPurchase;
    Transform _btnRestore;

    Transform _bg;
    Transform _bgBlack;

    // Start is called before the first frame update
    void Start()
    {
        _dialogIOSPurchase.SetActive(false);
        _dialogIOSPurchaseWait.SetActive(false);

        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            _dialogIOSPurchase.SetActive(true);

            // Children are looked up by exact name under the dialog each time it opens.
            _btnPurchase = _dialogIOSPurchase.transform.Find("btnPurchase");
            _btnRestore = _dialogIOSPurchase.transform.Find("btnRestore");
            _bg = _dialogIOSPurchase.transform.Find("bg");
            _bgBlack = _dialogIOSPurchase.transform.Find("bgBlack");
            _btnPurchase.gameObject.SetActive(true);
            _btnRestore.gameObject.SetActive(true);
            _bg.gameObject.SetActive(true);
            _bgBlack.gameObject.SetActive(true);

            if (_btnPurchase)
            {
                //スタートアップも自由にして良い
                _btnPurchase.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(
                    () =>
                    {
                        //いわゆるこれがアウトになる問題。すでに広告を見ている問題が発生する。
                        _dialogIOSPurchaseWait.SetActive(true);
                    });
            }
            if (_btnRestore)
            {
                //スタートアップも自由にして良い
                _btnRestore.GetComponent<UnityEngine.UI.Button>().onClick.AddListener
                (
                    () =>
                    {
                        _dialogIOSPurchaseWait.SetActive(true);
                    });
            }

            if (_bgBlack)
            {
                _bgBlack.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    _dialogIOSPurchase.SetActive(false);
                });
            }
        });
    }

    //adボタンを押して、popupが出てくるケース
    //ok
    public void DisableDialogIOSPurchaseFunc()
    {
        Debug.Log("DisableDialogIOSPurchaseFunc : " + _dialogIOSPurchase);
        // Stopping running coroutines first means repeated calls within one frame leave only one
        // pending hide.
        StopAllCoroutines();
        StartCoroutine(DelayDisableFunc());
    }
    IEnumerator DelayDisableFunc()
    {
        // Waits one frame before hiding anything.
        yield return null;
        Debug.Log("DelayDisableFunc : " + _dialogIOSPurchase);
        // Unity's null test skips an object that has been destroyed instead of touching it.
        if (_dialogIOSPurchaseWait)
        {
            _dialogIOSPurchaseWait.SetActive(false);
        }

        if (_dialogIOSPurchase)
        {
            _dialogIOSPurchase.SetActive(false);
        }
    }
}
