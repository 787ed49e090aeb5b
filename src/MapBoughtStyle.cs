/*
 * Each frame shows the Bought or NotBought sprite in this object's Image, depending on whether
 * Profile records map MapIndex as bought.
 */
using UnityEngine;
using UnityEngine.UI;
public class MapBoughtStyle : MonoBehaviour {

    public int MapIndex;
    public Sprite Bought;
    public Sprite NotBought;

	// Update is called once per frame
	void Update () {

        var bought = IsBought();

		GetComponent<Image>().sprite = bought ? Bought : NotBought;
	}

    private bool IsBought()
    {
        return Profile.IsMapBought(MapIndex);
    }
}
