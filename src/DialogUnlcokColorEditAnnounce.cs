/*
 * An announcement dialog whose close button hides it and then hands over to other dialogs found by
 * object name. It asks the push-usage prompt and then a collaboration dialog to show, each only if
 * its object exists in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUnlcokColorEditAnnounce : MonoBehaviour {

    [SerializeField]
    private Button _btnClose;

	// Use this for initialization
	void Start () {

        this._btnClose.onClick.AddListener(() => { 
            this.gameObject.SetActive(false);
            // GameObject.Find returns only active objects, so a manager that is inactive at click
            // time is skipped.
            GameObject go = GameObject.Find("DialogUsePushManager");
            if (go)
            {
                go.GetComponent<DialogUsePushManager>().ShowDialogUsePushFunc();
            }

            // The collaboration dialog is requested after the push prompt, and independently of
            // whether that prompt was found.
            if(GameObject.Find("CollaborationManager")){

                CollaborationManager collabMan = GameObject.Find("CollaborationManager").GetComponent<CollaborationManager>();
                collabMan.ShowDialogFunc();

            }

        
        });
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
