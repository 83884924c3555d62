/*
 * Keeps this object active only while at least one number in
 * CollaborationManager.CollaborationNurieNumArr is reported by DataManager as not yet played. With
 * an empty array the object is hidden.
 */
using UnityEngine;

/// <summary>
/// コラボボタンアクティブ管理
/// </summary>
public class CheckPlayCollaboration : MonoBehaviour
{
    private int []_collaborationNurieNumArr;
    void Start()
    {
        DataManager dataManager=GameObject.Find("DataManager").GetComponent<DataManager>();
        CollaborationManager tmpCollaborationManager=GameObject.Find("CollaborationManager").GetComponent<CollaborationManager>();
        _collaborationNurieNumArr=tmpCollaborationManager.CollaborationNurieNumArr;
        Debug.Log("collabo play 30001 : "+ dataManager.GetPlayCollaborationFunc(30001));
        bool isActive=false;
        // Stops at the first unplayed number; e.g. with played flags true, false, true, the loop
        // breaks at the second entry.
        for(int i=0;i<_collaborationNurieNumArr.Length;i++)
        {
            if(dataManager.GetPlayCollaborationFunc(_collaborationNurieNumArr[i])==false)
            {
                isActive=true;
                break;
            }
        }
        this.gameObject.SetActive(isActive);
    }
}
