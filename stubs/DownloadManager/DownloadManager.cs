// Stand-in for the game's asset-bundle download manager script (not in src): a MonoBehaviour singleton on GameObject "Download Manager" that keeps its downloads (WWW) by address.
using System.Collections.Generic;
using UnityEngine;

public class DownloadManager : MonoBehaviour
{
    private static DownloadManager instance;

    private readonly Dictionary<string, WWW> downloads = new Dictionary<string, WWW>();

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

    /// <summary>The finished download kept for this address, or null.</summary>
    public WWW GetWWW(string url)
    {
        WWW www;
        if (url != null && downloads.TryGetValue(url, out www) && www.isDone)
        {
            return www;
        }
        return null;
    }

    /// <summary>Unloads the asset bundle of every kept download (the assets already loaded stay).</summary>
    public void UnloadAssetBundleFunc()
    {
        foreach (var www in downloads.Values)
        {
            if (www.isDone && string.IsNullOrEmpty(www.error) && www.assetBundle)
            {
                www.assetBundle.Unload(false);
            }
        }
    }

    /// <summary>Starts (or returns) the download of an address through the bundle cache, and keeps it.</summary>
    internal WWW StartDownload(string url, int version = 0)
    {
        WWW www;
        if (!downloads.TryGetValue(url, out www))
        {
            www = WWW.LoadFromCacheOrDownload(url, version);
            downloads.Add(url, www);
        }
        return www;
    }

    private void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
