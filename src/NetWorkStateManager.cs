/*
 * Reports the device as online whenever Application.internetReachability is anything but
 * NotReachable, and also keeps the result in _isNetwork.
 */
using UnityEngine;

public class NetWorkStateManager : MonoBehaviour
{
	private bool _isNetwork;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	//ネットワーク切断判定取得
	public bool GetIsNetworkStateFunc(){
		Debug.Log("Application.internetReachability : " + Application.internetReachability);
		if(Application.internetReachability == NetworkReachability.NotReachable){
			_isNetwork = false;
		}else{
			_isNetwork = true;
		}	
		return _isNetwork;
	}
}
