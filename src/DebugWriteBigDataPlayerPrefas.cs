/*
 * Debug button that writes a large amount of random colouring progress to test save storage. It
 * writes to PlayerPrefs or to Easy Save 2 files, depending on _isPlayerprefas.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugWriteBigDataPlayerPrefas : MonoBehaviour {

	[SerializeField]
	private bool _isPlayerprefas;

	void Start () {

		PlayerPrefs.SetInt("aaa", 1);

		this.GetComponent<Button>()
			.onClick.AddListener (() => {

				Debug.Log ("DebugWriteBigDataPlayerPrefas");

				//塗り色番号を大量に書き込む
				for(int i = 0; i < 200; i++){
					// 200 × 250 gives 50,000 colour numbers, each from 0 to 3, because the integer
					// Random.Range excludes its upper bound.
					for(int j = 0; j < 250; j++){
						int colorNum = Random.Range(0, 4);
						if(_isPlayerprefas){
							PlayerPrefs.SetInt("progressNurieColorNum" + i + "Parts" + j, colorNum);
						}else{
							// The ?tag= form stores each part as a tag inside one file per i,
							// giving 200 files of 250 entries.
							ES2.Save<int>(colorNum, "debug_nurieColorNum_" + i + ".es?tag=partsNum" + j);
						}
					}
				}

				//塗り色を書き込む
				for(int i = 0; i < 1; i++){
					for(int j = 0; j < 250; j++){
						if(_isPlayerprefas){
							// Channels here are whole numbers from 0 to 3, while the Easy Save
							// branch stores floats from 0 to 1.
							PlayerPrefs.SetString("progressNurieColor" + i + "Parts" + j,
								Random.Range(0, 4) + "," + Random.Range(0, 4) + "," + Random.Range(0, 4) + ",1");
						}else{
							Color color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
							ES2.Save<Color>(color, "debug_nurieColor_" + i + ".es?tag=partsColor" + j);
						}
					}
				}
			});
	}
}
