/*
 * In Start, collects every direct child whose name contains Dialog into the public DialogGOList,
 * in child order. Deeper descendants and children added after Start are not included.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleSettingRoot : MonoBehaviour {

    public List<GameObject> DialogGOList;

	// Use this for initialization
	void Start () {

        // A new list replaces any serialized contents.
        this.DialogGOList = new List<GameObject>();

        for (int i = 0; i < this.transform.childCount; i++)
        {
            if (this.transform.GetChild(i).gameObject.name.IndexOf("Dialog") != -1)
            {
                this.DialogGOList.Add(this.transform.GetChild(i).gameObject);
            }
        }

	}
	
}
