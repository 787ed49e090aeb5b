using UnityEngine;
using UnityEngine.UI;

public class MapBoughtPriceOn_OFF : MonoBehaviour {

    public int MapIndex;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Blanks the price once the map is bought; this class never restores the text.
        if(Profile.IsMapBought(MapIndex))
        {
            GetComponent<Text>().text = string.Empty;
        }
	}
}
