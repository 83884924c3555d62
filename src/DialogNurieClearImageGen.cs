/*
 * For non-Japanese players, localizes the dialog shown after clear-image generation. Its button is
 * wired to make the GameClearManager on the NurieManager object finish recovery and save the PNG,
 * then hide this dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogNurieClearImageGen : MonoBehaviour
{
	[SerializeField] Text _textExplain;
	[SerializeField] Button _btnYes;


	void Start()
	{
		if (StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
		{
			_textExplain.text = "Clear image generation is complete.\nI will return to the gallery screen.";
			_btnYes.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Back";

        }

		_btnYes.onClick.AddListener(() => {
			Debug.Log("_btnYes");

			GameClearManager gameClearManager = GameObject.Find ("NurieManager").GetComponent<GameClearManager> ();
			gameClearManager.RecoveryCompleteAndSavePngFunc ();

			this.gameObject.SetActive (false);
		});

	}
}
