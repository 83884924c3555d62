/*
 * Pops a dialog in with a scale animation and destroys it when closed. OnEnable scales the anim
 * root from zero to full size over 0.75 seconds after a 0.25 second delay. Start points the canvas
 * at the main camera, if one is found, and hooks the close button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DialogAUSP : MonoBehaviour
{
	[SerializeField]
	private GameObject _animeRoot;
	[SerializeField]
	private Button _btnClose;



	// Use this for initialization
	void Start()
	{
		GameObject cameraGO = GameObject.Find("Main Camera");
		Canvas canvas = gameObject.GetComponent<Canvas>();
		if(cameraGO)
		{
			canvas.worldCamera = cameraGO.GetComponent<Camera>();
			canvas.GetComponent<CanvasScaler>().matchWidthOrHeight = 0.428f;
		}

		_btnClose.onClick.AddListener(()=>
			{
				Destroy(gameObject);
			});
	}


	private void OnEnable()
	{
		_animeRoot.transform.localScale = Vector3.zero;
		_animeRoot.transform.DOScale(1.0f, 0.75f).SetEase(Ease.OutBack).SetDelay(0.25f);
	}
}
