/*
 * On click, hides the object two levels above this button, then instantiates the Dialog/DialogAUSP
 * prefab from Resources with no parent, unit scale and zero local position.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DialogAUSP表示
/// </summary>
public class BtnShowDialogAUSP : MonoBehaviour
{

    void Start()
    {
        // アクティブ
        this.gameObject.GetComponent<Button>().onClick.AddListener(()=>
        {
            this.transform.parent.parent.gameObject.SetActive(false);
            GameObject tmpGO=GameObject.Instantiate( Resources.Load<GameObject>("Dialog/DialogAUSP") );
            tmpGO.transform.localScale=Vector3.one;
            tmpGO.transform.localPosition=Vector3.zero;
            tmpGO.SetActive(true);
        });
    }

    void Update()
    {
    }
}
