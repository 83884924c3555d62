/*
 * Debug button that loads a bundled sprite's texture and scales it to 640×640 with point sampling.
 * It then copies the texture and hands the copy to TwitterManager to tweet.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTweet : MonoBehaviour {

	void Start () {

		this.GetComponent<Button>()
			.onClick.AddListener (() => {

				TwitterManager twitterManager = GameObject.Find ("TwitterManager").GetComponent<TwitterManager>();

				Texture2D tex = Instantiate<Sprite>(Resources.Load<Sprite>("dailyBonus/sprite/iconInkDebug")).texture;
				Debug.Log("texture : " + tex);
				tex.filterMode = FilterMode.Point;
				TextureScale.Point(tex, 640, 640);
				tex.Apply();

				// 投稿用にテクスチャを複製
				Texture2D shareTex = new Texture2D(tex.width, tex.height, tex.format, tex.mipmapCount > 1);
				// The copy keeps the source's size, format and mipmap setting, so the raw data can
				// be loaded into it byte for byte.
				shareTex.LoadRawTextureData(tex.GetRawTextureData());

				twitterManager.StartCoroutine(twitterManager.TweetFunc("test msg and texture.", "#ロジック2018 https://share.example/app", shareTex));
				twitterManager.TweetFunc("test", "test tag", shareTex);
			});
	}

	Texture2D CaptureScreenshot(){
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		tex.Apply();
		return tex;
	}
}
