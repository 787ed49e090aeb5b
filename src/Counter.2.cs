using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down from Max, one step every InterVal_Seconds, and shows a blank label once the count
/// runs out.
/// </summary>
public class Counter : MonoBehaviour {

    public float InterVal_Seconds;
    public int Max;
    private float _time;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // This is checked before the division below, so a zero interval throws on every frame.
        if (InterVal_Seconds == 0)
            throw new UnityException("Interval can't be zero!!!");
        _time += Time.deltaTime;
        int value = 0;
        string sval = string.Empty;
        if (_time <= InterVal_Seconds * Max)
        {
            // With Max 3 and interval 1, at 0.5 s the value is (int)2.5 = 2; past 2 s it truncates
            // to 0 and the label goes blank.
            value = (int)(Max - (_time / InterVal_Seconds));
        }
        sval = value > 0 ? value.ToString() : string.Empty;
        GetComponent<Text>().text = sval;
    }
}
