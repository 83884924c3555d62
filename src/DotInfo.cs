using UnityEngine;

public class DotInfo : MonoBehaviour {

    public int DotNum = 0;
    public int BlockPartsNum = 0;
    public GenNurieBlock GenNurieBlock;
    public bool IsAroundDot = false;

    public bool ExtensionDotEnd = false;  // 延長済み
    public bool IsExtensionStop = false;          // 延長ストップ

    // Use this for initialization
    void Start () {



	}

	// Update is called once per frame
	void Update () {

    }

    public void SetPlacementDotNumFunc()
    {
        GenNurieBlock.SetPlacementDotNumFunc(DotNum);
    }




}
