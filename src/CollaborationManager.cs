/*
 * Shows a collaboration dialog on the stage-select screen when the last played coloring page
 * number is in a fixed list that Awake fills. ShowDialogFunc finds DataManager by object name and
 * checks that number against the list. On a match it loads a prefab whose resource path ends with
 * the number and places it under the dialog root.
 */
using UnityEngine;
using System.Linq;

public class CollaborationManager : MonoBehaviour
{
    public int[] CollaborationNurieNumArr;

    #region コラボセーブデータクリア条件

    /// <summary>
    /// コラボセーブデータクリア条件
    /// </summary>
    private void Awake()
    {
        CollaborationNurieNumArr = new int[]{30001, 40006};
    }

    #endregion

    #region コラボレーション開始演出

    /// <summary>
    /// コラボレーション開始演出
    /// </summary>
    public void ShowDialogFunc()
    {
        Debug.Log("CollaborationManager ShowDialogFunc " + StatusManager.NowScene);

        if(StatusManager.NowScene == "SelectStage")
        {
            DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
            int lastPlayStageNum = dataManager.GetLastPlayStageNum();

            //最後にプレイした塗り絵の塗り絵番号がコラボセーブデータクリア条件に含まれていたらば
            if(CollaborationNurieNumArr.Contains(lastPlayStageNum))
            {
                GameObject dialogRootGO = GameObject.Find("bgCanvas/DialogRoot");
                // The prefab name is built from the page number, so 30001 loads
                // Dialog/DialogCollaboration30001; each number in the list needs a matching
                // resource.
                GameObject dialogCollaboration = Instantiate(Resources.Load<GameObject>("Dialog/DialogCollaboration" + lastPlayStageNum));
                dialogCollaboration.SetActive(true);
                Debug.Log("dialogCollaboration : " + dialogCollaboration);
                dialogCollaboration.transform.SetParent(dialogRootGO.transform);
                dialogCollaboration.transform.localScale = Vector3.one;
                // Index 0 makes the dialog the first child of the root, so it is drawn behind any
                // later siblings.
                dialogCollaboration.transform.SetSiblingIndex(0);
            }
        }
    }

    #endregion
}
