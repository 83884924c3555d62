/*
 * Shows a one-time dialog once enough coloring pages are cleared. Start hides the dialog and
 * starts Init, which polls each frame until a DataManager is found. ShowDialogUsePushFunc reads
 * that cached DataManager, so it needs Init to have finished first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DialogUsePushManager : MonoBehaviour
{
    // UnityInspector
    [SerializeField] private GameObject _dialogUsePushGO;

    // キャッシュ
    private DataManager _dataManager;

    private void Start()
    {
        //初期化処理
        _dialogUsePushGO.SetActive(false);
        StopAllCoroutines();
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        while (!_dataManager)
        {
            GameObject dataManagerGO = GameObject.Find("DataManager");
            if (dataManagerGO)
            {
                _dataManager = dataManagerGO.GetComponent<DataManager>();
            }

            yield return null;
        }
    }


    public void ShowDialogUsePushFunc()
    {
        int stageClearNum = 0;

        // Clears are counted over stage numbers 0–299 and 10000–10299, and a page counts only when
        // its value is exactly 1.
        for (int i = 0;i < 300; i++)
        {
            if(_dataManager.GetIsStageClearFunc(i) == 1)
            {
                stageClearNum++;
            }
        }
        for (int i = 10000; i < 10300; i++)
        {
            if (_dataManager.GetIsStageClearFunc(i) == 1)
            {
                stageClearNum++;
            }
        }

        Debug.Log("stageClearNum : " + stageClearNum);

        //このダイアログをまだ出していなくて塗り絵を１０枚クリアしていたらば
        if (stageClearNum >= 10 && !_dataManager.GetIsFirstShowDialogUsePushFunc())
        {
            _dialogUsePushGO.SetActive(true);
            _dataManager.SetIsFirstShowDialogUsePushFunc(true);
        }
    }
}
