/*
 * Two tests build an AI car scene with Scenes.AICar, move transforms by hand, advance one frame at
 * a time with Player.Step and then read what the car's script decided. The first checks the steer,
 * torque and brake inputs it sets as it reaches each waypoint of a three-point route and loops
 * back. The second checks which level-of-detail meshes are active for a given distance to
 * MainController.CurrentCar, and that the car still starts with fewer levels set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AICarTests
{
    [Fact]
    public void AICarSteersToItsWaypointAndLoopsTheRoute()
    {
        AICar_Script ai = Scenes.AICar();
        Transform[] route = ai.waypointContainer.transform.Cast<Transform>().ToArray();
        IRDSCarControllInput car = ai.carControl;
        // The waypoint ends up 5 units away, 3 of them sideways; the expected steer of 0.6 is that
        // 3/5 share.
        ai.transform.position = route[0].position - new Vector3(3, 0, 4);
        Player.Step(1);
        Assert.Equal(0.6f, car.steerInput, 3);
        Assert.Equal(route[0].GetComponent<WaypointLogic>().carAcceleration, car.torqueInput);
        // Reaching a waypoint moves on: the braking one, then the last, then round to the first.
        ai.transform.position = route[0].position - new Vector3(0, 0, 1);
        Player.Step(1);
        Assert.Equal(-route[1].GetComponent<WaypointLogic>().carAcceleration, car.brakeInput);
        Assert.Equal(0f, car.torqueInput);
        ai.transform.position = route[1].position - new Vector3(1, 0, 0);
        Player.Step(1);
        Assert.Equal(route[2].GetComponent<WaypointLogic>().carAcceleration, car.torqueInput);
        Assert.Equal(0f, car.brakeInput);
        ai.transform.position = route[2].position + new Vector3(0, 0, 1);
        Player.Step(1);
        Assert.Equal(route[0].GetComponent<WaypointLogic>().carAcceleration, car.torqueInput);
    }

    [Fact]
    public void AICarShowsOneDetailLevelByDistanceToThePlayer()
    {
        AICar_Script ai = Scenes.AICar();
        Player.Step(1);
        foreach (int shown in new[] { 0, 1, 2 })
        {
            // Offsets of 5, 15 and 25 units put the player car in three separate 10-unit bands,
            // one for each detail level.
            MainController.CurrentCar.transform.position = ai.transform.position + new Vector3(5 + 10 * shown, 0, 0);
            Player.Step(1);
            for (int lod = 0; lod <= 2; lod++)
            {
                for (int mesh = 0; mesh < 6; mesh++) Assert.Equal(lod == shown, ai.lodReference[lod, mesh].activeSelf);
            }
        }
        // Fewer levels set in the inspector: the car still starts, with level 1 hidden when it has one.
        foreach (int levels in new[] { 0, 1 })
        {
            ai = Scenes.AICar();
            // The level count is changed before the car's first step.
            ai.lodLevels = levels;
            Player.Step(1);
            Assert.Equal(levels == 0, ai.transform.Find("geometry/sasiu_lod1").gameObject.activeSelf);
        }
    }
}
