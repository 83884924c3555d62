/*
 * Hooks the camera-roll, share and Insta buttons to GameClearManager; both share buttons use the
 * same share call and are told apart only by their own GameObject names.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrowseModeManager : MonoBehaviour
{
    [SerializeField]
    private GameClearManager _gameClearManager;

    [SerializeField]
    private Button _btnCamRoll;
    [SerializeField]
    private Button _btnShare;
    [SerializeField]
    private Button _btnInsta;

    // Use this for initialization
    void Start()
    {
        _btnCamRoll.onClick.AddListener(() =>
        {
            _gameClearManager.OnClickCameraRollFunc();
        });
        _btnShare.onClick.AddListener(() =>
        {
            // The button's name is the only argument, so renaming the GameObject changes what the
            // share call receives.
            _gameClearManager.OnClickBtnShareFunc(_btnShare.name);
        });
        _btnInsta.onClick.AddListener(() =>
        {
            _gameClearManager.OnClickBtnShareFunc(_btnInsta.name);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }
}
