/*
 * Sizes UI elements to the screen width at start. The button root scales by width over 640, and
 * the dot root becomes a width-by-width square offset by minus half the width on both axes. The
 * canvas scaler's reference resolution becomes width by width, and the frame object is scaled to
 * the width on every axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetCanvas : MonoBehaviour
{
    [SerializeField]
    GameObject _wakuGO;
    [SerializeField]
    GameObject _btnRootGo;
    [SerializeField]
    GameObject _dotRootGo;

    // Start is called before the first frame update
    void Start()
    {
        // Example: a 1280-pixel-wide screen gives a rate of 2, doubling the button root's size.
        float screenWidthRate = (float)Screen.width / 640 ;
        _btnRootGo.transform.localScale = new Vector3(screenWidthRate, screenWidthRate, 1) ;

        RectTransform dotRootRectTrans = _dotRootGo.GetComponent<RectTransform>();
        //map Pos 636 : -288
        dotRootRectTrans.localPosition = new Vector3((float)-Screen.width / 2 , (float)-Screen.width/2);
        dotRootRectTrans.sizeDelta = new Vector2(Screen.width, Screen.width);

        CanvasScaler uiCanvasScaler = GetComponent<CanvasScaler>();
        uiCanvasScaler.referenceResolution = new Vector2(Screen.width ,Screen.width);

        _wakuGO.transform.localScale = new Vector3(Screen.width, Screen.width, Screen.width);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
