/*
 * Plays the objects tagged "Musics" as a looping playlist, one track at a time, and keeps their
 * volume matched to Settings. Update polls every frame: it shows or hides the "Music Player"
 * canvas when Paused changes, keeps all tracks stopped while paused, and moves to the next track
 * once the current one stops playing. PlayerCurrentMusic stops every tagged source, shows the
 * track name, then plays the selected index unless paused. The tagged objects are looked up again
 * on each call, so the index refers to the order FindGameObjectsWithTag returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class Musics_SoundsController : MonoBehaviour
{
    int _currentMusic;

    public bool Paused;
    /// <summary>
    /// Value of Paused on the previous frame, so the canvas toggle runs only when Paused changes.
    /// </summary>
    bool _prePaused;

    // Use this for initialization
    void Start()
    {
        // Subscribing here and unsubscribing in OnDestroy keeps the static event from calling a
        // destroyed component.
        Settings.OnSettingsChanged += SetVolumes;
        SetVolumes();
    }

    // Update is called once per frame
    void Update()
    {
        if (Paused != _prePaused)
        {
            GameObject.Find("Music Player").GetComponent<Canvas>().enabled = !Paused;
            _prePaused = Paused;
            // A resume plays the track that the pause stopped, instead of taking it as finished.
            if (!Paused && MusicsCount() > 0)
                PlayerCurrentMusic();
        }

        GameObject[] allMusics = GameObject.FindGameObjectsWithTag("Musics");

        if (allMusics.Length == 0)
            return;


        if ( Paused )
        {
            PlayerCurrentMusic();
        }
        else if ( ! allMusics[_currentMusic].GetComponent<AudioSource>().isPlaying)
        {
            NextMusic();
        }
    }

    void OnDestroy()
    {
        Settings.OnSettingsChanged -= SetVolumes;
    }

    private void SetVolumes()
    {
        GameObject[] musics = GameObject.FindGameObjectsWithTag("Musics");
        foreach(var music in musics)
        {
            music.GetComponent<AudioSource>().volume = Settings.GetMusicVolume();
        }
    }

    /// <summary>
    /// A later settings change runs SetVolumes and restores the volume, which ends this mute.
    /// </summary>
    public void MuteOn()
    {
        GameObject[] sounds = GameObject.FindGameObjectsWithTag("Musics");

        foreach (GameObject sound in sounds)
        {
            sound.GetComponent<AudioSource>().volume = 0.0f;
        }

    }

    public void MuteOff()
    {
        GameObject[] sounds = GameObject.FindGameObjectsWithTag("Musics");

        foreach (GameObject sound in sounds)
        {
            sound.GetComponent<AudioSource>().volume = Settings.GetMusicVolume();
        }


    }


    void PlayRandomMusic()
    {
        _currentMusic = Random.Range(0, MusicsCount());
    }

    public void NextMusic()
    {
        // Wraps around: with 3 tracks, index 2 goes to 0. At least one tagged track is needed,
        // since modulo by zero throws.
        _currentMusic = (_currentMusic + 1) % MusicsCount();

        PlayerCurrentMusic();
    }

    public void PlayerCurrentMusic()
    {
        GameObject[] allMusics = GameObject.FindGameObjectsWithTag("Musics");
        GameObject.Find("Music Name").GetComponent<Text>().text = allMusics[_currentMusic].GetComponent<AudioSource>().audio.name;

        if (_currentMusic > MusicsCount())
            throw new System.Exception("Invalid music index!!!");

        foreach (var music in allMusics)
        {
            music.GetComponent<AudioSource>().Stop();
        }

        if (!Paused)
            allMusics[_currentMusic].GetComponent<AudioSource>().Play();
    }

    int MusicsCount()
    {
        return GameObject.FindGameObjectsWithTag("Musics").Length;
    }
}
