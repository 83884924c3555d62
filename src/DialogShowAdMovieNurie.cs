/*
 * Asks whether to watch an ad to unlock an illustration. Yes asks StageSelectManager to show the
 * ad, and No hides the dialog. Each time the dialog is enabled, its content pops in with an
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// リッチに追加
/// 広告を見てイラストをアンロックするダイアログ
/// </summary>
public class DialogShowAdMovieNurie : MonoBehaviour
{
    [SerializeField]
    private Button _btnYes;

    [SerializeField]
    private Button _btnNo;

    [SerializeField]
    private GameObject _animeRootGO;

    private AdMovieManager _adMovieManager;
    private DataManager _dataManager;



    // Use this for initialization
    void Start()
    {
        _btnYes.onClick.AddListener(() =>
        {
            StageSelectManager stageSelectManager = GameObject.Find("StageSelectManager").GetComponent<StageSelectManager>();
            stageSelectManager.ShowAdMovieNurieFunc();
            
        });

        _btnNo.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);

        });
    }

    void OnEnable()
    {
        var dataManagerGO = GameObject.Find("DataManager");

        if (dataManagerGO)
        {
            _dataManager = dataManagerGO.GetComponent<DataManager>();
        }


        // Scale is reset to zero on every enable, so the pop replays each time the dialog reopens.
        // After a 0.25 s delay it grows to 1 over 0.75 s, and OutBack overshoots slightly before
        // settling.
        _animeRootGO.transform.localScale = Vector3.zero;

        _animeRootGO.transform.DOScale(1.0f, 0.75f)
            .SetEase(Ease.OutBack)
            .SetDelay(0.25f);
    }



}
