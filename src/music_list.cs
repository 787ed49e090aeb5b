/*
 * Plays a random clip from musics whenever the AudioSource stops, and shows the clip's name in the
 * top-left for TimeToDisplayGUI seconds.
 */
using UnityEngine;
 
public class music_list : MonoBehaviour {
	public AudioClip[] musics;
	public int track;
	public string TrackName;
	public bool DisplayTrackName;
	float DisplayTime;
	public float TimeToDisplayGUI = 7;

	void Start () {
	}
	
	void Update () {
		if(!GetComponent<AudioSource>().isPlaying)
		play_now();
		if(DisplayTrackName)
			DisplayTime += Time.deltaTime;
	}
	
	void OnGUI()
	{
		GUIStyle myStyle = new GUIStyle();
		myStyle.normal.textColor = Color.white;
		myStyle.fontSize = Screen.width/30;
		GUI.depth = 0;
		
		if(DisplayTrackName)
		{
			if(DisplayTime < TimeToDisplayGUI)
			{
			GUI.Label(new Rect(0,0, 300, 100),TrackName,myStyle);
			}else
			{
				DisplayTrackName = false;
			}
		}else
		{
			// The timer resets only while the name is hidden, so each new track starts counting
			// from zero.
			DisplayTime = 0;	
		}
		
	}
	
	 public void play_now ()
	    {
		     // The index runs from 0 to Length - 1, and the same track can repeat; an empty musics
		     // array makes the indexing throw.
		     track = Random.Range(0, musics.Length);
		     TrackName = musics[track].name;
		     DisplayTrackName = true;
		     GetComponent<AudioSource>().clip = musics[track];
		     GetComponent<AudioSource>().Play();
	    }
}
