/*
 * Switches the game language between Japanese and English from a debug button, saves the choice
 * through DataManager and reloads the Title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DebugChangeLanguage : MonoBehaviour
{
	[SerializeField]	private Button			_button;
	private DataManager m_dataManager;

	private void Start ()
	{
		m_dataManager = GameObject.Find("DataManager").GetComponent<DataManager>();
		
		_button.onClick.AddListener (() => {
			// Any value other than "Japanese", including an empty or unset one, switches to
			// "Japanese".
			if(StatusManager.LanguageStr == "Japanese"){
				StatusManager.LanguageStr = "English";
			}
			else{
				StatusManager.LanguageStr = "Japanese";
			}
			m_dataManager.SetLanguageFunc(StatusManager.LanguageStr);

			SceneManager.LoadScene("Title");
		});
	}
}
