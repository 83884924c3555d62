using UnityEngine;
using UnityEngine.SceneManagement;


public class CancasScalerIPhoneX : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
}
