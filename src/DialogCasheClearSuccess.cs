/*
 * Confirms the cache was cleared, in English when the language is not Japanese. On OK it records
 * Game as the old scene and SelectStage as the current one, then loads SelectStage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DialogCasheClearSuccess : MonoBehaviour
{
  [SerializeField]
  private Text _textExplain;
  [SerializeField]
  private Button _btnOK;

  // Use this for initialization
  void Start()
  {
    if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
    {
      _textExplain.text = "Cache deleted.";
    }

    _btnOK.onClick.AddListener(()=>
			       {

				 StatusManager.OldScene = "Game";
				 StatusManager.NowScene = "SelectStage";
				 SceneManager.LoadScene("SelectStage");
			       });
  }
}
