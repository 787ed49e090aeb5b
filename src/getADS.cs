/*
 * Downloads an image from URL and, if there is no error, shows a 1600 by 198 region from its
 * bottom-left corner as the Image sprite.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class getADS : MonoBehaviour {
	public string URL;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(LoadAds());
	}
	
	IEnumerator LoadAds()
	{
		WWW ads = new WWW(URL);
		yield return ads;
		if (ads.error == null)
			GetComponent<Image>().sprite = Sprite.Create(ads.texture, new Rect(0,0,1600,198), new Vector2(0,0));
		}
}
