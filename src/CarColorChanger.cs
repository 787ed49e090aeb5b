/*
 * Applies the profile color to every object in the scene tagged "to_color", at start and whenever
 * Profile raises a color change.
 */
using UnityEngine;

public class CarColorChanger : MonoBehaviour {

	/// <summary>
	/// Unsubscribing stops the static event from calling this component after it is destroyed.
	/// </summary>
	void OnDestroy(){
		Profile.OnCarColorChanged -= ChangeColor;
	}
	void Start () {
		Profile.OnCarColorChanged += ChangeColor;
		ChangeColor ();
	}

	void ChangeColor(){
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("to_color");
		foreach (GameObject obj in objs) {
			obj.renderer.material.SetColor("_Color" , Profile.GetColor());
		}

	}
}
