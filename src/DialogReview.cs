/*
 * A review-request dialog set up by an outside call to Init. Init hides the dialog and adds Button
 * components to two plain objects. Both choices hide the dialog and pass 1 to DataManager's review
 * flag; only yes also opens the store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogReview : MonoBehaviour
{
    [SerializeField]
    private GameObject _btnYes;
    [SerializeField]
    private GameObject _btnNo;

    public void Init()
    {
        DataManager dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        gameObject.SetActive(false);
        Debug.Log("DialogReview");
        string reviewUrl = "https://play.google.com/store/apps/details?id=jp.co.dornelor.game.nuriepuzzle";
        // The Buttons are created here rather than serialized, so clicks do nothing until Init has
        // run.
        _btnYes.AddComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("DialogReview _btnYes");
            Application.OpenURL(reviewUrl);
            // Both handlers pass 1, so yes and no store the same flag value; yes differs only by
            // opening the URL.
            dataManager.SetIsReviewEndFunc(1);
            gameObject.SetActive(false);
        });
        _btnNo.AddComponent<Button>().onClick.AddListener(() =>
        {
            Debug.Log("DialogReview _btnNo");
            gameObject.SetActive(false);
            dataManager.SetIsReviewEndFunc(1);
        });
    }
}
