/*
 * Drives a yes/no dialog. Yes hides the dialog, records Title as the previous scene and Tutorial
 * as the current one, loads the Tutorial scene and plays the click sound. No only hides the
 * dialog.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BtnDialogInkExplain : MonoBehaviour
{

    [SerializeField]
    private Button _btnYes;

    [SerializeField]
    private Button _btnNo;


    private void Start()
    {
        _btnYes.onClick.AddListener(() =>
        {   

            gameObject.SetActive(false);

            // These are set before the load because code such as SoundManager.ChangeBGMFunc picks
            // music from StatusManager.NowScene.
            StatusManager.OldScene = "Title";
            StatusManager.NowScene = "Tutorial";

            SceneManager.LoadScene("Tutorial");

            // Needs a GameObject named SoundManager; if Find returns null, this line throws.
            GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayClickSEFunc(this.gameObject);
        });

        _btnNo.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
        });

    }



}
