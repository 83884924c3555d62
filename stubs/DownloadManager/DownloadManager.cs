// Stand-in for the game's asset-bundle download manager script (not in src): a MonoBehaviour singleton on GameObject "Download Manager"; nothing here downloads through it, so it keeps no download.
using UnityEngine;

public class DownloadManager : MonoBehaviour
{
    private static DownloadManager instance;

    /// <summary>The manager; its GameObject "Download Manager" (kept across scenes) is made when missing.</summary>
    public static DownloadManager Instance
    {
        get
        {
            if (!instance)
            {
                var go = GameObject.Find("Download Manager");
                if (!go)
                {
                    go = new GameObject("Download Manager");
                    DontDestroyOnLoad(go);
                }
                instance = go.GetComponent<DownloadManager>();
                if (!instance)
                {
                    instance = go.AddComponent<DownloadManager>();
                }
            }
            return instance;
        }
    }

    /// <summary>The finished download kept for this address: none is kept, so null.</summary>
    public WWW GetWWW(string url)
    {
        return null;
    }

    /// <summary>Unloads the asset bundle of every kept download: none is kept.</summary>
    public void UnloadAssetBundleFunc()
    {
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
