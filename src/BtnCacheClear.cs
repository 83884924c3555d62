/*
 * Hides the cache-clear dialog at start; a click then hides the panel two levels above this button
 * and shows that dialog in its place.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtnCacheClear : MonoBehaviour
{

    [SerializeField]
    private Button _btnCacheClear;
    [SerializeField]
    private GameObject _dialogCacheClearGO;

    // Use this for initialization
    void Start()
    {
        _dialogCacheClearGO.SetActive(false);
        GetComponent<Button>().onClick.AddListener(
            () =>
            {
                transform.parent.parent.gameObject.SetActive(false);
                _dialogCacheClearGO.SetActive(true);
            }
        );
    }

    // Update is called once per frame
    void Update()
    {

    }
}
