/*
 * 説明：シーンによってCanvasスケーラーの画面幅を制御する類
 */
using UnityEngine;

public class SetCanvasScale : MonoBehaviour
{

	[SerializeField] private Canvas _canvas = null;
	[SerializeField] private Camera _camera = null;

	private StatusManager _statusManager = null;

	// Use this for initialization
	void Start()
	{
		//	ステータスマネージャのゲームオブジェクトを参照先にとっておく
		_statusManager = GameObject.Find("StatusManager").GetComponent<StatusManager>();

		// Hands this scene's inspector-assigned canvas and camera to the StatusManager found by
		// name, through SetCanvasAcceptValFunc.
		_statusManager.SetCanvasAcceptValFunc(_canvas, _camera);
	}
}
