/*
 * Loads scenes by name and records each departed level index in a static list shared by all
 * instances. Escape or LoadPreviousLevel can then walk back along that history.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class loadnewscene : MonoBehaviour
{
    private static List<int> _stack = new List<int>();
	public bool ActiveEscape = true;
	
    public void LoadNextLevel(string name)
    {
        _stack.Add(Application.loadedLevel);
        Application.LoadLevel(name);
    }

    public void LoadNextLevelAsync(string name)
    {
        _stack.Add(Application.loadedLevel);
        StartCoroutine(LoadNextLevelAsyncProc(name));
    }

    private IEnumerator LoadNextLevelAsyncProc(string name)
    {
        yield return Application.LoadLevelAsync(name);
    }

    public void LoadPreviousLevel()
    {
        if (_stack.Count == 0)
        {
            // An empty history throws; Update checks Count first, so Escape never reaches this.
            throw new UnityException(("There's no Page ro back!!!!"));
        }

        Application.LoadLevel(_stack.Last());
        _stack.RemoveAt(_stack.Count - 1);
    }

    public void ReloadLevel ()
    {
        // Reloading pushes nothing, so the history stays unchanged.
        Application.LoadLevel (Application.loadedLevel);
    }

    public void Exit ()
    {
        Application.Quit();
    }
    
	void Update ()
	{
		if (ActiveEscape && Input.GetKeyDown(KeyCode.Escape) && _stack.Count >0)
		{
			LoadPreviousLevel();
        }
	}
	
	public void GotoURLPage (string url)
	{
		Application.OpenURL(url);
	}
	
	public void Open_Help ()
	{
		// This loads without pushing, so going back from help skips the scene that opened it and
		// returns to the one before.
		Application.LoadLevel ("help_new_OPEN_FROM_About");
	}
}
