/*
 * Shows a Game-scene dialog whose Yes button resets the nurie data through NurieManager, sends an
 * analytics event with the nurie number, records the scene change and loads SelectStage; No just
 * closes it. Each enable plays a pop-in scale tween, but enabling outside the Game scene destroys
 * the dialog. Collaborators are looked up by GameObject name, so those named objects must exist.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class DialogNurieStatusFileBroken : MonoBehaviour
{
    [SerializeField]
    private Canvas _canvas;
    [SerializeField]
    private Button _btnYes;
    [SerializeField]
    private Button _btnNo;
    [SerializeField]
    private GameObject _animeRootGo;

    private StatusManager _statusManager;

    void Start()
    {
        var nurie = GameObject.Find("NurieManager").GetComponent<NurieManager>();
        _btnYes.onClick.AddListener(() =>
        {
            nurie.ResetOnlyDataFromFileBrokenFunc();

            var allAnalytics = GameObject.Find("AllAnalyticsManager").GetComponent<AllAnalyticsManager>();
            var parameters = new Dictionary<string, string>();
            parameters.Add("nurie_num", nurie.NurieNum.ToString());
            allAnalytics.CustomEventFunc("es2_file_broken_play_game", parameters);

            StatusManager.OldScene = "Game";
            StatusManager.NowScene = "SelectStage";
            SceneManager.LoadScene("SelectStage");
            Destroy(_canvas.gameObject);
        });

        // The No button is optional; without it, Yes is the only way to close the dialog.
        if (_btnNo)
        {
            _btnNo.onClick.AddListener(() =>
            {
                Destroy(_canvas.gameObject);
            });
        }

        var toolCamera = GameObject.Find("toolCamera").GetComponent<Camera>();
        _statusManager = GameObject.Find("StatusManager").GetComponent<StatusManager>();
        _statusManager.SetCanvasAcceptValFunc(_canvas, toolCamera);
    }

    void OnEnable()
    {
        if (StatusManager.NowScene != "Game")
        {
            Destroy(gameObject);
            return;
        }

        _animeRootGo.transform.localScale = Vector3.zero;
        // Grows from zero to full size over 0.75 s after a 0.25 s delay; OutBack overshoots
        // briefly before settling.
        _animeRootGo.transform.DOScale(1f, 0.75f).SetEase(Ease.OutBack).SetDelay(0.25f);
    }

    void OnDisable()
    {
        // Collapsing here makes the next enable start its pop-in from zero.
        _animeRootGo.transform.localScale = Vector3.zero;
        StopAllCoroutines();
    }
}
