/*
 * Drives the menu scripts: the settings page, the music player, scene navigation with a back
 * stack, sharing counters and analytics, help pages, small UI widgets and the new-version panel.
 * The scripts find their partners by exact GameObject name or by tag, so names such as "MusicBar"
 * or the tag "Musics" must match what they look up. Input is simulated by adding to Host.KeysDown,
 * Host.Touches or Host.MouseButtonsDown before a frame. Scene changes are observed through
 * Application.loadedLevelName. The loadnewscene history is a private static list that outlives
 * each test, so tests that depend on it clear it first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MyGamePlayNameSpace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Looks objects up by exact name, so each test keeps names unique in its scene.
    /// </summary>
    static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Creates the two volume scrollbars and three mode toggles under the names the settings page
    /// uses, and adds Settings last so they already exist when it starts.
    /// </summary>
    static Settings Page()
    {
        foreach (var n in new[] { "MusicBar", "SoundBar" }) Add<Scrollbar>(n);
        foreach (var n in new[] { "touch", "rotation", "wheel" }) Add<Toggle>(n);
        return Add<Settings>("Settings");
    }

    /// <summary>
    /// Turns on only the toggle named by mode and turns the other two off, as a toggle group would.
    /// </summary>
    static void Pick(string mode)
    {
        foreach (var n in new[] { "touch", "rotation", "wheel" }) Get<Toggle>(n).isOn = n == mode;
    }

    /// <summary>
    /// Each track is an AudioSource tagged "Musics". The controller is added after the tracks, the
    /// "Music Player" canvas and the "Music Name" label it updates.
    /// </summary>
    static Musics_SoundsController Player(params string[] tracks)
    {
        Add<Canvas>("Music Player");
        Add<Text>("Music Name");
        foreach (var t in tracks) Add<AudioSource>(t, "Musics");
        return Add<Musics_SoundsController>("Musics");
    }

    /// <summary>
    /// Finds tracks by tag, in the order the scene returns them; tests index it as if it were
    /// creation order.
    /// </summary>
    static AudioSource[] Tracks() { return GameObject.FindGameObjectsWithTag("Musics").Select(o => o.audio).ToArray(); }
    /// <summary>
    /// Comma-joined names of the playing tracks, empty when none play, so one assert checks both
    /// which track plays and that it is the only one.
    /// </summary>
    static string Playing() { return string.Join(",", Tracks().Where(a => a.isPlaying).Select(a => a.name)); }

    /// <summary>
    /// Reaches the private static _stack of loadnewscene by reflection and empties it, so each
    /// navigation test starts with no history. The cast assumes the field is a List&lt;int&gt;.
    /// </summary>
    static void ClearStack()
    {
        ((List<int>)typeof(loadnewscene).GetField("_stack", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
    }

    /// <summary>
    /// A key or touch counts only during the frame that follows adding it.
    /// </summary>
    static void Escape() { Host.KeysDown.Add(KeyCode.Escape); Host.Frame(); }
    static void Tap() { Host.Touches.Add(new Touch { phase = TouchPhase.Began }); Host.Frame(); }

    /// <summary>
    /// Adds components while the object is inactive, so set can fill in fields before the component
    /// starts up on SetActive(true). The types in others are added before T, so T finds them.
    /// </summary>
    static T Inactive<T>(string name, Action<T> set, params Type[] others) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var t in others) go.AddComponent(t);
        var c = go.AddComponent<T>();
        set(c);
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// The saved values 0.3, 0.6 and wheel mode show on the page after one frame. After the bars
    /// are set to 0.5 and 0.4 and touch is picked, SetSettings stores all three. It pushes sound
    /// volume 0.4 to the "Sounds" source and to CarControllerV2.MyVolumeController, and music
    /// volume 0.5 to the track.
    /// </summary>
    [Fact]
    public void J16_SettingsShowSavedValuesAndSaveThemToSoundsAndMusics()
    {
        Settings.SetMusicVolume(.3f);
        Settings.SetSoundVolume(.6f);
        Settings.SetControlMode(Settings.ControlModes.WheelMode);
        var s = Page();
        var beep = Add<AudioSource>("beep", "Sounds");
        Add<SoundsController>("Sounds");
        Player("t0");
        Host.Frame();
        Assert.Equal(.3f, Get<Scrollbar>("MusicBar").value);
        Assert.Equal(.6f, Get<Scrollbar>("SoundBar").value);
        Assert.True(Get<Toggle>("wheel").isOn);

        Get<Scrollbar>("MusicBar").value = .5f;
        Get<Scrollbar>("SoundBar").value = .4f;
        Pick("touch");
        s.SetSettings();
        Assert.Equal(Settings.ControlModes.TouchMode, Settings.GetControlMode());
        Assert.Equal((.5f, .4f), (Settings.GetMusicVolume(), Settings.GetSoundVolume()));
        Assert.Equal(.4f, beep.volume);
        Assert.Equal(.4f, CarControllerV2.MyVolumeController);
        Assert.Equal(.5f, Tracks()[0].volume);
    }

    /// <summary>
    /// With three tracks the player starts on t1 and shows its name; stopping t1 moves on to t2. A
    /// CreateMusicPlayer with MusicPlayAllowed false hides the canvas and sets every track to
    /// volume 0 within three frames, and MuteOff brings them back to 1. music_list plays one of its
    /// clips and shows its name as a GUI label, which is gone after eight one-second frames. On
    /// Android, ClickSound plays only after a touch begins.
    /// </summary>
    [Fact]
    public void J17_MusicPlayerPlaysOneTrackMovesOnMutesAndClicks()
    {
        Player("t0", "t1", "t2");
        Host.Frame();
        Assert.Equal("t1", Playing());
        Assert.Equal("t1", Get<Text>("Music Name").text);
        Tracks()[1].Stop();
        Host.Frame();
        Assert.Equal("t2", Playing());
        Assert.Equal("t2", Get<Text>("Music Name").text);

        Add<CreateMusicPlayer>("cmp").MusicPlayAllowed = false;
        Host.Frames(3);
        Assert.False(Get<Canvas>("Music Player").enabled);
        Assert.All(Tracks(), a => Assert.Equal(0f, a.volume));
        GameObject.Find("Musics").SendMessage("MuteOff");
        Assert.All(Tracks(), a => Assert.Equal(1f, a.volume));

        var radio = Make("radio", typeof(AudioSource), typeof(music_list)).GetComponent<music_list>();
        radio.musics = new[] { new AudioClip { name = "x" }, new AudioClip { name = "y" } };
        Host.Frame();
        Assert.True(radio.audio.isPlaying);
        Assert.Equal(radio.TrackName, radio.audio.clip.name);
        Assert.Contains(radio.TrackName, Host.GuiLabels);
        Host.Frames(8, 1f);
        Assert.DoesNotContain(radio.TrackName, Host.GuiLabels);

        Application.platform = RuntimePlatform.Android;
        var click = Make("click", typeof(AudioSource), typeof(ClickSound)).audio;
        Host.Frame();
        Assert.False(click.isPlaying);
        Tap();
        Assert.True(click.isPlaying);
    }

    /// <summary>
    /// Going to Settings and pressing Escape returns to Main menu, and the DontKillMe object
    /// survives. URLs opened by loadnewscene and by LoadURLPage are recorded in order, and Exit
    /// asks to quit. ReloadLevel reloads Main menu and destroys nav, whose Open_Help still loads
    /// the help scene afterwards. The first Guide stays on that scene; after UnloadGuide, a new
    /// Guide moves on to MusicPlayerLayer, whose controller returns to Main menu. Escape on the
    /// main menu then shows the hidden Exit canvas, and no errors are logged.
    /// </summary>
    [Fact]
    public void J23_NavigationGoesForwardBackAndBetweenPages()
    {
        ClearStack();
        Application.LoadLevel("Main menu");
        var keeper = Add<DontKillMe>("keeper");
        Host.Frame();
        Add<loadnewscene>("nav").LoadNextLevel("Settings");
        Assert.Equal("Settings", Application.loadedLevelName);
        Add<loadnewscene>("nav");
        Escape();
        Assert.Equal("Main menu", Application.loadedLevelName);
        // Assert.True on a UnityEngine.Object uses its bool conversion, which turns false once the
        // object is destroyed; here it checks that keeper outlived the load.
        Assert.True(keeper);

        var nav = Add<loadnewscene>("nav");
        nav.GotoURLPage("http://a");
        Add<LoadURLPage>("url").LoadURL("http://b");
        Assert.Equal(new[] { "http://a", "http://b" }, Host.OpenedURLs);
        nav.Exit();
        Assert.True(Host.QuitCalled);
        nav.ReloadLevel();
        Assert.Equal("Main menu", Application.loadedLevelName);
        Assert.False(nav);
        nav.Open_Help();
        Assert.Equal("help_new_OPEN_FROM_About", Application.loadedLevelName);

        Add<Guide>("guide");
        Host.Frame();
        Assert.Equal("help_new_OPEN_FROM_About", Application.loadedLevelName);
        Guide.UnloadGuide();
        Add<Guide>("guide");
        Host.Frame();
        Assert.Equal("MusicPlayerLayer", Application.loadedLevelName);
        Add<MusicPlayerLayerPageController>("mpl");
        Host.Frame();
        Assert.Equal("Main menu", Application.loadedLevelName);

        var exit = Add<Canvas>("Exit");
        exit.enabled = false;
        Add<EscapeOnMainMenuPressed>("esc");
        Host.Frame();
        Assert.False(exit.enabled);
        Escape();
        Assert.True(exit.enabled);
        Assert.True(keeper);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// One shareApplication call and two shareText calls give the counts 1 and 2. CheckAndroidCodes
    /// keeps the "v:" prefix and leaves text that splits into three pieces on "--". GA_Send writes
    /// "GA Sent on Garage" to the console. The output is caught by swapping Console.Out, and the
    /// finally block restores it even if a step throws.
    /// </summary>
    [Fact]
    public void J24_SharingCountsAndDeviceCodesAndAnalytics()
    {
        // LoadingFirstTime sets up a fresh profile, so the share counts start at zero.
        Add<LoadingFirstTime>("loading");
        var share = Add<shareAPK>("share");
        share.shareApplication();
        share.shareText("hi");
        share.shareText("ho");
        Assert.Equal((1, 2), (Profile.SharedGameCount, Profile.SharedTextCount));

        var codes = Add<Text>("codes");
        codes.text = "v:";
        codes.gameObject.AddComponent<CheckAndroidCodes>();

        var output = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Add<GoogleAnalytics>("GA");
            Add<GA_Send>("ga").ScreenName = "Garage";
            Host.Frame();
        }
        finally { Console.SetOut(output); }
        Assert.StartsWith("v:", codes.text);
        Assert.Equal(3, codes.text.Split("--").Length);
        Assert.Contains("GA Sent on Garage", log.ToString());
    }

    /// <summary>
    /// A Counter with Max 3 and a 1-second interval shows "2" after half a second and "" after two
    /// more seconds. RandomImageLoader keeps exactly one of its four child images enabled on each
    /// of five 0.6-second frames. MyListBox lists its starting text, then the one added through
    /// AddItem, and places the first item at z 0 although the template sat at z 3.
    /// ShowHideText(false) disables the label. ChangeToggleColor paints the Image with the selected
    /// or the unselected colour, following isOn.
    /// </summary>
    [Fact]
    public void J25_SmallWidgets()
    {
        var counter = Add<Text>("count").gameObject.AddComponent<Counter>();
        counter.Max = 3;
        counter.InterVal_Seconds = 1;
        Host.Frame(.5f);
        Assert.Equal("2", counter.GetComponent<Text>().text);
        Host.Frames(2, 1f);
        Assert.Equal("", counter.GetComponent<Text>().text);

        var images = Add<RandomImageLoader>("images");
        for (int i = 0; i < 4; i++) Add<Image>("img" + i).transform.SetParent(images.transform);
        images.ChangeImages = true;
        images.TimeToChange_Sec = 1;
        for (int i = 0; i < 5; i++)
        {
            Host.Frame(.6f);
            Assert.Single(images.GetComponentsInChildren<Image>(), im => im.enabled);
        }

        var item = Make("item", typeof(RectTransform), typeof(Text), typeof(MyTextItem));
        item.transform.position = new Vector3(1, 2, 3);
        var list = Add<MyListBox>("list");
        list.Item = item;
        list.texts.Add("a");
        Host.Frame();
        list.AddItem("b");
        var texts = list.GetComponentsInChildren<MyTextItem>().Select(t => t.GetComponent<Text>().text);
        Assert.Equal(new[] { "a", "b" }, texts);
        Assert.Equal(0f, list.transform.GetChild(0).position.z);

        var label = Add<Text>("label");
        label.gameObject.AddComponent<ShowHideText>().ShowHide(false);
        Assert.False(label.enabled);

        var toggle = Make("toggle", typeof(Image), typeof(Toggle), typeof(ChangeToggleColor)).GetComponent<ChangeToggleColor>();
        toggle.SelectedColor = new Color(1, 0, 0);
        toggle.UnSelectedColor = new Color(0, 0, 1);
        toggle.GetComponent<Toggle>().isOn = true;
        toggle.ChangeColor();
        Assert.Equal(toggle.SelectedColor, toggle.GetComponent<Image>().color);
        toggle.GetComponent<Toggle>().isOn = false;
        toggle.ChangeColor();
        Assert.Equal(toggle.UnSelectedColor, toggle.GetComponent<Image>().color);
    }

    /// <summary>
    /// With no mode saved, the rotation toggle starts on and the car uses the accelerometer for
    /// steering. Wheel mode turns on only steeringWheelControl, and touch mode clears both flags.
    /// MyGame is added disabled, with a MyGamePlay assigned, before the car's components start.
    /// </summary>
    [Fact]
    public void ControlModeReachesTheCarFlags()
    {
        var s = Page();
        var game = Add<MyGame>("Game");
        game.enabled = false;
        game.Game = new MyGamePlay();
        var car = Make("car", typeof(CarControllerV2), typeof(CarControlInitializations)).GetComponent<CarControllerV2>();
        Host.Frame();
        Assert.True(Get<Toggle>("rotation").isOn);
        Assert.Equal((false, true), (car.steeringWheelControl, car.useAccelerometerForSteer));
        Pick("wheel");
        s.SetSettings();
        Assert.Equal((true, false), (car.steeringWheelControl, car.useAccelerometerForSteer));
        Pick("touch");
        s.SetSettings();
        Assert.Equal((false, false), (car.steeringWheelControl, car.useAccelerometerForSteer));
    }

    /// <summary>
    /// Starting on t1, two NextMusic calls pass t2 and wrap to t0. Paused silences every track and
    /// hides the canvas within three frames; unpausing resumes t0 and shows the canvas again.
    /// </summary>
    [Fact]
    public void MusicIndexWrapsAndAPausedPlayerStaysSilent()
    {
        var m = Player("t0", "t1", "t2");
        Host.Frame();
        m.NextMusic();
        m.NextMusic();
        Assert.Equal("t0", Playing());
        m.Paused = true;
        Host.Frames(3);
        Assert.Equal("", Playing());
        Assert.False(Get<Canvas>("Music Player").enabled);
        m.Paused = false;
        Host.Frame();
        Assert.Equal("t0", Playing());
        Assert.True(Get<Canvas>("Music Player").enabled);
    }

    /// <summary>
    /// Escape on Main menu with an empty history stays put and logs no error, while a direct
    /// LoadPreviousLevel call throws UnityException.
    /// </summary>
    [Fact]
    public void GoingBackWithNothingToGoBackToThrows()
    {
        ClearStack();
        Application.LoadLevel("Main menu");
        var nav = Add<loadnewscene>("nav");
        Escape();
        Assert.Equal("Main menu", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
        Assert.Throws<UnityException>(() => nav.LoadPreviousLevel());
    }

    /// <summary>
    /// Creates the "bgmusic" source and "helper_image" looked up by name. It then fills in a
    /// HelpManager on an inactive object with its own AudioSource: for pages = 2, sprites p0 and p1
    /// and clips a0 and a1, set before it starts.
    /// </summary>
    static HelpManager Help(bool byUser, int pages)
    {
        Add<AudioSource>("bgmusic");
        Add<Image>("helper_image");
        return Inactive<HelpManager>("help", h =>
        {
            h.LoadByUser = byUser;
            h.HelpPages = Enumerable.Range(0, pages).Select(i => new Sprite { name = "p" + i }).ToArray();
            h.HelpAudio = Enumerable.Range(0, pages).Select(i => new AudioClip { name = "a" + i }).ToArray();
        }, typeof(AudioSource));
    }

    /// <summary>
    /// On Android, the first help run plays the background music, shows p0 and plays a0. A tap
    /// turns to p1 with a1, and a tap on the last page loads MusicPlayerLayer. A second help setup
    /// goes straight to MusicPlayerLayer without needing a frame.
    /// </summary>
    [Fact]
    public void HelpShownOncePageByPageThenMusicPlayerLayer()
    {
        Application.platform = RuntimePlatform.Android;
        Application.LoadLevel("help");
        var help = Help(false, 2);
        Host.Frame();
        Assert.True(Get<AudioSource>("bgmusic").isPlaying);
        Assert.Equal("p0", Get<Image>("helper_image").sprite.name);
        Assert.Equal(("a0", true), (help.audio.clip.name, help.audio.isPlaying));
        Tap();
        Host.Frame();
        Assert.Equal("p1", Get<Image>("helper_image").sprite.name);
        Assert.Equal("a1", help.audio.clip.name);
        Assert.Equal("help", Application.loadedLevelName);
        Tap();
        Assert.Equal("MusicPlayerLayer", Application.loadedLevelName);

        Application.LoadLevel("help");
        Help(false, 2);
        Assert.Equal("MusicPlayerLayer", Application.loadedLevelName);
    }

    /// <summary>
    /// With "helper_played" already set and LoadByUser true on a desktop platform, mouse button 0
    /// does the work of a tap, and leaving the only page loads About Us.
    /// </summary>
    [Fact]
    public void HelpOpenedByTheUserLeavesForAboutUs()
    {
        PlayerPrefs.SetString("helper_played", "ok");
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.LoadLevel("help");
        Help(true, 1);
        Host.Frame();
        Assert.Equal("p0", Get<Image>("helper_image").sprite.name);
        Host.MouseButtonsDown.Add(0);
        Host.Frame();
        Assert.Equal("About Us", Application.loadedLevelName);
    }

    /// <summary>
    /// Each call builds a new panel for version v; a count other than 1 means the panel removed or
    /// hid itself. Version 1 shows once, is hidden the next time, 2 then shows, and 1 stays hidden
    /// after that.
    /// </summary>
    [Fact]
    public void NewVersionPanelShownOncePerVersion()
    {
        Func<int, bool> panel = v => Inactive<NewVersionInfo1>("info", p => p.InfoVersionNumber = v).GetComponentsInChildren<NewVersionInfo1>().Length == 1;
        Assert.True(panel(1));
        Assert.False(panel(1));
        Assert.True(panel(2));
        Assert.False(panel(1));
    }
}
