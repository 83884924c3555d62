using UnityEngine;

public class IOSPurchaseBtn : MonoBehaviour
{
    [SerializeField]
    PurchaseManager _purchaseManager;
    [SerializeField]
    GameObject _dialogNoAdsExplainGO;

    // Start is called before the first frame update
    void Start()
    {

    }
}
