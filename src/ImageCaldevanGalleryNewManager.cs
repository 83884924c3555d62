/*
 * Hides its Image at start, and only shows it with an endlessly repeating wobble when
 * DataManager.GetIsStageClearFunc(40004) returns anything other than 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ImageCaldevanGalleryNewManager : MonoBehaviour
{
    // Managerクラス
    private DataManager _dataManager;
    private Image _image;
                      // Use this for initialization
    private void Start()
    {
        InitFunc();
    }
    private void InitFunc()
    {
        _image=this.GetComponent<Image>();
        _image.enabled=false;
        _dataManager=GameObject.Find("DataManager").GetComponent<DataManager>();
        if(_dataManager.GetIsStageClearFunc(40004)!=1)
        {
            PlayAnimationFunc();
        }
        else{

        }
    }

    private void PlayAnimationFunc()
    {
        _image.enabled=true;
        Sequence sequenceAll=DOTween.Sequence();

        // Each cycle punches the z rotation by 20 degrees over 3 seconds with one vibration, then
        // waits half a second; SetLoops(-1) repeats the cycle forever.
        sequenceAll.Append( this.gameObject.transform.DOPunchRotation( new Vector3(0f,0f,20f) , 3.0f , 1, 1f ) ); ;
        sequenceAll.AppendInterval(0.5f);

        sequenceAll.SetLoops( -1 );
        sequenceAll.Play();
    }

}
