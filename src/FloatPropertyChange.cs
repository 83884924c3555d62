/*
 * Cycles a shared material's float property through floatValues, blending linearly from each value
 * to the next over time seconds and wrapping from last to first.
 */
using UnityEngine;

public class FloatPropertyChange : MonoBehaviour
{

	public string propertyName;
	public float[] floatValues;

	private int currentIndex;
	private int nextIndex;
	private float timer;

	public float time = 2f;

	// Use this for initialization
	void Start()
	{
		if (floatValues == null || floatValues.Length < 2)
		{
			Debug.Log("Need to setup floatValues array in inspector");
		}
		nextIndex = (currentIndex + 1) % floatValues.Length;
	}

	// Update is called once per frame
	void Update()
	{
		timer += Time.deltaTime;
		if (timer > time)
		{
			currentIndex = (currentIndex + 1) % floatValues.Length;
			nextIndex = (currentIndex + 1) % floatValues.Length;
			timer = 0f;
		}

		// E.g. values {0,1} and time 2: one second in, t is 0.5; it is written to the shared
		// material, so every renderer using it changes.
		float t = Mathf.Lerp(floatValues[currentIndex], floatValues[nextIndex], timer / time);
		GetComponent<Renderer>().sharedMaterial.SetFloat(propertyName, t);
	}
}
