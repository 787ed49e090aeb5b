/*
 * Tests single track components in small hand-built scenes: pausing, camera modes and zones, the
 * quality label, the U-turn sign, righting a flipped car, rain shelters, the zombie and the
 * walking controller. Helpers create bare objects at positions, box colliders and a Player-tagged
 * car with a set forward velocity. PauseLevel builds a race level with pause and settings
 * canvases. Time advances through Host.Frame or Host.Frames at 0.02 s per frame, so a frame count
 * times 0.02 gives elapsed seconds. Input is fed through Host.KeysDown and Host.Axes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrackTests : SceneTest
{
    /// <summary>
    /// Queues the key, then runs one frame so that components read it during that update.
    /// </summary>
    static void Press(KeyCode key) { Host.KeysDown.Add(key); Host.Frame(); }
    static bool On(string name) { return GameObject.Find(name).GetComponent<AudioSource>().enabled; }
    static GameObject Put(string name, Vector3 at)
    {
        var go = new GameObject(name);
        go.transform.position = at;
        return go;
    }
    static GameObject Box(string name, Vector3 at, Vector3 size)
    {
        var go = Put(name, at);
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }
    /// <summary>
    /// A car moving along +z at the given speed. The zombie tests expect speed 4 to cause only an
    /// attack and speed 5 to kill.
    /// </summary>
    static GameObject Car(float speed)
    {
        var car = new GameObject("Car") { tag = "Player" };
        car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
        car.AddComponent<CarControllerV2>();
        return car;
    }

    (Canvas pause, Canvas settings) PauseLevel(bool start)
    {
        // Creates the level and the Settings, ProfleName and Pause Canvas objects before the first
        // frame, with both canvases starting disabled.
        var level = RaceLevel.Build();
        var settings = Add<Canvas>("Settings");
        settings.enabled = false;
        Add<Text>("ProfleName");
        var pause = Add<Canvas>("Pause Canvas");
        pause.enabled = false;
        pause.gameObject.AddComponent<PauseGame>();
        Host.Frame();
        if (start) level.Camera.GetComponent<CarChange>().StartGame();
        return (pause, settings);
    }

    [Fact]
    public void EscapeInTheRacePausesAndAgainResumes()
    {
        var (pause, _) = PauseLevel(true);
        // During the race, Escape should stop time, show the pause canvas with the profile name
        // and mute all three car sounds. A second Escape restores all of this.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.enabled);
        Assert.Equal("Player 1", GameObject.Find("ProfleName").GetComponent<Text>().text);
        Assert.False(On("EngineSound") || On("SkidSound") || On("CrashSound"));
        Press(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.enabled);
        Assert.True(On("EngineSound") && On("SkidSound") && On("CrashSound"));
    }

    [Fact]
    public void EscapeIgnoredBeforeStartOrWithSettingsOpen()
    {
        var (pause, settings) = PauseLevel(false);
        // Escape must leave the pause canvas hidden and time running both before StartGame and
        // while Settings is shown after it.
        Press(KeyCode.Escape);
        Assert.False(pause.enabled);
        GameObject.Find("Main Camera").GetComponent<CarChange>().StartGame();
        settings.enabled = true;
        Press(KeyCode.Escape);
        Assert.False(pause.enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CSwitchesCameraToSourceViewAndBack()
    {
        var target = Put("Car", Vector3.zero);
        Put("CameraSource", new Vector3(0, 20, 0));
        Put("CameraTarget", new Vector3(0, 20, 10));
        var cam = Make("Main Camera", typeof(Camera), typeof(SmoothFollow), typeof(MouseOrbit), typeof(CamManager));
        // MouseOrbit is disabled so that only SmoothFollow and CamManager place the camera.
        cam.GetComponent<MouseOrbit>().enabled = false;
        var manager = cam.GetComponent<CamManager>();
        manager.target = target;
        Host.Frame();
        Assert.Equal(target.transform, cam.GetComponent<SmoothFollow>().target);
        // C should switch to Mode2: SmoothFollow is turned off and the camera sits at
        // CameraSource, facing CameraTarget straight ahead along +z. Pressing C again should
        // return to Mode1.
        Press(KeyCode.C);
        Assert.Equal(CamManager.CameraModes.Mode2, manager.CameraMode);
        Assert.False(cam.GetComponent<SmoothFollow>().enabled);
        Assert.Equal(new Vector3(0, 20, 0), cam.transform.position);
        Assert.Equal(Vector3.forward, cam.transform.forward);
        Press(KeyCode.C);
        Assert.Equal(CamManager.CameraModes.Mode1, manager.CameraMode);
        Assert.True(cam.GetComponent<SmoothFollow>().enabled);
    }

    [Fact]
    public void ZonesTargetAndCullingSetTheMainCamera()
    {
        var cam = Make("Main Camera", typeof(Camera), typeof(ARPGFollowCameraController), typeof(SmoothFollow), typeof(cullinglayer));
        var zone = Add<MyCameraManager>("Zone");
        zone.CameraHeight = 7;
        zone.CameraOffset = 3;
        var car = Add<SetTarget>("Car");
        Host.Frame();
        // Entering the zone should copy CameraHeight into startingDistance and CameraOffset into
        // SmoothFollow.Offset, and point both controllers at the car. cullinglayer should give
        // layer 10 a distance of 15 while layer 9 stays 0.
        zone.SendMessage("OnTriggerEnter", car.gameObject.AddComponent<BoxCollider>());
        Assert.Equal(7, cam.GetComponent<ARPGFollowCameraController>().startingDistance);
        Assert.Equal(3, cam.GetComponent<SmoothFollow>().Offset);
        Assert.Equal(car.transform, cam.GetComponent<ARPGFollowCameraController>().target);
        Assert.Equal(car.transform, cam.GetComponent<SmoothFollow>().target);
        Assert.Equal(15, cam.GetComponent<Camera>().layerCullDistances[10]);
        Assert.Equal(0, cam.GetComponent<Camera>().layerCullDistances[9]);
    }

    [Fact]
    public void QualityLabelFollowsTheLevel()
    {
        var qd = Add<quality_detect>("Quality");
        var label = qd.gameObject.AddComponent<Text>();
        // Swatch i has red i/5, so the label should take red 1 at the starting level and 0.4 at
        // level 2.
        qd.QTs = new GameObject[6];
        for (int i = 0; i < 6; i++)
            (qd.QTs[i] = new GameObject("Q" + i)).AddComponent<Image>().color = new Color(i / 5f, 0, 0);
        Host.Frame();
        var top = label.text;
        Assert.Equal(1f, label.color.r);
        qd.SetQuality(2);
        Host.Frame();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.NotEqual(top, label.text);
        Assert.Equal(0.4f, label.color.r);
    }

    [Fact]
    public void UTurnSignAfterFiveSecondsWithNoRightWallNear()
    {
        var car = Add<car_direction>("Car");
        car.uturn = new Texture { name = "uturn" };
        var wall = Box("g_right", new Vector3(40, 0, 0), new Vector3(1, 10, 10));
        // 245 frames is 4.9 s, just short of five seconds. Ten more frames reach 5.1 s, and the
        // sign should show while the right wall is at x = 40. Moving the wall to x = 20 should
        // hide the sign again.
        Host.Frames(245, 0.02f);
        Assert.DoesNotContain("uturn", Host.GuiTextures);
        Host.Frames(10, 0.02f);
        Assert.Contains("uturn", Host.GuiTextures);
        wall.transform.position = new Vector3(20, 0, 0);
        Host.Frames(300, 0.02f);
        Assert.DoesNotContain("uturn", Host.GuiTextures);
    }

    [Fact]
    public void FlippedCarLiftedAndUprightAfterThreeSeconds()
    {
        Box("g_up", new Vector3(0, 10, 0), new Vector3(10, 1, 10));
        var car = Add<CarRotator>("Car");
        car.transform.rotation = Quaternion.Euler(0, 0, 180);
        // 145 frames is 2.9 s, so the upside-down car under g_up has not moved yet. At 3.1 s it
        // should be lifted to y = 0.5 and set upright.
        Host.Frames(145, 0.02f);
        Assert.Equal(Vector3.zero, car.transform.position);
        Host.Frames(10, 0.02f);
        Assert.Equal(new Vector3(0, 0.5f, 0), car.transform.position);
        Assert.Equal(Vector3.up, car.transform.up);
    }

    [Fact]
    public void RainStopsInsideTheTriggerAndRestartsOnExit()
    {
        // The rain system carries the RainEmitter tag. Staying in the shelter should stop
        // emission, and leaving should restart it.
        var rain = Add<ParticleSystem>("Rain", "RainEmitter");
        var zone = Add<RainController>("Shelter");
        var car = Box("Car", Vector3.zero, Vector3.one).GetComponent<Collider>();
        zone.SendMessage("OnTriggerStay", car);
        Assert.False(rain.enableEmission);
        zone.SendMessage("OnTriggerExit", car);
        Assert.True(rain.enableEmission);
    }

    ZOMBIE Zombie()
    {
        var z = Add<ZOMBIE>("Zombie");
        z.gameObject.AddComponent<Animation>();
        z.target = new GameObject("Target");
        z.target.transform.position = new Vector3(10, 0, 0);
        return z;
    }

    [Fact]
    public void ZombieWalksAtTargetAttacksSlowCarAndWalksWhenLeft()
    {
        var z = Zombie();
        var anim = z.GetComponent<Animation>();
        // 50 frames is 1 s, and the zombie should then be at x = 2 on its way to the target at x =
        // 10, which is 2 units per second.
        Host.Frames(50, 0.02f);
        Assert.Equal(new Vector3(2, 0, 0), z.transform.position);
        var car = Car(4);
        // A car at speed 4 should only start Attack_1 without killing the zombie. Leaving the
        // collision should return it to Walk_2.
        z.SendMessage("OnCollisionEnter", new Collision(car));
        Assert.True(anim.IsPlaying("Attack_1"));
        Assert.False(z.IsDead);
        z.SendMessage("OnCollisionExit", new Collision(car));
        Assert.True(anim.IsPlaying("Walk_2"));
    }

    [Fact]
    public void ZombieHitByFastCarFallsAndGoesTwoSecondsLater()
    {
        var z = Zombie();
        Host.Frame();
        var car = Car(5);
        z.SendMessage("OnCollisionEnter", new Collision(car));
        z.SendMessage("OnCollisionExit", new Collision(car));
        Assert.True(z.IsDead);
        Assert.True(z.GetComponent<Animation>().IsPlaying("Dead_2_Falling_Back"));
        // 1.9 s after the fall the zombie should still exist, and by 2.1 s it should have been
        // removed.
        Host.Frames(95, 0.02f);
        Assert.NotNull(GameObject.Find("Zombie"));
        Host.Frames(10, 0.02f);
        Assert.Null(GameObject.Find("Zombie"));
    }

    [Fact]
    public void MovesTurnsAndJumpsOnlyWhenGrounded()
    {
        var body = Add<Rigidbody>("Player");
        var mc = body.gameObject.AddComponent<MovementController>();
        int jumps = 0;
        mc.onJump = () => jumps++;
        body.transform.position = new Vector3(0, 5, 0);
        // At y = 5 with no ground below, Space must not trigger a jump.
        Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(0, jumps);
        Assert.True(body.freezeRotation);
        // The box is centred at y = -1.5 with height 1, so its top at y = -1 lies under the body
        // at the origin and the body should be grounded.
        Box("Ground", new Vector3(0, -1.5f, 0), new Vector3(100, 1, 100));
        body.transform.position = Vector3.zero;
        Host.Axes["Vertical"] = 1;
        Host.Frame();
        Assert.True(mc.Grounded);
        Assert.True(body.transform.position.z > 0);
        Host.Axes["Vertical"] = 0;
        Host.Axes["Mouse X"] = 1;
        Host.Frame();
        Assert.True(body.transform.forward.x != 0);
        Host.Axes["Mouse X"] = 0;
        // A grounded jump should call onJump once and set the upward velocity to 10.
        Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(1, jumps);
        Assert.Equal(10, body.velocity.y, 3);
    }
}
