using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race level as the engine would load it: the objects that the race's scripts look up, named
/// and tagged as they look them up, with the game's real components.
/// </summary>
public class RaceLevel
{
    public GameObject Camera, Car, Game, Coins, Finish, WinWall, Powerup, SpeedLabel, TimeLabel;

    static GameObject Make(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }

    static T Add<T>(string name, string tag = "Untagged") where T : Component
    {
        return Make(name, tag).AddComponent<T>();
    }

    public static RaceLevel Build(int coins = 4, int activeCoins = 2)
    {
        var level = new RaceLevel();

        level.Car = Make("Car", "Player");
        level.Car.AddComponent<Rigidbody>();
        level.Car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        level.Car.AddComponent<MeshRenderer>().bounds = new Bounds(Vector3.zero, new Vector3(2, 1.5f, 4));
        level.Car.AddComponent<CarControllerV2>();
        level.Car.AddComponent<CarControlInitializations>();

        var ctrlGui = Make("CtrlGUI");
        var pedal = Make("Gas Pedal");
        pedal.AddComponent<GUITexture>().enabled = false;
        pedal.transform.SetParent(ctrlGui.transform);

        level.Camera = Make("Main Camera", "MainCamera");
        level.Camera.AddComponent<Camera>();
        level.Camera.AddComponent<gameplay>();
        level.Camera.AddComponent<CarChange>().CtrlGUI = ctrlGui.transform;
        level.Camera.AddComponent<CamManager>().enabled = false;
        level.Camera.AddComponent<SmoothFollow>();
        level.Camera.AddComponent<MouseOrbit>().enabled = false;

        level.Game = Make("Game");
        level.Game.AddComponent<MyGame>();

        Make("Musics").AddComponent<Musics_SoundsController>();
        Add<AudioSource>("Track 1", "Musics");
        Add<Canvas>("Music Player");
        Add<Text>("Music Name");
        Add<Image>("Turbo");
        Add<Image>("Turbo Off");
        Add<Text>("Turbo Count");
        foreach (var sound in new[] { "EngineSound", "SkidSound", "CrashSound" })
            Add<AudioSource>(sound);
        Add<Projector>("carshadow", "carshadow").enabled = false;
        Add<ParticleRenderer>("TurboExhaust", "TurboExhaust").enabled = false;

        level.Coins = Make("Coins");
        var manager = level.Coins.AddComponent<CoinsManager>();
        manager.NumberOfActiveCoins = activeCoins;
        level.Coins.AddComponent<GenerateMD5Code>().Code = manager.ToString();
        for (int i = 0; i < coins; i++)
        {
            var coin = Make("Coin " + i);
            coin.AddComponent<Coin>().Reward = 50;
            coin.AddComponent<BoxCollider>().isTrigger = true;
            coin.AddComponent<MeshRenderer>();
            coin.transform.SetParent(level.Coins.transform);
        }

        level.Powerup = Make("Powerup");
        level.Powerup.AddComponent<powerup>();
        level.Powerup.AddComponent<MeshRenderer>();
        level.Powerup.AddComponent<BoxCollider>().isTrigger = true;

        level.Finish = Make("Finish");
        level.Finish.AddComponent<BoxCollider>().isTrigger = true;
        level.Finish.AddComponent<Security>();
        level.Finish.AddComponent<endloop_state>();
        level.Finish.AddComponent<endloop>();
        level.WinWall = Make("winwall");
        level.WinWall.AddComponent<BoxCollider>();

        level.SpeedLabel = Make("Speed");
        level.SpeedLabel.AddComponent<Text>();
        level.SpeedLabel.AddComponent<SpeedMeter>();
        level.TimeLabel = Make("Time");
        level.TimeLabel.AddComponent<Text>();
        level.TimeLabel.AddComponent<TotalTime>();
        return level;
    }

    public Collider CarCollider { get { return Car.GetComponent<Collider>(); } }

    /// <summary>Runs frames of the given length for that many seconds of game time.</summary>
    public static void Run(float seconds, float frame = 0.05f)
    {
        for (float t = 0; t < seconds; t += frame) Host.Frame(frame);
    }
}
