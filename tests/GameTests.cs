/*
 * Drives the game's MonoBehaviour scripts through whole scenarios, with small scenes built in code
 * and time advanced in fixed steps. Each test sets PlayerPrefs, platform and static flags, adds
 * the objects and components it needs, runs frames with Run, then asserts on the scene name, saved
 * prefs, camera and object activity, and the ad counters. Saved prefs, the loaded scene and static
 * fields are shared by all tests, so parallel runs are turned off and the constructor resets that
 * state before each test.
 */
using System.Linq;
using EVP;
using StartApp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;
using Kind = NewLevelObjectives.SelectAnimations;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the scripts do, through the scripts joined as a scene joins them.</summary>
public class GameTests
{
    /// <summary>
    /// The main camera starts active and tagged MainCamera, with an AudioSource for click sounds.
    /// The second camera starts inactive, and objective tests expect it to turn on while a pickup
    /// or drop plays out.
    /// </summary>
    readonly GameObject mainCam, secondCam;

    /// <summary>
    /// xUnit makes a new instance for every test, so this runs before each one. Using the editor
    /// platform keeps the ad code from starting unless a test switches to Android. Clearing
    /// park.IsParking keeps one test's parking from leaking into the next.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Test");
        Application.platform = RuntimePlatform.LinuxEditor;
        park.IsParking = false;
        mainCam = Make("Main Camera", tag: "MainCamera");
        mainCam.AddComponent<Camera>().gameObject.AddComponent<AudioSource>();
        secondCam = Make("Second Camera", active: false);
    }

    /// <summary>
    /// Advances time about ten steps per second at 0.1 s each. Run(0.1f) is a single step, and
    /// Run(5.1f) is about 51 steps.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 10; i++) Engine.Step(0.1f);
    }

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// True means the button's first child, its lock, is showing. With cleared prefs only the first
    /// mission is open, so two buttons give {false, true}.
    /// </summary>
    static bool[] Locks(MissionSelection m, int count) => m.Buttons.Take(count).Select(b => b.transform.GetChild(0).gameObject.activeSelf).ToArray();

    [Fact]
    public void MissionSelectionLoadsOnlyUnlockedMissionsAndGoesBack()
    {
        // Ads only start on Android, so the platform is switched before the ad is loaded.
        Application.platform = RuntimePlatform.Android;
        StartAppWrapper.init();
        StartAppWrapper.loadAd();
        int shown = StartAppWrapper.adsShown;
        MissionSelection m = MissionSelectionScene();
        // Opening the screen shows one ad and keeps the loaded flag set.
        Assert.Equal(new[] { false, true }, Locks(m, 2));
        Assert.Equal((shown + 1, true), (StartAppWrapper.adsShown, StartAppWrapper.adLoaded));
        // Mission 2 is still locked, so pressing it leaves the scene unchanged.
        m.myBtnUpFunctions(2);
        Assert.Equal("Test", Scene);
        // An open mission plays one click, saves its number as Level, shows the loading image and
        // loads GamePlay.
        m.myBtnUpFunctions(1);
        Assert.Equal((1, 1, true, "GamePlay"), (mainCam.GetComponent<AudioSource>().oneShots, PlayerPrefs.GetInt("Level"), m.loadingImage.activeSelf, Scene));
        m.BackButton_OnClickListener();
        Assert.Equal("Home", Scene);
    }

    [Fact]
    public void MissionSelectionHidesTheStoredNumberOfLocks()
    {
        // With three missions stored as open, exactly the first three locks are hidden.
        PlayerPrefs.SetInt("unlocking_no_pref", 3);
        Assert.Equal(new[] { false, false, false, true }, Locks(MissionSelectionScene(), 4));
    }

    /// <summary>
    /// Level is saved before the Timer is added, so the Timer reads it when it starts. One step
    /// later the first countdown text is returned.
    /// </summary>
    static string Timer(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        var text = Make("Timer").AddComponent<Text>();
        text.gameObject.AddComponent<Timer>();
        Run(0.1f);
        return text.text;
    }

    [Fact]
    public void TimerEndsTheMissionAtZero()
    {
        // Level 1 counts down from one minute. After about 58.6 s it is still running, and the
        // next second reaches zero and ends the level as GameOver with timeUp set.
        Assert.Equal("0 : 59", Timer(1));
        Run(58.5f);
        Assert.Equal("Test", Scene);
        Run(1);
        Assert.Equal(("LevelEnd", "GameOver", 1), (Scene, PlayerPrefs.GetString("LevelEnd"), PlayerPrefs.GetInt("timeUp")));
    }

    [Theory]
    [InlineData(4, "1 : 59")]
    [InlineData(5, "2 : 59")]
    [InlineData(8, "3 : 59")]
    [InlineData(9, "4 : 59")]
    public void TimerMinutesFollowTheLevel(int level, string shown) => Assert.Equal(shown, Timer(level));

    /// <summary>
    /// The objective starts disabled so the scene's triggers, not Start order, decide when it runs.
    /// Without a next point it is the last target, which finishes the mission.
    /// </summary>
    NewLevelObjectives Objective(GameObject point, Kind kind, GameObject next = null)
    {
        var objective = point.AddComponent<NewLevelObjectives>();
        (objective.enabled, objective.Enum_Vlaue, objective.NextTarget, objective.isLatTraget) = (false, kind, next, next == null);
        (objective.MainCam, objective.SecondeCam, objective.PickTarget) = (mainCam, secondCam, point);
        point.AddComponent<Renderer>();
        Make("Marker", point);
        return objective;
    }

    /// <summary>
    /// Returns the car-tagged child of a Bus and hands out the Bus's Rigidbody. The GameController
    /// is added so that a finished or failed level has somewhere to report.
    /// </summary>
    static GameObject Car(out Rigidbody body)
    {
        GameObject bus = Make("Bus"), car = Sphere(Make("Body", bus, tag: "car"));
        body = bus.AddComponent<Rigidbody>();
        car.AddComponent<AudioSource>();
        Make("DropPassenger", car, active: false);
        Make("GameController").AddComponent<GameController>();
        return car;
    }

    [Fact]
    public void ObjectiveChainPicksUpShowsTheNextPointAndCompletesTheMission()
    {
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("unlocking_no_pref", 1);
        // Pickup is at z 10 and the drop, still hidden, at z 20. The car starts at the origin,
        // away from both.
        GameObject car = Car(out Rigidbody body), drop = Sphere(Make("Drop", z: 20, active: false), 2, true);
        Objective(drop, Kind.Drop);
        GameObject pickup = Sphere(Make("Pickup", z: 10), 2, true), passenger = Make("Passenger", pickup, x: 1);
        Objective(pickup, Kind.pickup, drop);
        passenger.AddComponent<NavMeshAgent>();
        var walk = passenger.AddComponent<Agentcontroller>();
        (walk.enabled, walk.target) = (false, car.transform);
        // An untagged body sits on the pickup from the start, so the first check shows that only
        // the car sets the pickup off.
        Sphere(Make("Stranger", z: 10));
        Run(0.1f);
        Assert.False(secondCam.activeSelf);

        body.transform.position = new Vector3(0, 0, 10);
        Run(0.1f);
        // On reaching the pickup the passenger's walker is turned on, the bus is held kinematic,
        // and the view swaps to the second camera.
        Assert.Equal((true, true, true, false), (walk.enabled, body.isKinematic, secondCam.activeSelf, mainCam.activeSelf));
        Run(1);
        // The passenger starts at x 1 and walks toward the car at x 0.
        Assert.Equal(0f, passenger.transform.position.x);
        Run(5.1f);
        // About six seconds after arrival the pickup hides, the drop point appears and the main
        // camera returns.
        Assert.Equal((false, true, true), (pickup.activeSelf, drop.activeSelf, mainCam.activeSelf));

        body.transform.position = new Vector3(0, 0, 20);
        Run(2);
        // At the drop the car's DropPassenger child shows while the level is still running. About
        // 0.2 s later the level completes and unlocks mission 2.
        Assert.Equal((true, true, "Test"), (car.transform.GetChild(0).gameObject.activeSelf, secondCam.activeSelf, Scene));
        Run(0.2f);
        Assert.Equal(("LevelEnd", "LevelComplete", 2), (Scene, PlayerPrefs.GetString("LevelEnd"), PlayerPrefs.GetInt("unlocking_no_pref")));
    }

    /// <summary>
    /// Level 1 with three open stays at 3, because only the newest mission unlocks one more. Level
    /// 10 with ten open stays at 10.
    /// </summary>
    [Theory]
    [InlineData(1, 3, 3)]
    [InlineData(10, 10, 10)]
    public void LevelCompletedUnlocksOnlyAfterTheNewestMissionAndNotPastTen(int level, int unlocked, int expected)
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("unlocking_no_pref", unlocked);
        Make("GameController").AddComponent<GameController>().LevelCompleted();
        Assert.Equal(expected, PlayerPrefs.GetInt("unlocking_no_pref"));
    }

    /// <summary>
    /// Builds a bus with four wheels just above a large ground body tagged groundTag, which carries
    /// a Drop objective. The parking point starts shown only when the ground is not the bay, so
    /// each test can see the script change it.
    /// </summary>
    wheeeldetectionnnn Parking(string groundTag, out NewLevelObjectives objective)
    {
        GameObject bus = Make("Bus");
        objective = Objective(Sphere(Make("Ground", y: -10, tag: groundTag), 10), Kind.Drop);
        objective.DropPassenger = Make("DropPassenger", active: false);
        bus.AddComponent<Rigidbody>();
        var parking = bus.AddComponent<wheeeldetectionnnn>();
        WheelCollider Wheel(float x, float z) => Make("Wheel", bus, x, 0.3f, z).AddComponent<WheelCollider>();
        (parking.wheel1, parking.wheel2, parking.wheel3, parking.wheel4) = (Wheel(-1, 1), Wheel(1, 1), Wheel(-1, -1), Wheel(1, -1));
        (parking.MainPArking_Point, parking.parking_animation) = (Make("Point", active: groundTag != "WheelCollision"), Make("Animation"));
        parking.parking_animation.AddComponent<Animation>();
        return parking;
    }

    [Fact]
    public void ParkingOnTheBayThenParkRunsTheBaysObjective()
    {
        wheeeldetectionnnn parking = Parking("WheelCollision", out NewLevelObjectives objective);
        Run(0.1f);
        // Wheels on the bay show the parking point and play the parking animation.
        Assert.Equal((true, "ParkinggAnimation"), (parking.MainPArking_Point.activeSelf, parking.parking_animation.GetComponent<Animation>().playing));
        new park().PArk_Bool();
        Run(0.1f);
        // PArk_Bool freezes the bus, enables the bay's objective, clears IsParking and hides the
        // point. One step later that objective shows its DropPassenger.
        Assert.Equal((true, true, false, false), (parking.GetComponent<Rigidbody>().isKinematic, objective.enabled, park.IsParking, parking.MainPArking_Point.activeSelf));
        Run(0.1f);
        Assert.True(objective.DropPassenger.activeSelf);
    }

    [Fact]
    public void WheelsOnOtherGroundHideThePointAndFreeTheCar()
    {
        Rigidbody body = Parking("Untagged", out _).GetComponent<Rigidbody>();
        // The bus is frozen by hand first, to show that wheels on other ground free it again.
        // GameObject.Find skips inactive objects, so null means the point is hidden or gone.
        body.isKinematic = true;
        Run(0.1f);
        Assert.Equal((false, false), (body.isKinematic, GameObject.Find("Point") != null));
    }

    [Fact]
    public void APickupObjectiveStartWalksTheSiblingsWithHoMove()
    {
        // The walker is a sibling of the objective's object under Stop. Its hoMove starts disabled
        // so the test can see the pickup objective turn it on.
        GameObject stop = Make("Stop"), walker = Make("Walker", stop);
        var move = walker.AddComponent<hoMove>();
        move.enabled = false;
        walker.AddComponent<Animation>();
        Objective(Make("Ground", stop), Kind.pickup).enabled = true;
        Run(0.1f);
        Assert.Equal((true, "Move_Walk225", true), (move.enabled, walker.GetComponent<Animation>().playing, secondCam.activeSelf));
    }

    [Fact]
    public void SpawnerClonesATemplateOneSecondAfterStartThenEveryFourSeconds()
    {
        var spawner = Make("Spawner").AddComponent<Spawn_Objects>();
        (spawner.Object_Transforms, spawner.Spawner_Objs, spawner.Clones_Parent) = (new[] { Make("Point", x: 5).transform }, new[] { Make("Car", active: false) }, Make("Clones"));
        // No clone exists at 0.5 s. By 1.5 s there is one, active even though the template is
        // inactive, and placed at the spawn point x 5.
        Run(0.5f);
        Assert.Empty(spawner.Clones_Parent.transform);
        Run(1);
        Transform clone = Assert.Single(spawner.Clones_Parent.transform.Cast<Transform>());
        Assert.Equal((true, 5f), (clone.gameObject.activeSelf, clone.position.x));
        // Four seconds later a second clone has been made.
        Run(4);
        Assert.Equal(2, spawner.Clones_Parent.transform.Cast<Transform>().Count());
    }

    [Fact]
    public void RayCastPausesTheVehicleOnlyWhileTheFirstColliderAheadIsTagged()
    {
        // A car-tagged body 5 units ahead pauses the vehicle.
        Sphere(Make("Car", z: 5, tag: "car"));
        var move = Make("Vehicle").AddComponent<hoMove>();
        move.gameObject.AddComponent<Traffic_RayCast>().tag = "car";
        Run(0.1f);
        Assert.True(move.paused);
        // An untagged wall at z 3 is now the first collider ahead, so the vehicle resumes.
        Sphere(Make("Wall", z: 3));
        Run(0.1f);
        Assert.False(move.paused);
    }

    [Fact]
    public void TrafficZonePausesWhileACarIsInsideAndOtherCollidersResume()
    {
        GameObject car = Sphere(Make("Car", z: 9, tag: "car")), other = Sphere(Make("Other", z: -9));
        var move = Sphere(Make("Vehicle"), 2, true).AddComponent<hoMove>();
        move.gameObject.AddComponent<TrafficControllerAI>();
        // Speed 0 keeps the vehicle's zone at the origin, so only the moved bodies enter or leave
        // it.
        move.speed = 0;
        bool Paused(GameObject g, float z)
        {
            g.transform.position = new Vector3(0, 0, z);
            Run(0.1f);
            return move.paused;
        }
        // Car at z 1 is inside and pauses. At z 9 it has left, so the vehicle resumes. Going back
        // in pauses again, and an untagged body entering resumes.
        Assert.Equal(new[] { true, false, true, false }, new[] { Paused(car, 1), Paused(car, 9), Paused(car, 1), Paused(other, -1) });
    }

    [Fact]
    public void CarHittingTrafficStopsItVibratesOnceAndFailsTheLevel()
    {
        GameObject vehicle = Sphere(Make("Vehicle", z: 10)), car = Car(out _), second = Car(out _);
        var move = vehicle.AddComponent<hoMove>();
        vehicle.AddComponent<Animation>().Play("Drive");
        vehicle.AddComponent<TrafficCollision>();
        int vibrations = Handheld.vibrations;
        // Both cars touch the vehicle in the same step. One vibration and one crash sound in total
        // show that a double hit reacts only once.
        car.transform.position = second.transform.position = new Vector3(0, 0, 10);
        Run(0.1f);
        // The hit stops the vehicle's hoMove and its drive animation, then fails the level.
        Assert.Equal((false, null, 1), (move.enabled, vehicle.GetComponent<Animation>().playing, Handheld.vibrations - vibrations));
        Assert.Equal(1, car.GetComponent<AudioSource>().oneShots + second.GetComponent<AudioSource>().oneShots);
        Assert.Equal(("LevelEnd", "GameOver"), (Scene, PlayerPrefs.GetString("LevelEnd")));
    }

    [Fact]
    public void CarHittingWaterVibratesAndFailsTheLevel()
    {
        // A body tagged Collision fails the level as soon as the car touches it.
        Sphere(Make("Water", tag: "Collision")).AddComponent<TrafficCollision>();
        int vibrations = Handheld.vibrations;
        Car(out _);
        Run(0.1f);
        Assert.Equal((1, "LevelEnd", "GameOver"), (Handheld.vibrations - vibrations, Scene, PlayerPrefs.GetString("LevelEnd")));
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(4, false)]
    public void LevelExtrasShowOnlyOnTheirLevels(int level, bool shown)
    {
        PlayerPrefs.SetInt("Level", level);
        // Extra1 starts in the opposite state to the one expected, so the check shows the script
        // set it for the saved level.
        GameObject holder = Make("LevelExtras"), extras = Make("Extras", holder), extra = Make("Extra1", active: !shown);
        holder.AddComponent<enableComponent>();
        Make("Extra0", extras);
        extra.transform.parent = extras.transform;
        Run(0.1f);
        Assert.Equal(shown, extra.activeSelf);
    }

    [Fact]
    public void RearWheelsCopyTheXAngleAndFrontWheelsAllAngles()
    {
        var wheels = Make("Wheels").AddComponent<RotationForWheel>();
        (wheels.Wheeeel, wheels.wheeelarray, wheels.FrontWheelArray) = (Make("Driven"), new[] { Make("Rear") }, new[] { Make("Front") });
        // Rear wheels take only the x angle, 30, and front wheels take all three angles.
        wheels.Wheeeel.transform.localEulerAngles = new Vector3(30, 20, 10);
        Run(0.1f);
        Assert.Equal(new Vector3(30, 0, 0), wheels.wheeelarray[0].transform.localEulerAngles);
        Assert.Equal(new Vector3(30, 20, 10), wheels.FrontWheelArray[0].transform.localEulerAngles);
    }

    [Fact]
    public void MobileControlsDriveTurnSwitchViewRepairAndReset()
    {
        GameObject bus = Make("Bus");
        bus.AddComponent<Rigidbody>();
        // An 80° roll on z is there so the reset can be seen clearing it.
        bus.transform.localEulerAngles = new Vector3(0, 0, 80);
        var controls = bus.AddComponent<MobileInputController>();
        (controls.Vehicle_Input_Manager, controls.Vehicle_Camera_Input, controls.RepairVehicles) =
            (bus.AddComponent<VehicleStandardInput>(), bus.AddComponent<VehicleCameraController>(), bus.AddComponent<VehicleDamage>());
        // Three collisions stored before the repair are expected to be cleared to 0.
        controls.RepairVehicles.collisions = 3;
        controls.Acceleration_value(1);
        controls.Steer_value(1);
        controls.ChangeView();
        controls.RepairVehicle();
        controls.ResetVehicle();
        Run(0.1f);
        Assert.True(bus.transform.position.z > 0 && bus.transform.localEulerAngles.y > 0);
        // Throttle and steering move the bus forward and turn it. Reset clears the roll, and
        // ChangeView switches the camera to view 1.
        Assert.Equal((0f, 1, 0), (bus.transform.localEulerAngles.z, controls.Vehicle_Camera_Input.view, controls.RepairVehicles.collisions));
    }

    /// <summary>
    /// Sets Escape as the key released this frame, runs one step and reports whether the app asked
    /// to quit.
    /// </summary>
    static bool Escape()
    {
        Input.keyUp = KeyCode.Escape;
        Run(0.1f);
        return Application.quit;
    }

    [Fact]
    public void AdsStartOnAndroidOnlyAndBackShowsTheLoadedAdOrQuits()
    {
        (StartAppWrapper.initialized, StartAppWrapper.adLoaded, Application.quit) = (false, false, false);
        // On the editor platform nothing starts. On Android the network starts and an ad loads.
        AdNetworkID_Android.LoadAdNetworks();
        Assert.False(StartAppWrapper.initialized);
        Application.platform = RuntimePlatform.Android;
        AdNetworkID_Android.LoadAdNetworks();
        Assert.True(StartAppWrapper.adLoaded);
        StartAppWrapper.adLoaded = false;
        // The back handler loads an ad again when it starts.
        Make("Ads").AddComponent<StartAppBackPlugin>();
        Run(0.1f);
        Assert.True(StartAppWrapper.adLoaded);
        // The first Escape shows the loaded ad and uses it up instead of quitting. The second
        // Escape, with no ad left, quits.
        Assert.Equal(new[] { false, true }, new[] { Escape(), Escape() });
        Assert.False(StartAppWrapper.adLoaded);
    }
}
