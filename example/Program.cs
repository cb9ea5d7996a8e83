/*
 * Runs each scene that Scenes builds, steps the stub player loop with Player.Step and prints what
 * the scripts set: a light's switch times, the atlas picked per screen size, a panel's clip, the
 * countdown text, whether race setup survives a level load, an AI car's inputs and detail level,
 * and a two-lap race with a pit stop, a yellow flag, reversing and a flip. Each scene is fully set
 * up before the step that runs its Awake and Start, so those see the designer's values. Time.time
 * and the Screen size keep their values from scene to scene.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The program's start: runs one short scene for each thing the scripts do and prints what the scripts computed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine("-- Flashing light (starts after 1 s)");
        CarFlashingLights light = Scenes.FlashingLight();
        // Starts true so that only changes are printed; 120 steps of the fixed 0.02 s advance
        // Time.time by 2.4 s.
        bool shown = true;
        for (int frame = 0; frame < 120; frame++)
        {
            Player.Step(1);
            if (light.renderer.enabled != shown)
            {
                shown = light.renderer.enabled;
                Console.WriteLine("light {0} at {1:F2} s", shown ? "on" : "off", Time.time);
            }
        }

        Console.WriteLine("-- Menu atlas and scroll view");
        foreach (int[] size in new[] { new[] { 1280, 720 }, new[] { 480, 320 } })
        {
            UIAtlas atlas = Scenes.MenuAtlas(size[0], size[1]);
            // One step runs Awake and Start of the behaviours just added, then FixedUpdate and
            // Update, before the replacement is read.
            Player.Step(1);
            Console.WriteLine("screen {0}x{1} loads {2}", size[0], size[1], atlas.replacement.name);
        }
        UIPanel panel = Scenes.ScrollPanel();
        Player.Step(1);
        Console.WriteLine("scroll panel clips to ({0}, {1}, {2}, {3})", panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, panel.clipRange.w);

        Console.WriteLine("-- Start countdown on a 1920x1080 screen, font size 40");
        // Set before the countdown scenes, whose LoadLevel leaves Screen untouched.
        Screen.SetResolution(1920, 1080, true);
        foreach (bool cameraGUI in new[] { true, false })
        {
            IRDSInitialCounter counter = Scenes.Countdown(cameraGUI);
            Player.Step(1);
            GUIText text = counter.GetComponent<GUIText>();
            Console.WriteLine("cameraGUI {0}: text shown {1}, object active {2}, font size {3}", cameraGUI, text.enabled, counter.gameObject.activeSelf, text.fontSize);
        }

        Console.WriteLine("-- Race setup across a scene load");
        foreach (bool destroy in new[] { false, true })
        {
            IRDSLevelLoadVariables setup = Scenes.RaceSetup(destroy);
            Player.Step(1);
            // Loading destroys every root object not marked kept, so the printout shows whether
            // the setup object survived.
            Application.LoadLevel("Race");
            Console.WriteLine("destroy {0}: setup {1}", destroy, setup ? "kept" : "gone");
            // A kept setup is removed so that later scenes find no leftover setup object.
            if (setup) UnityEngine.Object.Destroy(setup.gameObject);
        }

        Console.WriteLine("-- AI car on a looping route");
        AICar_Script ai = Scenes.AICar();
        // Enumerating the route transform gives its waypoints in child order.
        Transform[] route = ai.waypointContainer.transform.Cast<Transform>().ToArray();
        // Starts at -1 so that the first waypoint approached is printed.
        int reached = -1;
        for (int frame = 0; frame < 600; frame++)
        {
            Scenes.AICarFrame(ai);
            // A waypoint counts as reached within passPointDistance; AICarFrame moves the car 10 ×
            // 0.02 = 0.2 units per frame, so 600 frames cover 120 units.
            int near = Array.FindIndex(route, w => Vector3.Distance(w.position, ai.transform.position) < ai.passPointDistance);
            if (near >= 0 && near != reached)
            {
                reached = near;
                Console.WriteLine("{0} reached at {1}: steer {2:F2}, throttle {3}, brake {4}", route[near].name, ai.transform.position, ai.carControl.steerInput, ai.carControl.torqueInput, ai.carControl.brakeInput);
            }
        }
        foreach (float distance in new[] { 5f, 15f, 25f })
        {
            // Only x changes, and one step lets the AI script react to the new distance.
            MainController.CurrentCar.transform.position = ai.transform.position + new Vector3(distance, 0, 0);
            Player.Step(1);
            Console.WriteLine("player's car {0} away: detail level {1} shown", distance, Scenes.ShownLod(ai));
        }

        Console.WriteLine("-- Race of 2 laps, with a pit stop on lap 1 and a yellow flag on lap 2");
        IRDSNavigateTWaypoints navigator = Scenes.Race();
        IRDSCarControllerAI driver = navigator.GetComponent<IRDSCarControllerAI>();
        IRDSCarControllInput input = navigator.GetComponent<IRDSCarControllInput>();
        // Set before the first RaceFrame, which turns into the pit lane once the target waypoint
        // equals pitEntryIndex.
        input.SetGoPits(true);
        bool inPits = true;
        // These are the track waypoints nearest the first and last pit points: (-48, -20) is
        // nearest WP 11 (about 10 away) and (8, -26) nearest WP 2 (about 6.3 away).
        Console.WriteLine("sent to the pits: entry at waypoint {0}, exit at {1}", IRDSWPManager.pitEntryIndex, IRDSWPManager.pitExitIndex);
        int lap = driver.GetLap();
        // SetLap ends the race once the lap exceeds the 2 laps of the scene's Level Load, so the
        // loop runs until lap 3 is set.
        while (!driver.GetEndRace())
        {
            Scenes.RaceFrame(navigator, 20f);
            // Printed once, on the first frame GetGoPits reads false.
            if (inPits && !input.GetGoPits())
            {
                inPits = false;
                Console.WriteLine("out of the pits at {0}, target waypoint {1} (pit exit), position {2:F1}", navigator.transform.position, navigator.wpIndexForSpeed, driver.GetPosition());
            }
            if (driver.GetLap() != lap)
            {
                lap = driver.GetLap();
                Console.WriteLine("lap {0}: lap time {1:F2}, total {2:F2}, fastest {3:F2}, position {4:F1}, speed {5:F1}, end of race {6}", lap, driver.GetEllapsedTime(), driver.GetTotalTime(), driver.fastestLapTime, driver.GetPosition(), input.GetCarSpeed(), driver.GetEndRace());
            }
            // Set once, on reaching lap 2, since the flag then stays true.
            if (lap == 2 && !driver.yellowFlag)
            {
                driver.yellowFlag = true;
                driver.firstWaypointSpdRest = 3;
                driver.lastWaypointSpdRest = 7;
                driver.spdLimit = 10;
                Console.WriteLine("yellow flag between waypoints 3 and 7");
            }
        }
        // Each speed is 50 × (1 − bend angle / 180): a straight waypoint such as WP 1 gives 50,
        // and WP 4, turning 60 degrees, gives about 33.
        Console.WriteLine("track speeds {0}", string.Join(" ", IRDSWPManager.finalWaypointsSpeed.Select(s => s.ToString("F0"))));
        Console.WriteLine("car's speeds {0}", string.Join(" ", driver.waypointsSpeeds.Select(s => s.ToString("F0"))));
        // A speed of -20 moves the car back 0.4 units per frame while it still faces its next
        // waypoint, 40 units over 100 frames.
        for (int frame = 0; frame < 100; frame++) Scenes.RaceFrame(navigator, -20f);
        Console.WriteLine("reversing: wrong way {0}", driver.wrongWay);

        // Read before the flip, to compare with where the car is put back.
        int target = navigator.wpIndexForSpeed;
        // Yaw 90 faces the car along +x, and roll 180 turns it upside down.
        navigator.transform.rotation = Quaternion.Euler(0, 90, 180);
        // No RaceFrame runs here, so for these 1.2 s only the scripts move the car.
        Player.Step(60);
        Console.WriteLine("flipped with target waypoint {0}: put back at {1}, roll {2}, speed {3}", target, navigator.transform.position, navigator.transform.localEulerAngles.z, navigator.rigidbody.velocity.magnitude);
    }
}
