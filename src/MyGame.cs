/*
 * Runs the race session around a MyGamePlay instance. Start creates that instance before
 * CarChange.StartGame can call its Start, advances and plays the music, and records the Player's
 * position. Update shows turbo availability and count, adds time to GameTime while the session is
 * Started, and sums the Player's travel. OnDestroy adds that total, truncated, to
 * Profile.TotalDistance.
 */
using UnityEngine;
using UnityEngine.UI;
using MyGamePlayNameSpace;
using Commands;

public class MyGame : MonoBehaviour {

    public MyGamePlay Game;

    private int _coins;
    private double _totalDistance;
    private Vector3 _prePosition;
    public bool GameIsStarted;
    
	// Use this for initialization
	void Start () {
        _coins = Profile.GetCoins();
        Game = new MyGamePlay();
        var music = GameObject.Find("Musics").GetComponent<Musics_SoundsController>();
        if(music != null)
        {
            music.NextMusic();
            music.PlayerCurrentMusic();
        }
        var Me = GameObject.FindGameObjectWithTag("Player");
        _prePosition = Me.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        GameObject.Find("Turbo").GetComponent<Image>().enabled = Game.CanTurbo();
        GameObject.Find("Turbo Off").GetComponent<Image>().enabled = !Game.CanTurbo();
        GameObject.Find("Turbo Count").GetComponent<Text>().text = Game.TurboCount.ToString();
        
        if(Game.Started == MyGamePlay.StartedModes.Started)
        {
            Game.GameTime += Time.deltaTime;
            GameIsStarted = true;
        }

        var Me = GameObject.FindGameObjectWithTag("Player");
        // Summing per frame counts the whole path driven, not just the straight line from start to
        // end.
        _totalDistance += Vector3.Distance(Me.transform.position, _prePosition);
        _prePosition = Me.transform.position;

	}

    void OnDestroy()
    {
        Profile.TotalDistance += (int)_totalDistance;
    }

    public void Turbo()
    {
        var command = new TurboCommand();
        command.Game = this.Game;
        // Turbo goes through a TurboCommand bound to this session rather than calling Game
        // directly.
        CommandExecuter.Execute(command);
    }

    void OnGUI()
    {
    }
}
