/*
 * Downloads, or takes from the cache, the asset bundle for the current NurieNum, then instantiates
 * its prefab and spreads the prefab's children into the scene. AssetDownLoadStartFunc is a
 * coroutine that checks reachability, builds the URL from _assetURL and waits for the download. It
 * then moves the outline lines under a new root beside _nuriePartsParent and the fillable parts
 * under _nuriePartsParent. SetAssetTextureFunc gives each object its depth, decal color and
 * shader. Error paths use DialogManager, and the dialog's buttons lead back to SelectStage.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

//----------------------------------------------------------------
// <summary>
// アセットバンドルからデータを読み込む
// </summary>
//----------------------------------------------------------------
public class NurieLoadAssetBundle : MonoBehaviour
{
	/// <summary>
	/// NurieManager.
	/// </summary>
	[SerializeField] private NurieManager _nurieManager;

	/// <summary>
	/// 塗り絵の親オブジェクト.
	/// </summary>
	[SerializeField] private GameObject _nurieParent;
	/// <summary>
	/// GameScene内の _nuriePartsParent.
	/// </summary>
	[SerializeField] private GameObject _nuriePartsParent;

	/// <summary>
	/// DialogManager.
	/// </summary>
	[SerializeField] private DialogManager _dialogManger;
	/// <summary>
	/// Hidden in Start and shown only by DspDialogBMDataErrorFunc.
	/// </summary>
	[SerializeField] private GameObject _dialogLoadAssetError;

	/// <summary>
	/// Loading indicator that both error methods hide.
	/// </summary>
	[SerializeField] private GameObject _nowLoadingGO;

	/// <summary>
	/// Base URL; "Android/" and the bundle path are appended directly, so it must end with a
	/// separator.
	/// </summary>
	[SerializeField] private string _assetURL;

	//----------------------------------------------------------------
	/// <summary>
	/// Start
	/// </summary>
	//----------------------------------------------------------------
	private void Start()
	{
		_dialogLoadAssetError.SetActive(false);
	}

	//----------------------------------------------------------------
	/// <summary>
	/// AssetBundleからデータをロードする
	/// ゲーム画面数字データ
	/// NurieNum 数字で画像の切り替え
	/// </summary>
	//----------------------------------------------------------------
	public IEnumerator AssetDownLoadStartFunc()
	{
		Debug.Log("Caching.spaceOccupied : " + Caching.spaceOccupied);
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			// 通信エラーダイヤログ処理
			DspDialogErrorFunc();
			// Ends before any download, so no picture is placed.
			yield break;
		}

		_nurieManager = GetComponent<NurieManager>();

		// For example, NurieNum 3 gives "nurie/nurie3/nuriego3.assetBundle" and the asset name
		// "nurieGO3".
		var assetBundleStr = "nurie/nurie" + _nurieManager.NurieNum + "/nuriego" + _nurieManager.NurieNum + ".assetBundle";
		var assetStr = "nurieGO" + _nurieManager.NurieNum;

		Debug.Log("assetBundleStr : " + assetBundleStr);
		Debug.Log("assetStr : " + assetStr);

		//外部ストレージにデータがない場合はダウンロードする
		var platform = "Android/";

		var url = _assetURL + platform + assetBundleStr;
		//テスト用
		if (StatusManager.IsDebugDsp)
		{
			// Every "release" in the whole URL is replaced, not only the path segment.
			url = url.Replace("release", "dev");
		}

		Debug.LogWarning(url);
		var www = WWW.LoadFromCacheOrDownload(url, 0);

		// Polls once per frame until the request completes, successfully or not.
		while (!www.isDone)
		{
			yield return null;
		}

		if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("TEST: BuiltBundles ERORR");
			DspDialogErrorFunc();
			_dialogManger.SetTextFunc("通信エラーのため\nギャラリー画面に戻ります。");
			yield break;
		}

		var bundle = www.assetBundle;
		var asset = bundle.LoadAsset(assetStr);
		var assetGO = asset == null ? null : Instantiate(asset) as GameObject;

		if (assetGO == null)
		{
			Debug.LogError("TEST: BuiltBundles ERORR" + assetGO);
			bundle.Unload(false);
			DspDialogErrorFunc();
			yield break;
		}

		assetGO.transform.SetParent(_nurieParent.transform);
		assetGO.transform.localPosition = Vector3.zero;
		//		对象默认大小是1024
		assetGO.transform.localScale = Vector3.one * 0.3125f * 2;

		// Iterates backward because moving a child out of assetGO shifts the indices of the
		// children after it.
		for (int childIndex = assetGO.transform.childCount - 1; childIndex >= 0; childIndex--)
		{
			var child = assetGO.transform.GetChild(childIndex).gameObject;
			if (child.name.IndexOf("blockPartsWakuRoot") != -1)
			{
				var go = new GameObject("blockPartsWakuRoot");
				go.transform.SetParent(_nuriePartsParent.transform.parent);
				go.transform.localPosition = _nuriePartsParent.transform.localPosition;
				go.transform.localScale = _nuriePartsParent.transform.localScale;

				for (var lineIndex = child.transform.childCount - 1; lineIndex >= 0; lineIndex--)
				{
					var lineChild = child.transform.GetChild(lineIndex).gameObject;
					// An outline named "lineX" is matched by name to the scene object "X". Only
					// its x, y and scale are copied, so whether that part was already moved does
					// not change the result.
					var lineName = lineChild.name.Replace("line", string.Empty);

					var goSet = GameObject.Find(lineName);
					lineChild.transform.SetParent(go.transform);
					// Each line gets its own depth: index 0 sits at z 30000 and index 2 at 29000.
					lineChild.transform.localPosition = new Vector3(goSet.transform.localPosition.x,goSet.transform.localPosition.y,30000f-(lineIndex*500));
					lineChild.transform.localScale = goSet.transform.localScale;
					Destroy(lineChild.GetComponent<MeshCollider>());
					SetAssetTextureFunc(lineChild,true);
				}
				Destroy(child);

			}
			else
			{
				SetAssetTextureFunc(child,false);
			}
		}

		// At this point only children without a Renderer are still under assetGO, so they are
		// destroyed with it.
		Destroy(assetGO);
		// Unload(false) frees the bundle but keeps the assets already loaded, which the moved
		// objects still use.
		www.assetBundle.Unload(false);
		Debug.Log("asset bundle load finished");
	}

	private void SetAssetTextureFunc(GameObject go,bool isWakuLine)
	{
		float MaxBlockVal = 480f;
		GameBlockPartsWH gameWH = null;
		if (go.name.IndexOf("blockParts") != -1)
		{
			gameWH = go.AddComponent<GameBlockPartsWH>();
			gameWH.SetBlockWHFunc(go);
		}

		// Objects without a Renderer stay under assetGO, even if a GameBlockPartsWH was added
		// above.
		if (!go.GetComponent<Renderer>())
		{
			return;
		}

		if (!isWakuLine)
		{
			go.transform.SetParent(_nuriePartsParent.transform);
			if (go.name.IndexOf("blockParts") != -1)
			{
				var blockNum = go.name.Replace("blockParts", string.Empty);
				// The suffix must be an integer, because Convert.ToInt32 throws a FormatException
				// on anything else.
				var nowVal = System.Convert.ToInt32(blockNum);
				// For example, blockParts12 gets z 4000 - 120 = 3880.
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y,
					4000f - nowVal * 10);
				// sharedMaterial is changed, so every renderer using that material turns white.
				go.GetComponent<Renderer>().sharedMaterial.SetColor("_DecalColor", Color.white);

				// A part with an area under 480 moves 300 further, for example from 3880 to 3580.
				if (gameWH && gameWH.GetBlockAreaValFunc() < MaxBlockVal)
				{
					go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y,
						go.transform.localPosition.z - 300);
				}
			}
			else
			{
				// Non-numbered parts all share one depth.
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -2300f);
			}
		}

		if (go.name.IndexOf("blockParts") != -1 || go.name.IndexOf("waku") != -1)
		{
			//NOTE シェーダーを変更する
			var material = go.GetComponent<Renderer>().sharedMaterial;
			var shader = Shader.Find("UNOShader/_Library/UNLIT/UNOShaderUNLIT Transparent Decal ");
			if (shader)
			{
				material.shader = shader;
			}
			// Set even when the shader was not found and the old shader remains.
			go.GetComponent<Renderer>().sharedMaterial.SetFloat("_Transparency", 1f);
		}
	}

	/// <summary>
	/// Error Dialodの表示
	/// </summary>
	public void DspDialogErrorFunc()
	{
		Debug.Log("_dialogManger : " + _dialogManger);
		_dialogManger.SetTextFunc("通信エラーです。\n問題をダウロード出来ませんでした。");
		// Both buttons do the same thing: they record Game as the previous scene and load
		// SelectStage.
		_dialogManger.SetButtonFunc("btnYes", () =>
		{
			StatusManager.OldScene = "Game";
			StatusManager.NowScene = "SelectStage";
			SceneManager.LoadScene("SelectStage");
		});
		_dialogManger.SetButtonFunc("btnClose", () =>
		{
			StatusManager.OldScene = "Game";
			StatusManager.NowScene = "SelectStage";
			SceneManager.LoadScene("SelectStage");
		});
		_nowLoadingGO.SetActive(false);
	}

	/// <summary>
	/// Destroys the given object and shows the separate error object rather than the DialogManager
	/// text.
	/// </summary>
	public void DspDialogBMDataErrorFunc(GameObject go)
	{
		Debug.Log("_dialogManger : " + _dialogManger);
		Destroy(go);
		_dialogLoadAssetError.SetActive(true);
		_nowLoadingGO.SetActive(false);
	}

	public string GetAssetURL()
	{
		return _assetURL;
	}

	private IEnumerator DelayMethod(float waitTime, System.Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}
}
