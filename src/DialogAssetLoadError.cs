/*
 * Handles a failed asset load. As soon as it starts, it unloads asset bundles through
 * DownloadManager and clears Unity's download cache, and it shows English text for languages other
 * than Japanese. OK hides this dialog and shows the cache-cleared dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogAssetLoadError : MonoBehaviour {
  [SerializeField]
  private GameObject _dialogCacheClearSuccess;
  [SerializeField]
  private Text _textExplain;
  [SerializeField]
  private Button _btnOK;
  // Use this for initialization
  void Start()
  {
    // The success dialog starts hidden so that it appears only after OK is pressed.
    _dialogCacheClearSuccess.SetActive(false);

    if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
    {
      _textExplain.text = "Data reading error.\nDelete the cache.\n\n* There is no effect on user data.";
    }

    DownloadManager.Instance.UnloadAssetBundleFunc();
    Caching.ClearCache();

    _btnOK.onClick.AddListener(() => 
			       {
				 _dialogCacheClearSuccess.SetActive(true);
				 gameObject.SetActive(false);
			       });
  }
}
