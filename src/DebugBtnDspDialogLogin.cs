/*
 * Makes the attached Button activate the login dialog object when it is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBtnDspDialogLogin : MonoBehaviour
{
    [SerializeField] GameObject _dialogDspLogin;

    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            _dialogDspLogin.SetActive(true);
        });
    }
}
