/*
 * Signs the player in to Twitter and opens a compose sheet with a message, one hashtag and, when a
 * texture is given, a PNG saved to the temporary cache. TweetFunc is the entry point: with no
 * session it starts a login whose success callback restarts it; otherwise it writes the image,
 * waits until the file exists, then calls TweetComposeFunc. _imageUrl is shared by these steps, so
 * they must run in that order. Disabling the object stops any sequence still running.
 */
using UnityEngine;
using System.Collections;
using TwitterKit.Unity;

public class TwitterManager : MonoBehaviour
{
	private string _imageUrl;

	// Use this for initialization
	void Start ()
	{
		this.gameObject.AddComponent<TwitterKit.Internal.TwitterInit>();
		TwitterKit.Unity.Twitter.Init();
		this._imageUrl = string.Empty;
		
	}

	public void startLogin(){
		Debug.Log("startLogin()");
		TwitterKit.Unity.Twitter.Init();	
		// Login success goes to LoginCompleteWithCompose, which does nothing, so this login
		// composes no tweet; failures are only logged.
		TwitterKit.Unity.Twitter.LogIn(LoginCompleteWithCompose, error =>{
			Debug.Log(error.message);
		});
	}

	public void LoginCompleteWithEmail(TwitterSession session)
	{
		Debug.Log("LoginCompleteWithEmail()");
		TwitterKit.Unity.Twitter.RequestEmail(session, RequestEmailComplete, error =>{
			Debug.Log(error.message);
		});
	}

	public void RequestEmailComplete(string email)
	{
		Debug.Log("email=" + email);
		LoginCompleteWithCompose(TwitterKit.Unity.Twitter.Session);
	}

	public void LoginCompleteWithCompose(TwitterSession session)
	{
	}

	//ツイートメソッド
	public IEnumerator TweetFunc(string msg, string hashTag, Texture2D texture = null)
	{
		Debug.Log("msg : " + msg + " hashTag : " + hashTag);
		// 未ログインならログインさせる.
		if (TwitterKit.Unity.Twitter.Session == null) {
			Debug.Log("Twitter.Session なし");
			TwitterKit.Unity.Twitter.Init();
			TwitterKit.Unity.Twitter.LogIn((TwitterSession session) => {
				// Stops every coroutine on this component before restarting with the same
				// arguments, so only one posting sequence runs after login.
				this.StopAllCoroutines();
			    this.StartCoroutine(TweetFunc(msg,hashTag,texture));
			}, null);
			// This run ends here; posting continues only from the login callback, and a failed
			// login has no handler.
			yield break;
		}

		//初期化
		_imageUrl = null;

		//画像ありの場合
		if(texture){
			Debug.Log("TweetFunc : " + texture);
			_imageUrl = Application.temporaryCachePath + "/tmpTwitterComposePng.png";
			// PNGデータ化したTwitterUIImageをファイルに保存し、PNGファイルを取得.
			System.IO.File.Delete(_imageUrl);
			// Waits until the old file is gone so that the existence check below can only pass on
			// the newly written file.
			while(System.IO.File.Exists(_imageUrl)){
				yield return null;
			}
			yield return StartCoroutine(SaveTwitterPngFileFunc(texture));

			//成功するまでループ
			while (!System.IO.File.Exists (_imageUrl)) {
				Debug.Log ("ファイルがない : " + _imageUrl);
				yield return null;
			}
		}

		yield return null;

		//Tweet
		TweetComposeFunc(msg, hashTag);
	}

	//Png画像を保存
	private IEnumerator SaveTwitterPngFileFunc(Texture2D texture){
		yield return null;
		var pngData = texture.EncodeToPNG();
		Debug.Log("_imageUrl : " + _imageUrl);
		yield return null;
		System.IO.File.WriteAllBytes(_imageUrl, pngData);	
		
	}

	//Tweet開始
	private void TweetComposeFunc(string msg, string hashTag){
		//キャッシュから画像情報を引っ張る
		string date = "?" + System.DateTime.Now.Second;
		// Adds the current second as a query string; for example, at second 7 the path ends in
		// "tmpTwitterComposePng.png?7". Without a texture there is no image path.
		string imagePath = (_imageUrl == null) ? null : "file://" + _imageUrl + date;
		// A failed compose also logs out, so the next TweetFunc call goes through login again.
		TwitterKit.Unity.Twitter.Compose (TwitterKit.Unity.Twitter.Session, imagePath, msg, new string[]{hashTag}, 
			tweetId => Debug.Log("Tweet Success, tweetId=" + tweetId), error => {Debug.Log("Tweet Failed "+error.message); TwitterKit.Unity.Twitter.LogOut();}, 
			() => Debug.Log("Compose cancelled"));
	}

	//オブジェクトが非アクティブになったら…
	private void OnDisable(){
		// 全てのコルーチンを削除
		this.StopAllCoroutines();
	}
}
