/*
 * Localizes the ink explanation dialog for languages other than Japanese. The Yes button gets the
 * tutorial sprite, No gets the English No sprite, and the explanation text is replaced and moved
 * down.
 */
using UnityEngine;
using UnityEngine.UI;


public class DialogInkExplainLocalization : MonoBehaviour
{
	[SerializeField]
	private Image _btnYes;
	[SerializeField]
	private Image _btnNo;

	[SerializeField]
	private Text _txtExplainCacheClear;


	// Use this for initialization
	void Start()
	{
		if(StatusManager.LanguageStr != SystemLanguage.Japanese.ToString())
		{
			_btnYes.sprite = Resources.Load<Sprite>("english/dialog/btnTutorial");
			_btnYes.SetNativeSize();

			_btnNo.sprite = Resources.Load<Sprite>("english/dialog/btnNo");
			_btnNo.SetNativeSize();

			// Vector3.up * -100f is (0, -100, 0), so the local x and z are also set to zero, not
			// just y.
			_txtExplainCacheClear.transform.localPosition = Vector3.up * -100f;
			_txtExplainCacheClear.text = "Rainbow color ink has been cleared\nYou can choose 4 colors of illustration freely\nIt will be like an item.\n\nHow to use iridescent ink\nPlease see the tutorial.";
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
