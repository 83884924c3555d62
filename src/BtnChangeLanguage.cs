/*
 * Switches the app language between Japanese and English on click, saves the choice through
 * DataManager, hides the enclosing panel and reloads the Title scene, while OnEnable relabels four
 * texts to match the current language.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtnChangeLanguage : MonoBehaviour
{
    [SerializeField]
    private Text _text1;
    [SerializeField]
    private Text _text2;
    [SerializeField]
    private Text _text3;
    [SerializeField]
    private Text _text4;


    DataManager _dataManager;

    // Use this for initialization
    void Start()
    {
        _dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
        GetComponent<Button>().onClick.AddListener(
            () =>
            {
                // Any value other than "Japanese" switches to Japanese, so an unexpected language
                // string falls back to Japanese.
                if (StatusManager.LanguageStr == "Japanese")
                {
                    StatusManager.LanguageStr = "English";
                }
                else
                {
                    StatusManager.LanguageStr = "Japanese";
                }
                _dataManager.SetLanguageFunc(StatusManager.LanguageStr);
                transform.parent.parent.gameObject.SetActive(false);
                UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
            }
        );
    }

    private void OnEnable()
    {
        // The current language's code comes first, so Japanese shows JA / EN and anything else
        // shows EN / JA.
        if (StatusManager.LanguageStr == "Japanese")
        {
            _text1.text = "言語";
            _text2.text = "JA";
            _text3.text = "/";
            _text4.text = "EN";
        }
        else
        {
            _text1.text = "Language";
            _text2.text = "EN";
            _text3.text = "/";
            _text4.text = "JA";
        }

    }

}
