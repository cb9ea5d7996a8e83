/*
 * Tests build a race with Scenes.Race and advance it with Player.Step or Scenes.RaceFrame, whose
 * second argument is 20 to drive on and -20 to go the wrong way. They check the car's speed
 * reading and its recovery when upside down, the counting of laps, times and position, the pit
 * lane, and the speeds the AI stores for each waypoint. The track is read from static
 * IRDSWPManager fields, indexed here as a loop of twelve waypoints, and each test starts from its
 * own Scenes.Race call.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests
{
    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// The limit the driver works out for waypoint i from the track's speeds and waypoints; outside
    /// a yellow-flag stretch waypointsSpeeds should hold this value.
    /// </summary>
    static float MaxSpeed(IRDSCarControllerAI driver, int i)
    {
        return driver.GetMaxSpeed(i, IRDSWPManager.finalWaypointsSpeed, IRDSWPManager.finalWaypoints);
    }

    [Fact]
    public void SpeedIsForwardAndAFlippedCarIsPutBack()
    {
        IRDSNavigateTWaypoints navigator = Scenes.Race();
        for (int frame = 0; frame < 200; frame++) Scenes.RaceFrame(navigator, 20f);
        Transform car = navigator.transform;
        IRDSCarControllInput input = car.GetComponent<IRDSCarControllInput>();
        // In the car's own frame the velocity is 3 sideways and 12 backwards, about 12.37 in all;
        // the expected 12 means only the part along the car's axis counts, without its sign.
        car.rigidbody.velocity = car.rotation * new Vector3(3, 0, -12);
        Player.Step(1);
        Assert.Equal(12f, input.GetCarSpeed(), 3);

        // The car is later expected at waypoint (target + 7) % 12, five behind this target round
        // the loop; a target of 8 gives waypoint 3.
        int target = navigator.wpIndexForSpeed;
        car.rotation = Quaternion.Euler(0, 90, 180);
        // Still upside down after 45 frames, the car is reset by frame 55: facing along that
        // waypoint, upright, half a unit above it, at rest and with no torque.
        Player.Step(45);
        Assert.Equal(180f, car.localEulerAngles.z, 1);
        Player.Step(10);
        Transform behind = IRDSWPManager.finalWaypoints[(target + 7) % 12];
        AssertNear(behind.forward, car.forward);
        Assert.Equal(0f, car.localEulerAngles.z, 1);
        AssertNear(behind.position + Vector3.up * 0.5f, car.position);
        AssertNear(Vector3.zero, car.rigidbody.velocity);
        Assert.Equal(0f, input.torqueInput);

        // Without a navigator the car is only lifted where it stands.
        UnityEngine.Object.Destroy(navigator);
        Vector3 there = car.position;
        car.rotation = Quaternion.Euler(0, 90, 180);
        Player.Step(55);
        AssertNear(there + Vector3.up * 0.5f, car.position);
        Assert.Equal(0f, car.localEulerAngles.z, 1);
    }

    [Fact]
    public void RaceCountsLapsTimesAndPositionUntilItsEnd()
    {
        IRDSNavigateTWaypoints navigator = Scenes.Race();
        IRDSCarControllerAI driver = navigator.GetComponent<IRDSCarControllerAI>();
        int firstTarget = navigator.wpIndexForSpeed;
        float firstPosition = driver.GetPosition();
        float firstLap = 0;
        int frames = 0;
        while (!driver.GetEndRace() && frames < 2000)
        {
            Scenes.RaceFrame(navigator, 20f);
            frames++;
            if (frames == 50)
            {
                Assert.NotEqual(firstTarget, navigator.wpIndexForSpeed);
                Assert.True(driver.GetPosition() < firstPosition);
            }
            if (driver.GetLap() == 2 && firstLap == 0)
            {
                firstLap = frames * Time.fixedDeltaTime;
                Assert.Equal(firstLap, driver.GetEllapsedTime(), 2);
                Assert.Equal(firstLap, driver.GetTotalTime(), 2);
                Assert.Equal(firstLap, driver.fastestLapTime, 2);
            }
        }
        float secondLap = frames * Time.fixedDeltaTime - firstLap;
        Assert.Equal(3, driver.GetLap());
        Assert.True(driver.GetEndRace());
        Assert.Equal(firstLap + secondLap, driver.GetTotalTime(), 2);
        Assert.Equal(Math.Min(firstLap, secondLap), driver.fastestLapTime, 2);

        Assert.False(driver.wrongWay);
        for (int frame = 0; frame < 100; frame++) Scenes.RaceFrame(navigator, -20f);
        Assert.True(driver.wrongWay);
    }

    [Fact]
    public void PitStopRejoinsAtThePitExitLosingTheSkippedSpan()
    {
        IRDSNavigateTWaypoints navigator = Scenes.Race();
        IRDSCarControllerAI driver = navigator.GetComponent<IRDSCarControllerAI>();
        IRDSCarControllInput input = navigator.GetComponent<IRDSCarControllInput>();
        input.SetGoPits(true);
        float position = 0;
        int pitWaypointsReached = 0;
        // The loop stops once the pit request clears or after 1500 frames; position keeps the
        // value from before the last frame run.
        for (int frame = 0; frame < 1500 && input.GetGoPits(); frame++)
        {
            position = driver.GetPosition();
            Scenes.RaceFrame(navigator, 20f);
            pitWaypointsReached = Math.Max(pitWaypointsReached, navigator.pitTargetNumber);
        }
        Assert.False(input.GetGoPits());
        Assert.Equal(IRDSWPManager.pitTransform.Count - 1, pitWaypointsReached);
        Assert.Equal(IRDSWPManager.pitExitIndex, navigator.wpIndexForSpeed);
        // The pit lane runs from waypoint 11 over the finish line to waypoint 2.
        Assert.Equal(2, driver.GetLap());
        // From waypoint 11 to 2 is three steps round the twelve, matching the drop of 3 across
        // that last frame.
        Assert.Equal(position - 3, driver.GetPosition(), 3);

        for (int frame = 0; frame < 100; frame++) Scenes.RaceFrame(navigator, 20f);
        Assert.InRange(navigator.itemsBeforeWaypointsSpeed, IRDSWPManager.pitExitIndex + 1, 6);
        Assert.False(driver.wrongWay);
    }

    [Fact]
    public void LapCountsAtTheLastWaypointWithoutAJumpInPosition()
    {
        IRDSNavigateTWaypoints navigator = Scenes.Race();
        IRDSCarControllerAI driver = navigator.GetComponent<IRDSCarControllerAI>();
        while (navigator.nonOffsetTargetNumber == 0) Scenes.RaceFrame(navigator, 20f);
        Transform last = IRDSWPManager.finalWaypoints[11];
        float position = driver.GetPosition();
        float before = 0;
        while (driver.GetLap() == 1)
        {
            // The z in the last waypoint's frame is negative before it and positive past it, so
            // the lap must tick on the frame that crosses it; position never rises and falls by at
            // most one per frame.
            before = last.InverseTransformPoint(driver.GetCenter().position).z;
            Scenes.RaceFrame(navigator, 20f);
            Assert.InRange(driver.GetPosition() - position, -1f, 0f);
            position = driver.GetPosition();
        }
        Assert.True(before <= 0 && last.InverseTransformPoint(driver.GetCenter().position).z > 0);
    }

    [Fact]
    public void SpeedsAheadComeFromTheTrackAndTheYellowFlagLimitsItsStretch()
    {
        IRDSNavigateTWaypoints navigator = Scenes.Race();
        IRDSCarControllerAI driver = navigator.GetComponent<IRDSCarControllerAI>();
        // A straight keeps the track's top speed; a bend of 60 degrees loses a third.
        Assert.Equal(50f, IRDSWPManager.finalWaypointsSpeed[1], 2);
        Assert.Equal(50f * 2 / 3, IRDSWPManager.finalWaypointsSpeed[4], 1);
        while (driver.GetLap() == 1) Scenes.RaceFrame(navigator, 20f);
        // After the first lap each stored speed matches the driver's own limit, and waypoint 1
        // holds 40 though the track gives it 50.
        for (int i = 0; i < 12; i++) Assert.Equal(MaxSpeed(driver, i), driver.waypointsSpeeds[i]);
        Assert.Equal(40f, driver.waypointsSpeeds[1]);

        driver.yellowFlag = true;
        driver.spdLimit = 10;
        driver.firstWaypointSpdRest = 3;
        driver.lastWaypointSpdRest = 7;
        while (driver.GetLap() == 2) Scenes.RaceFrame(navigator, 20f);
        // With the stretch set from 3 to 7, waypoints 4 to 6 are held at the limit of 10 while 7
        // and 10 keep their normal limits.
        foreach (int i in new[] { 4, 5, 6 }) Assert.Equal(10f, driver.waypointsSpeeds[i]);
        foreach (int i in new[] { 7, 10 }) Assert.Equal(MaxSpeed(driver, i), driver.waypointsSpeeds[i]);

        // A stretch over the finish line.
        driver.firstWaypointSpdRest = 9;
        driver.lastWaypointSpdRest = 2;
        for (int frame = 0; frame < 600; frame++) Scenes.RaceFrame(navigator, 20f);
        // The stretch from 9 to 2 wraps past the end of the list, so 10, 11, 0 and 1 are limited
        // and 7 is not.
        foreach (int i in new[] { 10, 11, 0, 1 }) Assert.Equal(10f, driver.waypointsSpeeds[i]);
        Assert.Equal(MaxSpeed(driver, 7), driver.waypointsSpeeds[7]);
    }
}
