/*
 * Fades this Image in with the Source's speed, measured as distance moved in a frame divided by
 * frame time; alpha is (speed - MinSpeed) * FogDensity, clamped to 0..0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedFilter : MonoBehaviour {

	public Transform Source;
	
	Vector3 pre;
	public float FogDensity;
	public float MinSpeed;
	
	// Use this for initialization
	void Start () {
		pre = Source.position;
	}
	
	// Update is called once per frame
	void Update () {
		var d = Vector3.Distance (pre, Source.position);
		var spd = d / Time.deltaTime;
		pre = Source.position;

		Image img = GetComponent<Image> ();
		Color cur = img.color;
		img.color = new Color (cur.r, cur.g, cur.b, Mathf.Min (0.3f, Mathf.Max (0, (spd - MinSpeed) * FogDensity)));
	}
}
