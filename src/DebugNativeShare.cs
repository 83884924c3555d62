/*
 * Debug button that captures the current screen into a texture and passes it to the native share
 * sheet.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DebugNativeShare : MonoBehaviour {

	// Use this for initialization
	void Start () {

		this.GetComponent<Button>()
			.onClick.AddListener (() => {
				StartCoroutine(nativeShareFunc());
			});
	}

	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator nativeShareFunc(){
		
		// ReadPixels needs the finished frame, so the capture waits until rendering has ended.
		yield return new WaitForEndOfFrame ();
		
		int width = Screen.width;
		int height = Screen.height;
		
		// 保存用テクスチャを作成
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		
		// 現在のスクリーンを読み込みテクスチャに反映
		tex.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
		tex.Apply();
		
		UM_ShareUtility.ShareMedia( "Title", "Some text to share", tex );
		
		Destroy( tex );
	}

	
}
