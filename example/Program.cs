// Unity's part: builds each scene's objects with the game's scripts on them, steps frames and
// gives a player's input. One run on Android: mission selection, mission 1, mission selection.
using System;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The parent is set before the local position, so x, y and z are offsets from the parent.
    /// Setting the parent afterwards would keep the world position at the origin and change these
    /// local values instead.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the same object it was given, so calls can be nested inside Make, as the scene code
    /// below does.
    /// </summary>
    public static GameObject Sphere(GameObject g, float radius = 0.5f, bool trigger = false)
    {
        var c = g.AddComponent<SphereCollider>();
        (c.radius, c.isTrigger) = (radius, trigger);
        return g;
    }

    /// <summary>
    /// Always steps at least one 0.1-second frame, even when until already holds, because the test
    /// follows the step. It has no frame limit, so it keeps stepping until the condition becomes
    /// true.
    /// </summary>
    static void Run(Func<bool> until)
    {
        do Engine.Step(0.1f); while (!until());
    }

    public static MissionSelection MissionSelectionScene()
    {
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>().gameObject.AddComponent<AudioSource>();
        var missions = Make("MissionSelection").AddComponent<MissionSelection>();
        (missions.clickSound, missions.loadingImage, missions.BackButton) = (new AudioClip { name = "Click" }, Make("LoadingImage", active: false), Make("BackButton"));
        missions.Buttons = new GameObject[10];
        // The inner Make builds the button "Mission1" to "Mission10", and the outer one gives it a
        // "Lock" child. The array keeps the button, reached through the Lock's parent.
        for (int i = 0; i < 10; i++) missions.Buttons[i] = Make("Lock", Make("Mission" + (i + 1))).transform.parent.gameObject;
        // Steps exactly one frame so that the new components receive Awake and Start before the
        // buttons are read.
        Run(() => true);
        // A button is listed when its first child, the Lock, is inactive.
        Console.WriteLine("unlocked: " + string.Join(", ", missions.Buttons.Where(b => !b.transform.GetChild(0).gameObject.activeSelf).Select(b => b.name)));
        return missions;
    }

    static void Main()
    {
        Application.platform = RuntimePlatform.Android;
        AdNetworkID_Android.LoadAdNetworks();
        // LoadScene outside a frame applies at once and clears every object. Objects that must
        // stay in the scene, such as the plugin on the next line, are therefore made after it.
        SceneManager.LoadScene("MissionSelection");
        Make("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
        MissionSelection missions = MissionSelectionScene();
        Console.WriteLine("> click mission 3, then mission 1");
        missions.myBtnUpFunctions(3);
        missions.myBtnUpFunctions(1);

        // The GamePlay scene.
        Make("GameController").AddComponent<GameController>();
        Make("Timer").AddComponent<Text>().gameObject.AddComponent<Timer>();
        // The second camera starts inactive; the run below waits for it to turn active before
        // easing off the accelerator.
        GameObject mainCam = Make("Main Camera", tag: "MainCamera"), secondCam = Make("Second Camera", active: false);
        mainCam.AddComponent<Camera>();
        secondCam.AddComponent<Camera>();
        // A sphere of radius 1000 centred at y -1000 has its top at y 0 and serves as flat ground
        // near the origin.
        Sphere(Make("Road", y: -1000), 1000);

        // Body sits at y 1.5 with radius 1 and is the bus's only collider for contacts, since
        // wheel colliders take no part in them.
        GameObject bus = Make("Bus"), body = Sphere(Make("Body", bus, y: 1.5f, tag: "car"), 1);
        // isKinematic stays false, so the EVP input component moves the bus each FixedUpdate.
        bus.AddComponent<Rigidbody>();
        body.AddComponent<AudioSource>();
        // i % 2 * 2 - 1 gives x = -1, 1, -1, 1, and z is 2 for wheels 0 and 1 and -2 for wheels 2
        // and 3. Each wheel therefore sits at world y 0.5.
        WheelCollider[] wheels = Enumerable.Range(0, 4).Select(i => Make("Wheel" + i, bus, i % 2 * 2 - 1, 0.5f, i < 2 ? 2 : -2).AddComponent<WheelCollider>()).ToArray();
        // With radius 1, a wheel's downward ray from y 0.5 reaches the road's top, about 0.5
        // below, so GetGroundHit succeeds.
        foreach (WheelCollider wheel in wheels) wheel.radius = 1;
        var wheelMeshes = bus.AddComponent<RotationForWheel>();
        (wheelMeshes.Wheeeel, wheelMeshes.FrontWheelArray, wheelMeshes.wheeelarray) = (wheels[0].gameObject, new[] { Make("FrontWheel", bus) }, new[] { Make("RearWheel", bus) });
        var controls = Make("MobileControls").AddComponent<MobileInputController>();
        controls.Vehicle_Input_Manager = bus.AddComponent<VehicleStandardInput>();
        controls.Vehicle_Camera_Input = bus.AddComponent<VehicleCameraController>();
        controls.RepairVehicles = bus.AddComponent<VehicleDamage>();

        // The trigger overlaps Body once their centres are under 3 apart. With a height gap of
        // 1.5, that happens when the bus's z passes about 17.4, which is around 18 frames at 10
        // units a second.
        GameObject pickup = Sphere(Make("PickupPoint", z: 20), 2, true), passenger = Make("Passenger", pickup, x: 2);
        // The top sits at y 0.2, above the road. Over the bay, a wheel's ray meets it first (0.3
        // against 0.5), so GetGroundHit reports this tagged collider.
        GameObject bay = Sphere(Make("ParkingBay", y: -49.8f, z: 40, tag: "WheelCollision", active: false), 50);
        pickup.AddComponent<Renderer>();
        passenger.AddComponent<NavMeshAgent>();
        var walk = passenger.AddComponent<Agentcontroller>();
        (walk.target, walk.enabled) = (body.transform, false);
        var pickupObjective = pickup.AddComponent<NewLevelObjectives>();
        (pickupObjective.NextTarget, pickupObjective.PickTarget) = (bay, pickup);
        var bayObjective = bay.AddComponent<NewLevelObjectives>();
        (bayObjective.Enum_Vlaue, bayObjective.isLatTraget) = (NewLevelObjectives.SelectAnimations.Drop, true);
        bayObjective.DropPassenger = Make("DropPassenger", body, active: false);
        // The objectives are disabled but still receive OnTriggerEnter, because SendMessage
        // reaches disabled components.
        foreach (var objective in new[] { pickupObjective, bayObjective })
            (objective.enabled, objective.MainCam, objective.SecondeCam) = (false, mainCam, secondCam);
        var parking = bus.AddComponent<wheeeldetectionnnn>();
        (parking.wheel1, parking.wheel2, parking.wheel3, parking.wheel4) = (wheels[0], wheels[1], wheels[2], wheels[3]);
        (parking.MainPArking_Point, parking.parking_animation) = (Make("ParkingPoint", active: false), Make("ParkingAnimation", active: false));
        parking.parking_animation.AddComponent<Animation>();
        var parkButton = Make("ParkButton").AddComponent<park>();

        GameObject extras = Make("Extras", Make("LevelExtras"));
        extras.transform.parent.gameObject.AddComponent<enableComponent>();
        Make("Extra0", extras);
        Make("Extra1", extras);
        GameObject traffic = Sphere(Make("TrafficCar", active: false), 1);
        traffic.AddComponent<Animation>();
        traffic.AddComponent<hoMove>();
        // Component.tag writes through to the GameObject, so the traffic car is tagged "car" like
        // the bus body.
        traffic.AddComponent<Traffic_RayCast>().tag = "car";
        traffic.AddComponent<TrafficCollision>();
        var spawner = Make("TrafficSpawner").AddComponent<Spawn_Objects>();
        (spawner.Object_Transforms, spawner.Spawner_Objs, spawner.Clones_Parent) = (new[] { Make("SpawnPoint", x: 30, y: 1, z: -30).transform }, new[] { traffic }, Make("Traffic"));
        // A 90-degree turn about y makes the spawn point's forward (0, 0, 1) point along +x.
        spawner.Object_Transforms[0].localEulerAngles = new Vector3(0, 90, 0);

        Console.WriteLine("> accelerate to the pickup point");
        controls.Acceleration_value(1);
        Run(() => secondCam.activeSelf);
        controls.Acceleration_value(0);
        Run(() => bay.activeSelf);
        Console.WriteLine("> accelerate to the parking bay");
        controls.Acceleration_value(1);
        Run(() => parking.MainPArking_Point.activeSelf);
        controls.Acceleration_value(0);
        Console.WriteLine("> press Park");
        parkButton.PArk_Bool();
        // LoadScene during a frame is deferred until that step ends, so the scene name changes
        // only after Step returns.
        Run(() => SceneManager.GetActiveScene().name == "LevelEnd");

        Console.WriteLine("> back to mission selection");
        // Applies at once outside a frame, so MissionSelectionScene builds into an empty scene.
        SceneManager.LoadScene("MissionSelection");
        MissionSelectionScene();
        Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}, LevelEnd: {PlayerPrefs.GetString("LevelEnd")}, " +
            $"unlocking_no_pref: {PlayerPrefs.GetInt("unlocking_no_pref")}");
    }
}
