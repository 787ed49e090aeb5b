using UnityEngine;
using UnityEngine.UI;

public class ChangeToggleColor : MonoBehaviour {
	public Color SelectedColor ;
	public Color UnSelectedColor ;
	// Use this for initialization
	void Start () {	

		}
	
	// Update is called once per frame
	void Update () {
		}
	/// <summary>
	/// Reads isOn when called, so it should run after the toggle's value has changed.
	/// </summary>
	public void ChangeColor(){
		GetComponent<Image>().color = GetComponent<Toggle>().isOn ? SelectedColor : UnSelectedColor;
			}
}
