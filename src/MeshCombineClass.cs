/*
 * Merges every child mesh into one new mesh on this object's MeshFilter, then puts the object on
 * the "Nurie" layer.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]

public class MeshCombineClass : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetMeshCombineFun()
    {
        // GetComponentsInChildren includes this object's own MeshFilter, so its current mesh is
        // merged too and the loop deactivates this object; the active assignment below turns it
        // back on.
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];

        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            // localToWorldMatrix bakes each child's world placement into the merged vertices.
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.SetActive(false);
        }

        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);

        transform.gameObject.active = true;
        gameObject.layer = LayerMask.NameToLayer("Nurie");
    }
}
