/*
 * Writes generation output to disk. InitTxtFileFunc deletes and recreates an empty text file, and
 * SaveTxtFileFunc appends one line to it. SaveDotToPngFunc is a coroutine that handles each
 * non-null block part in turn: it shows only the matching child of go, waits for the end of the
 * frame and reads that part's rectangle from the screen. It writes the result as a PNG named after
 * the child, under a path taken from the GenNurie on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

//buttonではない。orstageSelectでもない。保存するクラスなのでシンプルにしておく。
public class SaveNurieData : MonoBehaviour
{
    GenNurie _genNurie;
    string _nurieBlockPartsPngFilePath;

    void Start()
    {
        _genNurie = GetComponent<GenNurie>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitTxtFileFunc(string filePath)
    {
        FileInfo fileInfo = new System.IO.FileInfo(filePath);

        if (File.Exists(filePath))
        {
            fileInfo.Delete();
        }

        // Opening in append mode on a path just deleted creates an empty file.
        StreamWriter streamWriter = new StreamWriter(filePath, true);
        streamWriter.Flush();
        streamWriter.Close();

        Debug.LogWarning("filePath : " + filePath);
    }

    public void SaveTxtFileFunc(string filePath, string dataStr)
    {
        FileInfo fileInfo = new System.IO.FileInfo(filePath);

        StreamWriter streamWriter = fileInfo.AppendText();

        try
        {
            streamWriter.WriteLine(dataStr);
        }
        catch (System.IO.IOException e)
        {
            Debug.Log("error : " + e);
            // Debug.Break pauses the editor so the write failure can be inspected.
            Debug.Break();
        }

        streamWriter.Flush();
        streamWriter.Close();
    }

    //未設定はnewで作る。
    public IEnumerator SaveDotToPngFunc(GameObject go, DummyBlockPartsGOClass[] blockPartsClass)
    {
        _nurieBlockPartsPngFilePath = _genNurie.GetNurieBlockPartsPngFilePathFunc();

        Debug.LogWarning("Application.dataPath : " + Application.dataPath); //Assets

        // Index i picks both the block part and the child, so the children must be in the same
        // order as blockPartsClass and there must be at least as many of them.
        for (var i = 0; i < blockPartsClass.Length; i++)
        {
            if (blockPartsClass[i] == null)
            {
                continue;
            }
            GameObject blockGO;
            //個別にsave
            for (var j = 0; j < go.transform.childCount; j++)
            {
                blockGO = go.transform.GetChild(j).gameObject;
                blockGO.SetActive(false);
            }
            blockGO = go.transform.GetChild(i).gameObject;
            blockGO.SetActive(true);
            //w840 x h550
            Rect bpRect = blockPartsClass[i].GetInfoRect();
            // ReadPixels copies from the rendered screen, so it must run at the end of the frame,
            // after only this child has been drawn.
            yield return new WaitForEndOfFrame();
            Texture2D im = new Texture2D((int)bpRect.width, (int)bpRect.height);
            im.ReadPixels(new Rect(bpRect.x, bpRect.y, bpRect.width, bpRect.height), 0, 0);
            im.Apply();
            var bytes = im.EncodeToPNG();
            Destroy(im);
            // The path is joined to the file name with no separator added, so it must already end
            // with one.
            File.WriteAllBytes(_nurieBlockPartsPngFilePath + blockGO.name + ".png" , bytes);
        }

        // Makes all the children active again after the captures.
        for (var j = 0; j < go.transform.childCount; j++)
        {
            GameObject blockGO = go.transform.GetChild(j).gameObject;
            blockGO.SetActive(true);
        }
        var startTime = this.gameObject.GetComponent<GenNurieBlock>().StartTime;
    }
}
