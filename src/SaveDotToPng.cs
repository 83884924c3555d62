/*
 * Captures the whole screen to a PNG for the current frame number, with the button panel and frame
 * object hidden. Start copies NurieNum from GenNurie once, so a number changed later is not picked
 * up, and it makes sure the nurieData folder exists.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class SaveDotToPng : MonoBehaviour
{
    [SerializeField]
    private GameObject _wakuGO;

    [SerializeField]
    private GameObject _btnRoot;

    private RenderTexture RenderTextureRef;

    private GenNurie _genNurie;
    private int _nurieNum;

    private string _filePath;

    public string Filename = "ScreenSnap.png";
    public Action ResultHandler;

    private float awake_time;
    private const float wakeUpTime = 0.2f;

    // Use this for initialization
    void Start()
    {



        _genNurie = GameObject.Find("GenNurieManager").GetComponent<GenNurie>();
        _nurieNum = _genNurie.NurieNum;

        string nurieDataPath = Application.dataPath + "/Resources/game/nurie/nurieData";
        if (!System.IO.Directory.Exists(nurieDataPath))
        {
            System.IO.Directory.CreateDirectory(nurieDataPath);
        }
        _filePath = Application.dataPath + "/Resources/game/nurie/nurieData/nurie" + _nurieNum + "/nurieData" + _nurieNum + ".txt";

    }

    // Update is called once per frame
    void Update()
    {



    }

    public IEnumerator SaveDotToPngFunc()
    {
        Debug.LogWarning("0 Screen.width : " + Screen.width);
        Debug.LogWarning("0 Screen.height : " + Screen.height);

        _btnRoot.SetActive(false);
        _wakuGO.SetActive(false);

        // Deactivated objects are left out of this frame's render, and ReadPixels needs the
        // rendered frame, so the capture waits for the end of the frame.
        yield return new WaitForEndOfFrame();

        Debug.LogWarning("Screen.width : " + Screen.width);
        Debug.LogWarning("Screen.height : " + Screen.height);

        var texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        // The PNG goes two levels above Assets, under nurieData/nurie{N}, and File.WriteAllBytes
        // throws DirectoryNotFoundException if that folder is absent. Both hidden objects stay
        // inactive afterwards.
        var bytes = texture.EncodeToPNG();
        Destroy(texture);

        // save.
        File.WriteAllBytes(Application.dataPath + "/../../nurieData/nurie" + _nurieNum + "/nurieData" + _nurieNum + ".png", bytes);
    }

}
