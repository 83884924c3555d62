/*
 * Explains the ad-removal purchase and starts it. Awake sets the background height and wires the
 * buttons. Yes finds PurchaseManager if the inspector left it empty, starts the ad purchase, and
 * the first time builds a translucent black 800 by 1300 overlay under DialogRoot. No hides the iOS
 * purchase dialog, the overlay and this dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class DialogNoAdsExplain : MonoBehaviour
{
	[SerializeField]
	private PurchaseManager _purchaseManager;

	[SerializeField]
	private Button _btnYes;
	[SerializeField]
	private Button _btnNo;

	[SerializeField]
	private Image _imgBG;

	[SerializeField]
	private GameObject _dialogIOSPurchaseGO;

	/// <summary>
	/// Created on the first Yes click and kept; later clicks reuse the existing object instead of
	/// building another.
	/// </summary>
	private GameObject _purchaseWaitGO;

	// Use this for initialization
	void Awake()
	{
		//背景sizeDeltaをiphone常態に修正
		_imgBG.rectTransform.sizeDelta = new Vector2( _imgBG.rectTransform.sizeDelta.x, 360f);

		Button _btn = _btnYes.GetComponent<Button>();
		_btn.onClick.AddListener(()=>
			{
				if(!_purchaseManager)
				{
					GameObject purchaseManagerGO = GameObject.Find("PurchaseManager");
					if(purchaseManagerGO)
					{
						_purchaseManager = purchaseManagerGO.GetComponent<PurchaseManager>();
					}
				}

				_purchaseManager.PurchaseAdsFunc();

				if(!_purchaseWaitGO)
				{
					GameObject dialogRoot = GameObject.Find("DialogRoot");
					_purchaseWaitGO = new GameObject("purchaseWaitGO");

					Image _purchaseWaitImage = _purchaseWaitGO.AddComponent<Image>();

					_purchaseWaitImage.sprite = Resources.Load<Sprite>("white10px");
					_purchaseWaitImage.type = Image.Type.Sliced;//サイズを変更しても最初に作成したサイズに見える
					_purchaseWaitImage.rectTransform.sizeDelta = new Vector2(800f, 1300f);
					_purchaseWaitImage.transform.SetParent(dialogRoot.transform);
					// Zero position and unit scale after SetParent keep the overlay centred in
					// DialogRoot at its own size, whatever the parent's transform.
					_purchaseWaitImage.transform.localPosition = Vector3.zero;
					_purchaseWaitImage.transform.localScale = Vector3.one;
					// An alpha of 186/255 is about 0.73, giving black at roughly 73% opacity.
					_purchaseWaitImage.color = new Color(0f,0f,0f,186f/255);
				}
			});

		Button btnNo = _btnNo.GetComponent<Button>();
		btnNo.onClick.AddListener(()=>
			{
				Debug.Log("DialogNoAdsExplain btnNo click");
				if(_dialogIOSPurchaseGO)
				{
					_dialogIOSPurchaseGO.SetActive(false);
				}

				if(_purchaseWaitGO)
				{
					_purchaseWaitGO.SetActive(false);
				}

				this.gameObject.SetActive(false);
			});
	}
	void Start()
	{
	}


	// Update is called once per frame
	void Update()
	{

	}
}
