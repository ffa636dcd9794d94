/*
 * Drives the start menu with scripted swipes, waits, key presses and button presses, then checks
 * which named objects exist and counts the lines the game printed. Each test starts on a freshly
 * loaded scene 0, so any count of "scene 0 loaded" includes that first load.
 */
using UnityEngine;
using Xunit;

public class menuTests : playTest
{
    [Fact]
    public void slicingStartBringsTheModesAfterThreeSecondsWithHintsHandAndBlade()
    {
        // A tap shows the hint hand for 2.5 s (after the blink that starts at 0.1 s).
        play("wait 0.2", "swipe 100 100 300 100");
        Assert.True(shown("Hand"));
        // 0.2 s plus 2.5 s puts the clock past the hand's end at about 2.6 s.
        play("wait 2.5");
        Assert.False(shown("Hand"));

        // A swipe across the middle of the screen cuts the start object.
        play("swipe 700 540 1200 540");
        GameObject blade = GameObject.Find("Cutter");
        // Reading material gives the renderer its own copy, which Unity names after the asset with
        // " (Instance)" added.
        Assert.StartsWith("trailMaterial", blade.GetComponent<TrailRenderer>().material.name);
        Assert.EndsWith(" (Instance)", blade.GetComponent<TrailRenderer>().material.name);
        Assert.True(blade.GetComponent<AudioSource>().isPlaying, "sword sound");
        Assert.False(shown("start"));
        // The canvas is absent at 2.5 s and present by 3.0 s, which brackets the three-second
        // delay.
        play("wait 2.5");
        Assert.False(shown("SelectionCanvas"));
        play("wait 0.5");
        Assert.True(shown("SelectionCanvas"));
        Assert.False(shown("startCanvas"));

        // Crossing the zone under a mode shows its hint, and only that one.
        play("swipe 300 216 540 216");
        Assert.True(shown("h1"));
        play("swipe 840 216 1080 216");
        Assert.True(shown("h2"));
        Assert.False(shown("h1"));
        Assert.True(shown("classicMoving"));
    }

    [Theory]
    [InlineData(1, 420, "arcadeMoving", "relaxMoving")]
    [InlineData(2, 960, "classicMoving", "relaxMoving")]
    [InlineData(3, 1500, "classicMoving", "arcadeMoving")]
    public void slicingAModeLoadsItsSceneAfterThreeSecondsAndTheOthersFlyOff(int scene, int x, string other, string another)
    {
        // Waiting 3.5 s after the start cut leaves the mode selection on screen.
        play("swipe 700 540 1200 540", "wait 3.5");
        float before = GameObject.Find(other).transform.position.y;
        slice(x, 540);
        play("wait 0.5");
        Assert.True(GameObject.Find(other).transform.position.y > before + 1f);
        Assert.True(GameObject.Find(another).transform.position.y > before + 1f);
        // The load is checked absent at 2.8 s after the cut and present at 3.1 s.
        play("wait 2.3");
        Assert.Equal(0, count("scene " + scene + " loaded"));
        play("wait 0.3");
        Assert.Equal(1, count("scene " + scene + " loaded"));
    }

    [Fact]
    public void backOnTheModeSelectionShowsAnAdAndTheMenuAgain()
    {
        play("key escape", "button back");
        Assert.Equal(0, count("ad shown"));

        play("swipe 700 540 1200 540", "wait 3.5", "key escape");
        Assert.Equal(1, count("ad shown"));
        // Two loads: the one each test starts with and the one the escape caused.
        Assert.Equal(2, count("scene 0 loaded"));
        Assert.True(shown("start"));

        play("swipe 700 540 1200 540", "wait 3.5", "button back");
        Assert.Equal(2, count("ad shown"));
        Assert.Equal(3, count("scene 0 loaded"));
    }
}
