/*
 * Stores a snapshot of another object's local position and its x and y scale, and reports them
 * along with their product as an area; for example, a scale of 2 by 3 gives 6.
 */
using UnityEngine;

public class GameBlockPartsWH : MonoBehaviour {
    [SerializeField] private Vector2 _whV2;
    [SerializeField] private Vector2 _defPos;

    private void Start() {

    }

    private void Update() {

    }

    public void SetBlockWHFunc(GameObject go) {
        _defPos = go.transform.localPosition;
        Vector3 v3 = go.transform.localScale;
        _whV2 = new Vector2(v3.x, v3.y);
    }

    public Vector2 GetBlockWHFunc() {
        return _whV2;
    }

    public Vector2 GetBlockDefPosFunc() {
        return _defPos;
    }

    public float GetBlockAreaValFunc() {
        return _whV2.x * _whV2.y;
    }
}
