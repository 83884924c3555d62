/*
 * On start, replaces the challenge label sprite with the english resource unconditionally and
 * resizes it to native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSetLocalizatoin : MonoBehaviour
{
    [SerializeField]
    private Image _txtChallenge;

    private void Start()
    {
        _txtChallenge.sprite = Resources.Load<Sprite>("english/stageSelect/txtChallenge");
        _txtChallenge.SetNativeSize();

    }

}
