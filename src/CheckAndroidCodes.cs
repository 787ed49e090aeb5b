using UnityEngine;
using UnityEngine.UI;

public class CheckAndroidCodes : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // Appends the three AndroidPlugins results to the label's existing text, each followed by
        // "--".
        var text = gameObject.GetComponent<Text>();
        text.text = text.text + AndroidPlugins.getSHA1()+"--";
        text.text = text.text + AndroidPlugins.isEmulator() + "--";
        gameObject.GetComponent<Text>().text += AndroidPlugins.isHacker();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
