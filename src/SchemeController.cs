/*
 * 説明：URLスキーム制御類
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class SchemeController : MonoBehaviour
{
	private static readonly string URL_RECEIVER_OBJ_PATH = "Prefab/UrlReceiver";
	private static readonly string URL_RECEIVER_OBJ_NAME = "UrlReceiver";
	/// <summary>
	/// Set by the first UrlReceive after each PageOpen, so repeated calls are ignored until
	/// PageOpen runs again.
	/// </summary>
	private static bool s_IsReceived = false;
	private static GameObject m_UrlReciverObj;
	private static Action<string> s_EndCallback;
	public static void PageOpen(string url, System.Action<string> endCallback)
	{
		s_EndCallback = endCallback;
		s_IsReceived = false;

		// 管理用のGameObject参照がnullの場合、リソースをロードし、生成
		if (m_UrlReciverObj == null)
		{
			// The receiver is created once and kept in a static field; renaming it removes the
			// "(Clone)" suffix Unity adds on instantiation.
			m_UrlReciverObj = Instantiate(Resources.Load(URL_RECEIVER_OBJ_PATH)) as GameObject;
			m_UrlReciverObj.name = URL_RECEIVER_OBJ_NAME;
		}

		Application.OpenURL(url);
	}

	// URLスキーマを呼び出したアプリから呼ばれる(UrlReceiver.javaから)
	public static void UrlReceive(string callbackData)
	{
		// 戻り値として自身のアプリのURLが、
		// き連打されるため早期リターンする
		if (s_IsReceived)
		{
			return;
		}
		s_IsReceived = true;

		//　以下　受け取ったクエリの処理
		Uri uri = new Uri(callbackData);

		//　***パラメータのみを取得
		var queryParam = uri.Query;
		// The callback runs only when the URL has a query; it receives Name and Age lines, or an
		// empty string if neither key is present.
		if (!string.IsNullOrEmpty(queryParam))
		{
			//　パラメータのパース
			Dictionary<string, string> queryDic = ParseQueryString(queryParam);
			var responseStr = string.Empty;

			//　射影された値取得
			if (queryDic.ContainsKey("Name"))
			{
				responseStr += "Name: " + queryDic["Name"] + "\n";
			}

			if (queryDic.ContainsKey("Age"))
			{
				responseStr += "Age: " + queryDic["Age"];
			}

			// 処理結果をコールバック先に渡す
			if (s_EndCallback != null)
			{
				s_EndCallback(responseStr);
			}
		}
	}
	// クエリパースメソッド
	private static Dictionary<string, string> ParseQueryString(string query)
	{
		var nv = new NameValueCollection();
		// ? があるか初めはチェック
		bool firstCheck = true;

		// Example: "?Name=a,b&x" yields key "?Name", which becomes "Name" because only the first
		// pair is stripped of '?', with values a and b; "x" has no '=' so its key is null.
		foreach (var param in query.Split('&'))
		{
			var keyAndValue = param.Split('=');

			// & で区切られた最初の = で区切られた最初の要素はキー名
			var key = keyAndValue.Length == 1 ? null : Uri.UnescapeDataString(keyAndValue[0]).Replace('+', ' ');

			// key値に「?」が入っていたら削除
			if (firstCheck)
			{
				if (!string.IsNullOrEmpty(key) && key.Contains("?"))
				{
					key = key.Replace("?", string.Empty);
				}
				firstCheck = false;
			}

			// & で区切られた最初の = で区切られた二つ目の要素は値   
			// 値が nullもしくは"" でなければ , で区切る
			var values = Uri.UnescapeDataString(keyAndValue.Length == 1 ? keyAndValue[0] : keyAndValue[1]).Replace('+', ' ').Split(',');

			// & で区切られた最初の = で区切られた二つ目の要素が nullもしくは要素が0でない ときにコレクションに追加
			foreach (var v in values)
			{
				nv.Add(key, v);
			}
		} // foreach

		// key:ある値 , value:コレクションからkeyに一致する値 でまとめる
		var dic = nv.Keys.Cast<string>().Where(n => n != null).ToDictionary(n => n, m => nv[m]);

		// Null keys are dropped, and the collection's indexer joins repeated values with commas,
		// so Name maps back to "a,b".
		return dic;
	} // ParseQueryString
}
