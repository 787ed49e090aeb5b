/*
 * Toggles the visibility of the Text component on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideText : MonoBehaviour 
{
	public void ShowHide (bool show)
    {
	this.GetComponent<Text>().enabled=show;
	}
}
