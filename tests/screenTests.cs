/*
 * Checks pause, best scores and effect sounds from inside a round, reading Time.timeScale, the
 * stored best, the objects shown and the printed ad and scene-load lines.
 */
using UnityEngine;
using Xunit;

// Pause, best scores and sound, which every mode shares through UIManager and soundManager.
public class screenTests : playTest
{
    [Fact]
    public void pauseShowsAnAdOnlyFirstThenResumeRetryAndHome()
    {
        startRound(1);
        play("button pause");
        Assert.True(shown("pauseCanvas"));
        // Pausing stops the game clock, and resume must set it back to 1.
        Assert.Equal(0f, Time.timeScale);
        play("key escape");
        Assert.Equal(1, count("ad shown"));
        play("button resume");
        Assert.False(shown("pauseCanvas"));
        Assert.Equal(1f, Time.timeScale);
        play("key escape");
        Assert.True(shown("pauseCanvas"));
        Assert.Equal(2, count("ad shown"));
        play("button retry");
        // pick(1) loaded scene 1 once, and retry loads it again.
        Assert.Equal(2, count("scene 1 loaded"));
        Assert.Equal(1f, Time.timeScale);
        play("button home");
        Assert.Equal(2, count("scene 0 loaded"));
    }

    [Fact]
    public void eachModeKeepsItsBestAndCheersWhenItIsReached()
    {
        startRound(1);
        sliceRow(860, 1060);
        // The best text follows the live score once it passes the stored best of 0.
        Assert.Equal("2", text("best"));
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        play("wait 5.5");
        Assert.True(shown("bestImage"));
        Assert.True(shown("leftCheer(Clone)"));
        Assert.True(shown("rightCheer(Clone)"));
        play("button home");
        startRound(2);
        // Arcade keeps its own best, untouched by classic's 2.
        Assert.Equal("0", text("best"));
        play("button home");
        // The best survives leaving the mode because PlayerPrefs is cleared only when a test
        // begins, while the score starts again at 0.
        startRound(1);
        Assert.Equal("2", text("best"));
        Assert.Equal("0", text("score"));
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    public void bestImageOnATieButNotBelowTheBest(int best, bool cheered)
    {
        // Seeds the stored classic best, and the round then ends at a score of 2.
        PlayerPrefs.SetInt("classicScore", best);
        startRound(1);
        sliceRow(860, 1060);
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        play("wait 5.5");
        Assert.Equal(cheered, shown("bestImage"));
        // Neither a tie nor a lower score changes the stored best.
        Assert.Equal(best, PlayerPrefs.GetInt("classicScore"));
    }

    [Fact]
    public void soundEffectsAreSilentWithMusicOff()
    {
        startRound(2);
        // Sampled every 0.05 s for 3 s, the effects source must be audible at least once.
        AudioSource effects = GameObject.Find("soundManager").GetComponent<AudioSource>();
        bool heard = false;
        for (int i = 0; i < 60; i++)
        {
            play("wait 0.05");
            heard |= effects.audible;
        }
        Assert.True(heard);
        globalValue.isMusic = false;
        play("wait 1");
        for (int i = 0; i < 60; i++)
        {
            play("wait 0.05");
            Assert.False(effects.audible);
        }
        // The source still reports playing, so turning music off silences it rather than stopping
        // it.
        Assert.True(effects.isPlaying);
    }
}
