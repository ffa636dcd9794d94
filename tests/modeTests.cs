using UnityEngine;
using Xunit;

// What each mode does alike, each through its own scripts: Controller in classic, timeController
// in arcade and relax.
public class modeTests : playTest
{
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void slicingAFruitScoresOneAndShowsIt(int mode)
    {
        startRound(mode);
        sliceRow(960);
        Assert.Equal(1, new[] { 0, cutmanager.Score, cutmanager.timerScore, cutmanager.relaxScore }[mode]);
        Assert.Equal("1", text("score"));
    }

    [Theory]
    [InlineData(1, "27")]
    [InlineData(2, "22")]
    public void theThirdFruitOfAChainGivesFiveAndTheFourthGivesMore(int mode, string score)
    {
        startRound(mode);
        sliceRow(700, 860, 1020);
        Assert.Equal("8", text("score"));
        Assert.True(shown("goodJob(Clone)"));
        sliceRow(700, 860, 1020, 1180);
        Assert.Equal(score, text("score"));
        Assert.True(shown("perfect(Clone)"));
        Assert.False(shown("goodJob(Clone)"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void doubleScoreCountsTheSlicesDoublesThemAndBanksThem(int mode)
    {
        startRound(mode);
        if (mode == 1) throwNoFruit();
        place("ComboFruits/2x", 960, 1000);
        slice(960, 1000);
        Assert.True(shown("doubleCanvas"));
        play("wait 0.1");
        sliceRow(860, 1060);
        Assert.Equal("4", text("doubleScore"));
        play("wait 7");
        Assert.False(shown("doubleCanvas"));
        Assert.Equal("8", text("score"));
    }

    // The double is banked once: by the bomb, or by its own timeline (5 s in classic, 6.5 s in
    // the timed modes) when that comes first.
    [Theory]
    [InlineData(1, "0", "23")]
    [InlineData(2, "0", "8")]
    [InlineData(1, "5.3", "27")]
    [InlineData(2, "6.1", "12")]
    [InlineData(2, "6.5", "12")]
    public void aBombBanksAPendingDoubleScoreAsItStands(int mode, string late, string score)
    {
        startRound(mode);
        GameObject spawner = throwNoFruit();
        sliceRow(700, 860, 1020, 1180);
        place("ComboFruits/2x", 960, 1000);
        slice(960, 1000);
        play("wait 0.1");
        sliceRow(860, 1060);
        // One bomb is out at a time, so a thrown one goes first.
        play("wait " + late);
        Object.Destroy(GameObject.Find("Bomb"));
        // A classic bomb stops the fruit spawner, so it has to be on.
        spawner.SetActive(true);
        play("wait 0.02");
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        play("wait 0.5");
        Assert.False(shown("doubleCanvas"));
        Assert.Equal(score, text("score"));
        play("wait 6");
        Assert.Equal(score, text("score"));
    }

    [Theory]
    [InlineData(1, "8")]
    [InlineData(2, "0")]
    public void aBombCutAfterAComboInTheSameSwipePaysNoBonusAgain(int mode, string score)
    {
        startRound(mode);
        place(scenes.bomb, 1150, 1000);
        sliceRow(700, 860, 1020);
        Assert.Equal(score, text("score"));
        if (mode == 1)
        {
            play("wait 5.5");
            Assert.Equal(score, text("finalScore"));
        }
    }
}
