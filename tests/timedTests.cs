/*
 * Checks the timed modes, arcade and relax, by their clock: when the round starts, what a bomb
 * costs, the warning and time-up, the freezer and frenzy pickups, and how many of each may be out.
 * The timer text counts down as "MM : SS". The waits are sized against startRound, which leaves
 * the round up to 0.2 s old.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class timedTests : playTest
{
    [Fact]
    public void theSpawnerSlicerAndClockStartSixSecondsAfterTheSceneLoads()
    {
        pick(2);
        // pick leaves the scene 0.6 s old, so this wait reaches 5.8 s and the next one reaches 6.2
        // s.
        play("wait 5.2");
        Assert.False(shown("fruitSpawner"));
        Assert.False(shown("timeController"));
        Assert.Equal("", text("timer"));
        play("wait 0.4");
        Assert.True(shown("fruitSpawner"));
        Assert.True(shown("timeController"));
        Assert.True(shown("bombSpawner(Clone)"));
        // At about 0.2 s into a 60 s round, the floored countdown shows 59.
        Assert.Equal("00 : 59", text("timer"));
    }

    [Fact]
    public void aBombTakesTenFlooredAtZero()
    {
        startRound(2);
        // Four fruits cut in one swipe make 14 here.
        sliceRow(700, 860, 1020, 1180);
        Assert.Equal("14", text("score"));
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        Assert.Equal(1, count("vibrate"));
        // 14 less 10 is 4, and the second bomb's 4 less 10 stops at 0 without ending the round.
        Assert.Equal("4", text("score"));
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        Assert.Equal("0", text("score"));
        Assert.False(globalValue.gameIsOver);
    }

    [Theory]
    [InlineData(2, 60)]
    [InlineData(3, 120)]
    public void theClockWarnsInTheLastSixSecondsAndTimeUpEndsTheRound(int mode, int seconds)
    {
        startRound(mode);
        AudioSource warning = GameObject.Find("timerText").GetComponent<AudioSource>();
        // With 60 s this reaches 52.5 to 52.7 s, leaving just over 7 s. 1.5 s later about 6 s are
        // left and the warning sound is on.
        play("wait " + (seconds - 7.5f));
        Assert.Equal("00 : 07", text("timer"));
        Assert.False(warning.enabled);
        play("wait 1.5");
        Assert.True(warning.enabled);
        play("wait 6");
        Assert.Equal("00 : 00", text("timer"));
        Assert.True(globalValue.gameIsOver);
        // 3.6 s after time-up the end screen is up and one ad has been counted.
        play("wait 3.6");
        Assert.True(shown("overCanvas"));
        Assert.Equal(1, count("ad shown"));
    }

    [Fact]
    public void aFreezerComesAtFortySecondsAndStopsTheClockForSevenSeconds()
    {
        startRound(2);
        // At about 19.2 s the clock shows 40 left and no freezer is out yet.
        play("wait 19");
        Assert.False(shown("freezer(Clone)"));
        // Thrown in from the side: sliced once it is on the screen.
        play("wait 1.2");
        slice(GameObject.Find("freezer(Clone)"));
        string frozen = text("timer");
        // The timer text stays put for 6.5 s after the cut and has moved again by 7.5 s.
        play("wait 6.5");
        Assert.True(shown("freezyCanvas"));
        Assert.Equal(frozen, text("timer"));
        play("wait 1");
        Assert.False(shown("freezyCanvas"));
        Assert.NotEqual(frozen, text("timer"));
        // The seven frozen seconds push time-up later, and 43.6 s more covers it.
        play("wait 40", "wait 3.6");
        Assert.Equal("00 : 00", text("timer"));
        Assert.True(shown("overCanvas"));
    }

    [Fact]
    public void aFrenzyThrowsFromBothSidesWithoutBombsAndAFreezerThenEnds()
    {
        startRound(2);
        place("ComboFruits/frenzyObj", 960, 1000);
        slice(960, 1000);
        Assert.True(shown("frenzyCanvas"));
        Assert.False(shown("bombSpawner(Clone)"));
        Assert.False(shown("fruitSpawner"));
        play("wait 1");
        // World x beyond 4 on one side and below -4 on the other shows frenzy fruit thrown from
        // both left and right.
        List<float> thrown = Engine.sceneObjects.Where(o => o.GetComponent<frenzyFruitBehave>() != null).Select(o => o.transform.position.x).ToList();
        Assert.Contains(thrown, x => x > 4f);
        Assert.Contains(thrown, x => x < -4f);
        play("wait 2.2");
        Assert.True(shown("freezer(Clone)"));
        play("wait 5.5");
        Assert.False(shown("frenzyCanvas"));
        Assert.True(shown("bombSpawner(Clone)"));
        Assert.True(shown("fruitSpawner"));
    }

    [Fact]
    public void aBombInAFrenzyEndsItAndBringsTheBombSpawnerBack()
    {
        startRound(3);
        place("ComboFruits/frenzyObj", 960, 1000);
        slice(960, 1000);
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        Assert.False(shown("frenzyCanvas"));
        Assert.True(shown("bombSpawner(Clone)"));
    }

    [Fact]
    public void theClockSendsTwoFrenzyPickupsAtMost()
    {
        startRound(2);
        HashSet<GameObject> seen = new HashSet<GameObject>();
        // 120 samples 0.5 s apart cover the full 60 s round, and each distinct clone counts once.
        for (int i = 0; i < 120; i++)
        {
            play("wait 0.5");
            GameObject pickup = GameObject.Find("frenzyObj(Clone)");
            if (pickup != null) seen.Add(pickup);
        }
        Assert.Equal(2, seen.Count);
    }

    [Fact]
    public void onlyOneOfEachPickupAndNoneInTheLastSixSeconds()
    {
        startRound(2);
        foreach (string path in new[] { "ComboFruits/2x", "ComboFruits/freezer", "ComboFruits/frenzyObj" })
        {
            // Placed copies are held still and cannot fall away, so a second copy that is gone
            // within 0.1 s was removed while the first stays.
            GameObject first = place(path, 700, 1000);
            play("wait 0.1");
            GameObject second = place(path, 900, 1000);
            play("wait 0.1");
            Assert.True(first != null, path);
            Assert.True(second == null, path);
        }
        // 54 s more leaves about 5 s, inside the last six seconds, where even a lone pickup is
        // removed.
        play("wait 54");
        Assert.Equal("00 : 05", text("timer"));
        foreach (string path in new[] { "ComboFruits/2x", "ComboFruits/freezer", "ComboFruits/frenzyObj" })
        {
            GameObject late = place(path, 700, 1000);
            play("wait 0.1");
            Assert.True(late == null, path);
        }
    }

    [Fact]
    public void resumingInAFreezeGoesOnAtHalfSpeed()
    {
        startRound(2);
        place("ComboFruits/freezer", 960, 1000);
        slice(960, 1000);
        play("button pause", "button resume");
        // Resuming restores the freeze's half speed rather than full speed.
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void timeUpInAFrenzyStillEndsTheRound()
    {
        startRound(2);
        // Started with under 8 s left, the frenzy overlaps time-up, which must still end the round
        // and clear the frenzy.
        play("wait 52");
        place("ComboFruits/frenzyObj", 960, 1000);
        slice(960, 1000);
        Assert.True(shown("frenzyCanvas"));
        play("wait 8", "wait 3.6");
        Assert.Equal("00 : 00", text("timer"));
        Assert.False(shown("frenzyCanvas"));
        Assert.True(shown("overCanvas"));
        Assert.Equal(1, count("ad shown"));
    }
}
