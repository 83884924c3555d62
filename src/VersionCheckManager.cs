/*
 * Compares the app's version with the version saved in DataManager, and when they differ, runs
 * one-off steps listed per version; for 2.1.0 on a first launch the step is clearing the asset
 * bundle cache. StartInitFunc polls every frame until DataManager exists, reads the saved version,
 * runs CheckVersionToBehaveFunc, and only then saves the current version. Because of that order,
 * the next launch finds the two versions equal and skips the checks.
 */
using System.Collections;
using System;
using UnityEngine;

/// <summary>
/// ゲームバージョンチェック
/// </summary>
public class VersionCheckManager : MonoBehaviour
{

    // Managerクラス
    private DataManager _dataManager;
    // データマネージャのバージョン
    private string _saveMyAppVersion;

    void Start()
    {
        StartCoroutine(StartInitFunc());
    }
    private IEnumerator StartInitFunc()
    {
        var dataManagerGO = GameObject.Find("DataManager");
        while(!dataManagerGO)
        {
            yield return null;
            dataManagerGO = GameObject.Find("DataManager");
        }
        _dataManager = dataManagerGO.GetComponent<DataManager>();

        //端末ているバージョンを取得
        _saveMyAppVersion = _dataManager.GetSaveMyAppVersionFun();

        // Must run before the save below; saving first would make both versions equal, and the
        // check would return at once.
        CheckVersionToBehaveFunc();

        _dataManager.SetSaveMyAppVersionFun(Application.version);
    }


    // バージョンチェックを行い挙動を変更する
    void CheckVersionToBehaveFunc()
    {
        //アプリのバージョンを取得
        string appStoreStr = Application.version;
        // Each dot-separated part is left-padded to three digits and the parts are joined, so
        // 2.1.0 becomes 002001000, which is 2001000; PadLeft never shortens a part longer than
        // three digits.
        string []appStoreVerStringArr = appStoreStr.Split(new char[] { '.' });
        string appAppStoreVersStr=string.Empty;

        for(int i=0;i<appStoreVerStringArr.Length; i++)
        {
            if(appStoreVerStringArr[i]==null)
            {
                appStoreVerStringArr[i]="0";
            }
            appStoreVerStringArr[i]=appStoreVerStringArr[i].PadLeft(3,'0');
            appAppStoreVersStr+=appStoreVerStringArr[i];
        }

        // Convert.ToInt32 throws if any part has non-digit characters, e.g. 2.1.0b.
        int appVersion=Convert.ToInt32(appAppStoreVersStr);


        //セーブデータのアプリのバージョンを取得
        string myDeviceStr = _saveMyAppVersion;
        string []myDeviceVerStringArr = myDeviceStr.Split(new char[] { '.' });
        string myDeviceVerStr=string.Empty;
        for(int i=0;i<myDeviceVerStringArr.Length; i++)
        {
            if(myDeviceVerStringArr[i]==null)
            {
                myDeviceVerStringArr[i]="0";
            }
            myDeviceVerStringArr[i]=myDeviceVerStringArr[i].PadLeft(3,'0');
            myDeviceVerStr+=myDeviceVerStringArr[i];
        }

        // A saved version of "" splits into one empty part, pads to 000 and gives 0, which the
        // loop below treats as a first launch.
        int myDeviceVersion=Convert.ToInt32(myDeviceVerStr);


        // バージョンが違う時のみ挙動チェック
        if(appVersion==myDeviceVersion)
        {
            return;
        }

        // Versions that have one-off steps; each is packed into an integer the same way as above.
        string []processingVersionStringArr=new string[]
        {
            "2.1.0"
        };


        // 初めてのバージョンの時は切り替える
        for(int i=0;i<processingVersionStringArr.Length;i++)
        {
            string []processingVersionArr = processingVersionStringArr[i].Split(new char[] { '.' });

            string processingVersionStr=string.Empty;
            for(int j=0;j<processingVersionArr.Length; j++)
            {
                if(processingVersionArr[j]==null)
                {
                    processingVersionArr[j]="0";
                }
                processingVersionArr[j]=processingVersionArr[j].PadLeft(3,'0');
                processingVersionStr+=processingVersionArr[j];
            }
            int processingVersion=Convert.ToInt32(processingVersionStr);


            // 初回
            if(myDeviceVersion==0)
            {
                // 処理してないバージョンの時
                if(processingVersionStringArr[i]=="2.1.0")
                {
                    CacheClearFun();
                    _dataManager.SetCacheClearFunc(processingVersionStringArr[i],1);
                    return;
                }
            }
            // アプデ時
            else if(appVersion >= processingVersion)
            {
            }
        }
    }

    /// <summary>
    /// アセットバンドルキャッシュクリア
    /// </summary>
    void CacheClearFun()
    {
        // Returns without clearing anything if DataManager was never found.
        if(!_dataManager)
        {
            return;
        }

        DownloadManager.Instance.UnloadAssetBundleFunc();

        // 塗り絵の画像クリア
        for(int i=1;i<=600;i++)
        {
            string nurieFileNameStr="nurie/nurie"+i+"/nuriego"+i+".assetBundle";
            var tmpWWW = DownloadManager.Instance.GetWWW( nurieFileNameStr );
            if( tmpWWW != null && tmpWWW.assetBundle ) { tmpWWW.assetBundle.Unload( true ); }

            //おまけのパズルに使う、塗り絵の画像もチェック
            string nurieBonusGoFileNameStr="nurie/nurie"+i+"/nurieContactBlockText"+i+".assetBundle";
            tmpWWW = DownloadManager.Instance.GetWWW( nurieBonusGoFileNameStr );
            if( tmpWWW != null && tmpWWW.assetBundle ) { tmpWWW.assetBundle.Unload( true ); }
        }

        GameObject tmpGO=GameObject.Find("Download Manager");
        if(tmpGO)
        {
            GameObject.Destroy(tmpGO);
        }

        // Runs last, after the in-memory bundles are unloaded and the Download Manager object is
        // destroyed.
        Caching.ClearCache();
    }
}
