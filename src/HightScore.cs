using UnityEngine;
using UnityEngine.UI;

public class HightScore : MonoBehaviour {

    // Use this for initialization
    void Start () {
        RefreshHighScore();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// This is only called from Start, so call it again after Profile.HightScore changes.
    /// </summary>
    public void RefreshHighScore()
    {
        GetComponent<Text>().text = Profile.HightScore;
    }

}
