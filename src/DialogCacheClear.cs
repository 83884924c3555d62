/*
 * Confirmation dialog for clearing downloaded data. Yes unloads bundles, destroys the download
 * manager object, clears Unity's cache and swaps to the completion dialog; No just closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogCacheClear : MonoBehaviour {
	[SerializeField] private Button _btnYes;
	[SerializeField] private Button _btnNo;
	[SerializeField] private GameObject _dialogCacheClearAfter;



	// Use this for initialization
	void Start () {
		_dialogCacheClearAfter.SetActive(false);

		_btnYes.onClick.AddListener(() => {
			DownloadManager.Instance.UnloadAssetBundleFunc();
			// Walks indices 1 through 600 and tries two bundle paths for each. Paths for which
			// GetWWW returns null, or which have no loaded bundle, are skipped.
			for (int i = 1; i < 601; i++) {
				string path = "nurie/nurie" + i + "/nuriego" + i + ".assetBundle";
				WWW www = DownloadManager.Instance.GetWWW(path);
				if(www != null) {
					if(www.assetBundle) {
						// Unload(true) also frees assets already loaded from the bundle.
						www.assetBundle.Unload(true);
					}
				}

				path = "nurie/nurie" + i + "/nurieContactBlockText" + i + ".assetBundle";
				www = DownloadManager.Instance.GetWWW(path);
				if(www != null) {
					if(www.assetBundle) {
						www.assetBundle.Unload(true);
					}
				}
			}
			GameObject objDownloadManager = GameObject.Find("Download Manager");
			if(objDownloadManager){
				Destroy(objDownloadManager);
			}
			Caching.ClearCache();
			gameObject.SetActive(false);
			_dialogCacheClearAfter.SetActive(true);
		});

		_btnNo.onClick.AddListener(() => {
			gameObject.SetActive(false);
		});
	}
}
