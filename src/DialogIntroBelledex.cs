/*
 * A dialog canvas that pops its content in with a DOTween scale animation each time it is enabled,
 * offers an install button, and destroys itself on close. Start binds the canvas to Main Camera
 * when that object exists and wires up both buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class DialogIntroBelledex : MonoBehaviour
{
    [SerializeField]
    private GameObject _animeRoot;
    [SerializeField]
    private Button _btnInstall;
    [SerializeField]
    private Button _btnClose;
    private DataManager _dataManager;
    private void Start()
    {
        GameObject cameraMainGo = GameObject.Find("Main Camera");
        Canvas canvasComp = gameObject.GetComponent<Canvas>();
        if (cameraMainGo)
        {
            canvasComp.worldCamera = cameraMainGo.GetComponent<Camera>();
            // Runs only when Main Camera is found; the scaler's match value is set together with
            // the camera binding.
            canvasComp.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.428f;
        }

        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();

        _btnInstall.onClick.AddListener(() =>
        {
            // The flag is saved before the native call, so it is recorded even if the launch below
            // throws.
            _dataManager.SetBelledexPushBtnInstallFunc2(true);
            // Calls a static launchWithUrl on a native Android Java class, passing the current
            // Unity activity, a package name, a web link and an app scheme; these classes exist
            // only on Android.
            AndroidJavaClass hLauncher  = new AndroidJavaClass("jp.co.dornelor.plugin.applicationlauncher.NativeLauncher");
            AndroidJavaClass cUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject oactivity = cUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            hLauncher.CallStatic("launchWithUrl", oactivity, "com.wooga.belledex_jp",
                                "https://go.onelink.me/ONELINK_ID?pid=collabo&c=coloring_puzzle", "belledex://nurie");
        });
        _btnClose.onClick.AddListener(() =>
        {
            Destroy(gameObject);
        });
    }
    void OnEnable()
    {
        _animeRoot.transform.localScale = Vector3.zero;
        // Content grows from zero to full size over 0.75 seconds after a 0.25 second delay,
        // overshooting slightly because of OutBack.
        _animeRoot.transform.DOScale(1f,0.75f)
                            .SetEase(Ease.OutBack)
                            .SetDelay(0.25f);

    }
}
