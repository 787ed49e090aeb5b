/*
 * Drives a built race level through the test host and checks how the race components behave before
 * and after StartGame: handing control to the car, the lap clock, scoring and best-lap prefs,
 * tamper marking, the encrypted last score and turbo. Each test builds the level with Race or by
 * hand and advances simulated time with RaceLevel.Run or Host.Frame. It then triggers components
 * through SendMessage or reflection and asserts on component fields, UI text and PlayerPrefs. The
 * base constructor resets the shared host state before each test, so every test starts from a
 * fresh world.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Commands;
using MyGamePlayNameSpace;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    /// <summary>
    /// Creates the Loading object before the level is built, then runs 0.1 s of simulated time.
    /// Pass false to inspect the state that exists before StartGame.
    /// </summary>
    static RaceLevel Race(bool start = true)
    {
        Make("Loading", typeof(LoadingFirstTime));
        var level = RaceLevel.Build();
        RaceLevel.Run(0.1f);
        if (start) level.Camera.GetComponent<CarChange>().StartGame();
        return level;
    }

    static MyGamePlay Game(RaceLevel l) => l.Game.GetComponent<MyGame>().Game;
    static CarControllerV2 Car(RaceLevel l) => l.Car.GetComponent<CarControllerV2>();
    static gameplay Play(RaceLevel l) => l.Camera.GetComponent<gameplay>();
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Writes a private instance field by reflection. GetField returns null for an unknown or
    /// public name, so a misspelt field makes this throw a NullReferenceException.
    /// </summary>
    static void Set(object o, string field, object v) =>
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);
    /// <summary>
    /// Upper-case hex digest of the UTF-8 bytes, which is the form Convert.ToHexString produces. It
    /// is used to look up PlayerPrefs entries stored under a hashed key.
    /// </summary>
    static string Md5(string s) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s)));
    /// <summary>
    /// Simulates the car crossing the finish by sending OnTriggerEnter with the car's own collider.
    /// </summary>
    static void Finish(RaceLevel l) => l.Finish.SendMessage("OnTriggerEnter", l.CarCollider);
    /// <summary>
    /// The best lap as these tests read it is the sum of two float prefs. float.Parse throws if
    /// either string is not a number.
    /// </summary>
    static float Best() => float.Parse(PlayerPrefs.GetString("UKITjqQ3494D8Zd")) + float.Parse(PlayerPrefs.GetString("w23g546rpxL0nDI"));

    [Fact]
    public void J8_StartGameHandsTheRaceToTheCar()
    {
        var level = Race(false);
        var sounds = new[] { "EngineSound", "SkidSound", "CrashSound" }.Select(Get<AudioSource>).ToArray();
        Assert.False(Car(level).canControl);
        Assert.All(sounds, s => Assert.False(s.enabled));
        Assert.False(Play(level).ujYHb3v78PugiH);
        // sqrt(22.25) is 4.5, so before the start the camera is expected at (0, 15, -4.5), within
        // a thousandth.
        var size = (float)Math.Sqrt(22.25);
        Assert.True((level.Camera.transform.position - new Vector3(0, 15, -size)).magnitude < 1e-3f);
        Assert.False(Get<GUITexture>("Gas Pedal").enabled);

        level.Camera.GetComponent<CarChange>().StartGame();
        // One frame lets the components that react to StartGame update before the asserts.
        Host.Frame();
        Assert.True(Car(level).canControl);
        Assert.All(sounds, s => Assert.True(s.enabled));
        Assert.True(Get<GUITexture>("Gas Pedal").enabled);
        var cam = level.Camera.GetComponent<CamManager>();
        Assert.True(cam.enabled);
        Assert.Same(level.Car, cam.target);
        Assert.Same(level.Car.transform, level.Camera.GetComponent<SmoothFollow>().target);
        Assert.Equal(MyGamePlay.StartedModes.Started, Game(level).Started);
    }

    [Fact]
    public void DashboardOnTheCarThatIsDriven()
    {
        Make("Loading", typeof(LoadingFirstTime));
        var level = RaceLevel.Build();
        // A second Player-tagged car is added before the first Run. StartGame is expected to give
        // control and the dashboard to this car rather than to the level's own car.
        var left = Make("Car 2", typeof(CarControllerV2));
        left.tag = "Player";
        left.transform.position = new Vector3(-5, 0, 0);
        RaceLevel.Run(0.1f);
        level.Camera.GetComponent<CarChange>().StartGame();
        Assert.True(left.GetComponent<CarControllerV2>().canControl);
        Assert.True(left.GetComponent<CarControllerV2>().dashBoard);
        Assert.False(Car(level).dashBoard);
    }

    [Fact]
    public void NoControlAndNoClockBeforePlay()
    {
        var level = Race(false);
        // Full throttle held for two seconds before StartGame must not move the car, start the
        // clock, fill the score or write the time label.
        Host.Axes["Vertical"] = 1;
        RaceLevel.Run(2);
        Assert.Equal(Vector3.zero, level.Car.transform.position);
        Assert.Equal(0, Game(level).GameTime);
        Assert.Equal("0", Play(level).get_score());
        Assert.Equal("", level.TimeLabel.GetComponent<Text>().text);

        level.Camera.GetComponent<CarChange>().StartGame();
        RaceLevel.Run(2);
        Assert.True(level.Car.transform.position.z > 10);
        // The clock must be within one decimal of the 2 s run. The label uses the ".###" format,
        // which drops a leading zero, so 0.5 would print as ".5".
        Assert.Equal(2, Game(level).GameTime, 1);
        Assert.Equal(Game(level).GameTime.ToString(".###"), level.TimeLabel.GetComponent<Text>().text);
        Assert.True(Play(level).UKITjqQ3494D8Zd >= 1);
    }

    [Fact]
    public void J9_DrivingSteeringSpeedAndEffects()
    {
        var level = Race();
        var filter = Add<Image>("Filter");
        var sf = filter.gameObject.AddComponent<SpeedFilter>();
        // The filter follows the car's speed from MinSpeed upward. The test expects alpha 0 while
        // slow, a value between 0.01 and 0.29 after one second of throttle, and 0.3 after further
        // speed.
        sf.Source = level.Car.transform; sf.FogDensity = 0.01f; sf.MinSpeed = 5;
        var fov = level.Camera.GetComponent<Camera>();
        RaceLevel.Run(0.5f);
        Assert.False(Get<Projector>("carshadow").enabled);
        Assert.Equal(0, filter.color.a);
        Assert.Equal(60, fov.fieldOfView);

        Host.Axes["Vertical"] = 1;
        Host.Axes["Horizontal"] = 1;
        RaceLevel.Run(1);
        // With Horizontal held, the car is still expected to face straight ahead. Steering comes
        // from Host.Acceleration further down.
        Assert.Equal(Vector3.forward, level.Car.transform.forward);
        int speed = Car(level).return_speed();
        Assert.Equal(speed + "  km/h", level.SpeedLabel.GetComponent<Text>().text);
        Assert.True(Get<Projector>("carshadow").enabled);
        float alpha = filter.color.a, wide = fov.fieldOfView;
        Assert.InRange(alpha, 0.01f, 0.29f);
        // Field of view is expected to widen linearly from 60 by 25 degrees per 180 km/h. At 90
        // km/h that is 60 + 12.5 = 72.5.
        Assert.Equal(60 + 25f * speed / 180, wide, 3);

        Host.Acceleration = new Vector3(1, 0, 0);
        RaceLevel.Run(1);
        Assert.NotEqual(Vector3.forward, level.Car.transform.forward);
        Assert.Equal(0.3f, filter.color.a);
        Assert.True(fov.fieldOfView > wide);
    }

    [Fact]
    public void J10_LapSetsHighScoreAndBestLap()
    {
        var level = Race();
        var coins = level.Coins.GetComponentsInChildren<Coin>();
        // Collecting the first active coin before the lap. After the finish, exactly two coins are
        // expected to be active.
        coins.First(c => c.Activated).SendMessage("OnTriggerEnter");
        Host.Axes["Vertical"] = 1;
        RaceLevel.Run(3);
        var lap = Game(level).GameTime;
        var score = float.Parse(Play(level).get_score());
        Assert.False(level.WinWall.GetComponent<BoxCollider>().isTrigger);
        // A collider that is not the car's must not count as a lap, so HightScore stays "0" until
        // the real crossing.
        level.Finish.SendMessage("OnTriggerEnter", Add<BoxCollider>("Rock"));
        Assert.Equal("0", Profile.HightScore);
        Finish(level);
        // The first lap is expected to store the lap time as HightScore and the score as the best
        // lap, then reset the clock and score to zero. WinWall stays a trigger until the car
        // leaves the finish.
        Assert.Equal(lap.ToString(), Profile.HightScore);
        Assert.Equal(score, Best(), 2);
        Assert.Equal(2, coins.Count(c => c.Activated));
        Assert.Equal(0, Game(level).GameTime);
        Assert.Equal("0", Play(level).get_score());
        Assert.True(level.WinWall.GetComponent<BoxCollider>().isTrigger);
        level.Finish.SendMessage("OnTriggerExit", level.CarCollider);
        Assert.False(level.WinWall.GetComponent<BoxCollider>().isTrigger);

        var label = Add<Text>("High");
        label.gameObject.AddComponent<HightScore>();
        RaceLevel.Run(1);
        Assert.Equal(Profile.HightScore, label.text);
        Assert.Equal(1, Game(level).GameTime, 1);
        int distance = (int)level.Car.transform.position.magnitude;
        // Loading the menu is expected to record the distance driven, truncated to an int, in
        // TotalDistance.
        Application.LoadLevel("Main menu");
        Assert.Equal(distance, Profile.TotalDistance);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SlowerLapKeepsTheHighScore()
    {
        var level = Race();
        // Runs s seconds, crosses the finish and returns the stored high score. The clock resets
        // at every finish, so each call times a fresh lap.
        string Lap(float s) { RaceLevel.Run(s); Finish(level); return Profile.HightScore; }
        var first = Lap(2);
        var best = PlayerPrefs.GetString("UKITjqQ3494D8Zd");
        // A 3 s lap after a 2 s one must leave both HightScore and the best-lap pref unchanged.
        // The 1 s lap that follows must replace HightScore.
        Assert.Equal(first, Lap(3));
        Assert.Equal(best, PlayerPrefs.GetString("UKITjqQ3494D8Zd"));
        Assert.True(float.Parse(Lap(1)) < float.Parse(first));
    }

    [Fact]
    public void HighScoreHashAndBestLapFollowTheirOwnLaps()
    {
        var level = Race();
        RaceLevel.Run(6, 0.5f); // long frames: the lap clock drops one a second
        Finish(level);
        Assert.Equal(4, Best());
        // A slower 5 s lap must keep the best at 4. The hash pref must still match Md5Sum of
        // whatever HightScore now holds.
        RaceLevel.Run(5);
        Finish(level);
        Assert.Equal(4, Best());
        Assert.Equal(level.Finish.GetComponent<endloop_state>().Md5Sum(Profile.HightScore), PlayerPrefs.GetString("AKITjqQ3494D8Zd"));
        RaceLevel.Run(3);
        // Setting both score fields directly makes the next finish store their sum, 2 + 0.5 = 2.5,
        // as the new best.
        Play(level).UKITjqQ3494D8Zd = 2;
        Play(level).w23g546rpxL0nDI = 0.5f;
        Finish(level);
        Assert.Equal(2.5f, Best());
    }

    [Fact]
    public void J11_FallingScoreIsMarked()
    {
        var level = Race();
        RaceLevel.Run(10.5f);
        // After 10.5 s the score should be between 10 and 11. Forcing it down to 0, or up to 40,
        // should make later frames raise it to at least 9999.
        Assert.InRange(Play(level).UKITjqQ3494D8Zd, 10, 11);
        Assert.False(level.Finish.GetComponent<Security>().Hacked);
        Play(level).UKITjqQ3494D8Zd = 0;
        RaceLevel.Run(10);
        Assert.True(Play(level).UKITjqQ3494D8Zd >= 9999);
        Play(level).UKITjqQ3494D8Zd = 40; // more than 20 over the stored score
        RaceLevel.Run(10);
        Assert.True(Play(level).UKITjqQ3494D8Zd >= 9999);
    }

    [Fact]
    public void TamperedLapIsHackedAndNotScored()
    {
        // Each tamper runs in its own fresh world: one rewinds the game clock by a second, the
        // other overwrites Security's private _token. Either one must set Hacked and leave
        // HightScore at "0".
        foreach (var tamper in new Action<RaceLevel>[] {
            l => Game(l).GameTime -= 1,
            l => Set(l.Finish.GetComponent<Security>(), "_token", "x") })
        {
            Host.Reset();
            var level = Race();
            RaceLevel.Run(2);
            tamper(level);
            Finish(level);
            Assert.True(level.Finish.GetComponent<Security>().Hacked);
            Assert.Equal("0", Profile.HightScore);
        }
    }

    [Fact]
    public void LastScoreIsKeptEncrypted()
    {
        var level = Race();
        RaceLevel.Run(3);
        var score = Play(level).get_score();
        // Adding anti_hack_cr and running one frame should store the score under the MD5 of
        // "older_one" as DES ciphertext that decrypts back to the score. Calling startc after the
        // live score is set to 0 should then force it to 9999.
        var cr = level.Camera.AddComponent<anti_hack_cr>();
        Host.Frame();
        var stored = PlayerPrefs.GetString(Md5("older_one"));
        Assert.NotEqual(score, stored);
        Assert.True(new DESEncryption().TryDecrypt(stored, "DES_KEY_PLACEHOLDER", out var last));
        Assert.Equal(score, last);
        Play(level).UKITjqQ3494D8Zd = 0;
        cr.startc();
        Assert.Equal(9999, Play(level).UKITjqQ3494D8Zd);
    }

    [Fact]
    public void SecurePrefsRoundTripAndWrongPassword()
    {
        SecurePlayerPrefs.SetString("Last", "12.5", "pw");
        Assert.Equal("12.5", SecurePlayerPrefs.GetString("Last", "pw"));
        // The value must not appear in plain text under the hashed key. The next write replaces it
        // with fixed ciphertext so that the wrong-password read gives a repeatable result.
        Assert.NotEqual("12.5", PlayerPrefs.GetString(Md5("Last")));
        // a fixed IV: a random one lets a wrong password through about 1 time in 256
        PlayerPrefs.SetString(Md5("Last"), "pEEoKtn7bc3W1RO2G0lnjQ==");
        Assert.Equal("12.5", SecurePlayerPrefs.GetString("Last", "pw"));
        // A wrong password yields an empty string, and a key that was never written returns the
        // supplied default.
        Assert.Equal("", SecurePlayerPrefs.GetString("Last", "bad"));
        Assert.Equal("none", SecurePlayerPrefs.GetString("Other", "none", "pw"));
    }

    [Fact]
    public void J13_TurboInTheRace()
    {
        var level = Race();
        RaceLevel.Run(0.5f);
        Assert.True(Get<Image>("Turbo").enabled);
        Assert.False(Get<Image>("Turbo Off").enabled);
        // One activation should leave TurboCount at 2 and scale torque from 20 to 26 and top speed
        // from 150 to 195, both by a factor of 1.3.
        level.Game.GetComponent<MyGame>().Turbo();
        Host.Frame();
        Assert.Equal(2, Game(level).TurboCount);
        Assert.Equal(2, Profile.TurboCount);
        Assert.Equal("2", Get<Text>("Turbo Count").text);
        Assert.False(Get<Image>("Turbo").enabled);
        Assert.True(Get<Image>("Turbo Off").enabled);
        Assert.Equal(26f, Car(level).EngineTorque, 3);
        Assert.Equal(195f, Car(level).maxSpeed, 3);
        Assert.True(Get<ParticleRenderer>("TurboExhaust").enabled);

        // Backdating the private activation time by 5 s expires the turbo on the next frame, which
        // restores 20 and 150 and turns the exhaust off.
        Set(Game(level), "_turboActivatationTime", DateTime.Now.AddSeconds(-5));
        Host.Frame();
        Assert.Equal(20f, Car(level).EngineTorque);
        Assert.Equal(150f, Car(level).maxSpeed);
        Assert.False(Get<ParticleRenderer>("TurboExhaust").enabled);
        Assert.True(Get<Image>("Turbo").enabled);

        // The power-up should add one turbo and hide itself by disabling both its renderer and its
        // collider.
        level.Powerup.SendMessage("OnTriggerEnter", level.CarCollider);
        Host.Frame();
        Assert.Equal("3", Get<Text>("Turbo Count").text);
        Assert.False(level.Powerup.GetComponent<MeshRenderer>().enabled);
        Assert.False(level.Powerup.GetComponent<Collider>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoTurboLeft()
    {
        var level = Race();
        // Four activations, each backdated a minute so that it has expired before the next one,
        // should leave the count at 0 and not below.
        for (int i = 0; i < 4; i++)
        {
            level.Game.GetComponent<MyGame>().Turbo();
            Set(Game(level), "_turboActivatationTime", DateTime.Now.AddMinutes(-1));
        }
        Host.Frame();
        Assert.Equal(0, Game(level).TurboCount);
        Assert.Equal(0, Profile.TurboCount);
        Assert.Equal("0", Get<Text>("Turbo Count").text);
        Assert.True(Get<Image>("Turbo Off").enabled);
        // With no turbo left, executing the command returns false and sets the message shown
        // below.
        var command = new TurboCommand { Game = Game(level) };
        Assert.False(CommandExecuter.Execute(command));
        Assert.Equal("You have no more turbo!!!", command.Message);
    }
}
