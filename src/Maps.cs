using UnityEngine;

public class Maps : MonoBehaviour {

    public string[] MapNames;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// MapNames must list scene names in map index order; an out-of-range MapIndex throws before
    /// any scene is loaded.
    /// </summary>
    public string GetCurrentMapName()
    {
        var mapIndex = Profile.MapIndex;
        if(mapIndex < 0 || mapIndex >= MapNames.Length)
        throw new UnityException("Not valid Map Index!!!");
        return MapNames[mapIndex];
    }
    
    public void LoadCurrentMap()
    {
        Application.LoadLevel(GetCurrentMapName());
    }
}
