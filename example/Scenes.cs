using UnityEngine;

/// <summary>
/// Builds each scene as it stands once loaded, with a level designer's settings in place before
/// any script wakes, and does the engine's physics: the host moves the cars.
/// </summary>
public static class Scenes
{
    static GameObject Create(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    // A beacon that flashes after a second: off for timeOff, on for timeOn.
    public static CarFlashingLights FlashingLight()
    {
        Application.LoadLevel("Lights");
        GameObject beacon = new GameObject("Beacon");
        beacon.AddComponent<Renderer>();
        CarFlashingLights light = beacon.AddComponent<CarFlashingLights>();
        light.startDelay = 1f;
        return light;
    }

    public static UIAtlas MenuAtlas(int width, int height)
    {
        Application.LoadLevel("Menu");
        Screen.SetResolution(width, height, true);
        GameObject menu = new GameObject("Menu");
        UIAtlas atlas = menu.AddComponent<UIAtlas>();
        menu.AddComponent<LoadMenuAtlases>().mainAtlas = atlas;
        return atlas;
    }

    public static UIPanel ScrollPanel()
    {
        Application.LoadLevel("Menu");
        GameObject scroll = new GameObject("Scroll View");
        scroll.AddComponent<ScrollViewFull>();
        return scroll.AddComponent<UIPanel>();
    }

    public static IRDSInitialCounter Countdown(bool cameraGUI)
    {
        Application.LoadLevel("Race");
        GameObject text = new GameObject("Countdown");
        text.AddComponent<GUIText>();
        IRDSInitialCounter counter = text.AddComponent<IRDSInitialCounter>();
        counter.fontSize = 40;
        counter.textColor = Color.yellow;
        counter.cameraGUI = cameraGUI;
        return counter;
    }

    public static IRDSLevelLoadVariables RaceSetup(bool destroy)
    {
        Application.LoadLevel("Menu");
        IRDSLevelLoadVariables setup = new GameObject("Level Load").AddComponent<IRDSLevelLoadVariables>();
        setup.laps = 3;
        setup.destroy = destroy;
        return setup;
    }

    // A square route with a braking corner, the player's car, and an AI car facing the route.
    public static AICar_Script AICar()
    {
        Application.LoadLevel("Traffic");
        Transform route = new GameObject("Route").transform;
        float[] accelerations = { 1f, -0.5f, 0.6f };
        Vector3[] points = { new Vector3(0, 0, 30), new Vector3(30, 0, 30), new Vector3(30, 0, 0) };
        for (int i = 0; i < points.Length; i++)
        {
            Create("Waypoint " + i, route, points[i]).AddComponent<WaypointLogic>().carAcceleration = accelerations[i];
        }
        Create("Player", null, new Vector3(0, 0, -50)).AddComponent<MainController>();
        GameObject car = new GameObject("AI Car");
        car.AddComponent<Rigidbody>();
        Transform geometry = Create("geometry", car.transform, Vector3.zero).transform;
        for (int lod = 0; lod <= 2; lod++)
        {
            Create("sasiu_lod" + lod, geometry, Vector3.zero);
            Create("ferestre_lod" + lod, geometry, Vector3.zero);
        }
        foreach (string wheel in new[] { "fata_stanga", "fata_dreapta", "spate_dreapta", "spate_stanga" })
        {
            Transform holder = Create("roata_" + wheel, geometry, Vector3.zero).transform;
            for (int lod = 0; lod <= 2; lod++) Create(wheel + "_lod" + lod, holder, Vector3.zero);
        }
        AICar_Script ai = car.AddComponent<AICar_Script>();
        ai.waypointContainer = route.gameObject;
        ai.carControl = car.AddComponent<IRDSCarControllInput>();
        return ai;
    }

    // One frame: the car turns by its steer and rolls on at a steady speed.
    public static void AICarFrame(AICar_Script ai)
    {
        Transform car = ai.transform;
        car.rotation = Quaternion.Euler(0, car.rotation.eulerAngles.y + ai.carControl.steerInput * 120f * Time.fixedDeltaTime, 0);
        car.rigidbody.velocity = car.forward * 10f;
        car.position = car.position + car.rigidbody.velocity * Time.fixedDeltaTime;
        Player.Step(1);
    }

    // The detail level whose meshes are shown, or -1.
    public static int ShownLod(AICar_Script ai)
    {
        for (int lod = 0; lod <= 2; lod++)
        {
            if (ai.transform.Find("geometry/sasiu_lod" + lod).gameObject.activeSelf) return lod;
        }
        return -1;
    }

    // A stadium-shaped track of 12 waypoints, a race of 2 laps, a pit lane from the last bend
    // along the first straight, across the finish line, and a car on the grid between the last
    // waypoint and the first. Wakes the scene.
    public static IRDSNavigateTWaypoints Race()
    {
        Application.LoadLevel("Race");
        IRDSManager raceManager = new GameObject("Race Manager").AddComponent<IRDSManager>();
        raceManager.maxDistanceToKey = 15;
        new GameObject("Level Load").AddComponent<IRDSLevelLoadVariables>().laps = 2;
        GameObject track = new GameObject("Waypoints");
        float[] xs = { -30, -10, 10, 30, 47.3f, 47.3f, 30, 10, -10, -30, -47.3f, -47.3f };
        float[] zs = { -20, -20, -20, -20, -10, 10, 20, 20, 20, 20, 10, -10 };
        for (int i = 0; i < xs.Length; i++) Create("WP " + i, track.transform, new Vector3(xs[i], 0, zs[i]));
        Transform pitLane = Create("Pit Lane", null, Vector3.zero).transform;
        float[] pitXs = { -48, -35, -20, -5, 8 };
        for (int i = 0; i < pitXs.Length; i++) Create("Pit " + i, pitLane, new Vector3(pitXs[i], 0, i == 0 ? -20 : -26));
        raceManager.waypointsContainer = track.AddComponent<IRDSWPManager>();
        raceManager.waypointsContainer.pitLane = pitLane;

        GameObject car = Create("Car", null, new Vector3(-36, 0, -20));
        car.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        car.AddComponent<Rigidbody>();
        Create("Wheel FL", car.transform, new Vector3(-1, 0, 2)).AddComponent<WheelCollider>();
        IRDSCarControllInput input = car.AddComponent<IRDSCarControllInput>();
        input.topSpeed = 40;
        IRDSCarControllerAI driver = car.AddComponent<IRDSCarControllerAI>();
        driver.lookahead = 25;
        driver.myPit = 2;
        driver.center = Create("Center", car.transform, Vector3.up * 0.5f).transform;
        driver.flPoint = Create("Front Left", car.transform, new Vector3(-1, 0.5f, 2)).transform;
        IRDSNavigateTWaypoints navigator = car.AddComponent<IRDSNavigateTWaypoints>();
        Player.Step(1);
        return navigator;
    }

    // One frame: the car drives at speed along the track, through the next waypoint it has to
    // pass, or along the pit lane once its navigator has turned in; a negative speed reverses.
    public static void RaceFrame(IRDSNavigateTWaypoints navigator, float speed)
    {
        Transform car = navigator.transform;
        bool inPits = car.GetComponent<IRDSCarControllInput>().GetGoPits() && navigator.wpIndexForSpeed == IRDSWPManager.pitEntryIndex;
        Transform next = inPits ? IRDSWPManager.pitTransform[navigator.pitTargetNumber] : IRDSWPManager.finalWaypoints[navigator.itemsBeforeWaypointsSpeed];
        Vector3 way = next.position + next.forward - car.position;
        car.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
        car.rigidbody.velocity = car.forward * speed;
        car.position = car.position + car.rigidbody.velocity * Time.fixedDeltaTime;
        Player.Step(1);
    }
}
