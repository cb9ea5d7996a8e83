/*
 * Each test builds a small scene with Scenes, advances it with Player.Step and checks one
 * behaviour: a flashing light's delay and its off and on times, the menu atlas picked for the
 * screen size, a scroll panel's clip range, the countdown text's size, color and hiding, and
 * whether a race setup object survives Application.LoadLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    [Fact]
    public void FlashingLightWaitsThenStaysOffAndOn()
    {
        CarFlashingLights light = Scenes.FlashingLight();
        // startDelay is read against Time.time, which has run on since the program started.
        light.startDelay += Time.time;
        float start = Time.time;
        List<float> toggles = new List<float>();
        bool shown = true;
        for (int frame = 0; frame < 120; frame++)
        {
            Player.Step(1);
            if (light.renderer.enabled != shown)
            {
                shown = light.renderer.enabled;
                toggles.Add(Time.time);
            }
        }
        // Each range allows a few hundredths of a second for the frame on which the switch is
        // first seen.
        Assert.InRange(toggles[0] - start, 1f, 1.04f);
        Assert.InRange(toggles[1] - toggles[0], light.timeOff, light.timeOff + 0.03f);
        Assert.InRange(toggles[2] - toggles[1], light.timeOn, light.timeOn + 0.03f);
    }

    [Fact]
    public void MenuAtlasFollowsTheLargerScreenSide()
    {
        // Larger sides of 640 and 639 pick the HD and SD atlases, so a side of exactly 640 already
        // counts as HD.
        UIAtlas portrait = Scenes.MenuAtlas(400, 640);
        Player.Step(1);
        Assert.Equal("Menu HUD HD", portrait.replacement.name);
        UIAtlas small = Scenes.MenuAtlas(639, 400);
        Player.Step(1);
        Assert.Equal("Menu HUD SD", small.replacement.name);
    }

    [Fact]
    public void ScrollViewClipsToTheScreenWidth()
    {
        Screen.SetResolution(1280, 720, true);
        UIPanel panel = Scenes.ScrollPanel();
        Player.Step(1);
        Assert.Equal(new Vector4(0, 0, 1280, 430), panel.clipRange);
    }

    [Fact]
    public void CountdownTextScalesWithTheScreenOrHides()
    {
        Screen.SetResolution(1920, 1080, true);
        IRDSInitialCounter counter = Scenes.Countdown(true);
        Player.Step(1);
        GUIText text = counter.GetComponent<GUIText>();
        Assert.True(text.enabled);
        // A screen 1080 high gives 43 and one 600 high gives 24, both about the height over 25:
        // 1080 / 25 = 43.2.
        Assert.Equal(43, text.fontSize);
        Assert.Equal(Color.yellow, text.material.color);
        // In the editor the scene view's size counts, and the color is left as it is.
        text.material.color = Color.white;
        Application.isPlaying = false;
        counter.applyModifications(new Vector2(800, 600));
        Application.isPlaying = true;
        Assert.Equal(24, text.fontSize);
        Assert.Equal(Color.white, text.material.color);

        IRDSInitialCounter hidden = Scenes.Countdown(false);
        Player.Step(1);
        Assert.False(hidden.GetComponent<GUIText>().enabled);
        Assert.False(hidden.gameObject.activeSelf);
    }

    [Fact]
    public void RaceSetupOutlivesTheSceneOnlyWithDestroyOff()
    {
        IRDSLevelLoadVariables kept = Scenes.RaceSetup(false);
        Player.Step(1);
        Application.LoadLevel("Race");
        Assert.True(kept);
        // The kept object is destroyed here so it does not stay on into later tests, since the
        // engine's state is static.
        Object.Destroy(kept.gameObject);

        IRDSLevelLoadVariables gone = Scenes.RaceSetup(true);
        Player.Step(1);
        Application.LoadLevel("Race");
        Assert.False(gone);
    }
}
