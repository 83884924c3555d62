/*
 * Keeps the badge, image, button and tween of this collaboration jump button hidden and inert at
 * start. After one frame it finds the StatusManager object and runs that manager's period-check
 * coroutine with two callbacks. The first callback turns all four parts back on. The second
 * destroys the whole button object.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class BtnBelledexGalleryJump : MonoBehaviour
{
    [SerializeField]
    private GameObject _imageNewGO;

    [SerializeField]
    private Image _imageBelledex;

    [SerializeField]
    private Button _btnChangeScene;

    [SerializeField]
    private DOTweenAnimation _tweenAnimation;

    private string _serverTimeUrl;

    private StatusManager _statusManager;


    // Use this for initialization
    void Start()
    {

        // Every visible or clickable part starts off, so nothing shows or responds until the
        // period check has picked a callback.
        _imageNewGO.SetActive(false);
        _imageBelledex.enabled = false;
        _btnChangeScene.enabled = false;

        _tweenAnimation.enabled = false;

        StartCoroutine(InitFunc());

    }

    IEnumerator InitFunc()
    {
        Debug.Log("BelledexIntroManager InitFunc");

        _statusManager = GameObject.Find("StatusManager").GetComponent<StatusManager>();

        yield return null;

        StopAllCoroutines();
        StartCoroutine(_statusManager.IsPeriodBelledexCollaboFunc(() =>
        {
            _imageNewGO.SetActive(true);
            _imageBelledex.enabled = true;
            _btnChangeScene.enabled = true;

            _tweenAnimation.enabled = true;

        }, () =>
        {
            Destroy(gameObject);
        }));

    }
}
