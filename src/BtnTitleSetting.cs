/*
 * Opens the title settings dialog on click. If no dialog is assigned in the Inspector,
 * SetSettingGOFunc looks for one named DialogTitleSetting in TitleSettingRoot's DialogGOList, and
 * it retries that lookup on every click until a dialog is found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトル画面の設定ボタン
/// </summary>
public class BtnTitleSetting : MonoBehaviour
{
    // タイトルの設定ダイアログ
    [SerializeField]
    private GameObject _dialogTitleSetting;

    void Start()
    {
        SetSettingGOFunc();
        // The dialog is hidden once found, so the screen starts with it closed.
        _dialogTitleSetting.SetActive(false);
        
        // アクティブ
        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            SetSettingGOFunc();
            _dialogTitleSetting.SetActive(true);
        });
    }
    // タイトルの設定画面をリストから拾ってくる
    private void SetSettingGOFunc()
    {
        if(!_dialogTitleSetting)
        {
            GameObject tmpDialogTSRGO=GameObject.Find("TitleSettingRoot");
            if(tmpDialogTSRGO)
            {
                TitleSettingRoot tmpDialogTitleSettingRoot=tmpDialogTSRGO.GetComponent<TitleSettingRoot>();
                List<GameObject> tmpDialogList=tmpDialogTitleSettingRoot.DialogGOList;
                for(int i=0;i<tmpDialogList.Count;i++)
                {
                    // The loop does not stop at a match, so if several entries share the name, the
                    // last one is used.
                    if(tmpDialogList[i].name=="DialogTitleSetting")
                    {
                        _dialogTitleSetting=tmpDialogList[i];
                    }
                }
            }
        }
    }

}
