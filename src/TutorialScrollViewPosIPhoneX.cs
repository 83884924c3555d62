/*
 * On start, when StatusManager.IsIPhoneX is set, moves this object 25 units down and sets its
 * local x and z to zero.
 */
using UnityEngine;

public class TutorialScrollViewPosIPhoneX : MonoBehaviour
{
    void Start()
    {
        if(StatusManager.IsIPhoneX)
        {
            this.transform.localPosition=new Vector3(0f,this.transform.localPosition.y-25f,0f);
        }
    }
}
