/*
 * Stores this button's Image color as the profile's car color.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeColor : MonoBehaviour {

	public void ChangeColorTo(){
		Profile.SetColor(GetComponent<Image>().color);
		}
}
