/*
 * Plays rounds of the classic mode through the shared play helpers and checks the outcome only
 * through what the scene shows, the score text and counted events such as "vibrate" and "ad
 * shown". Each test begins with startRound(1), then drives time with play("wait …"), places fruit,
 * bombs or combo items at screen points and swipes across them. Lives are lost by letting placed
 * objects fall out below the screen, and bombs end a round when sliced.
 */
using UnityEngine;
using Xunit;

public class classicTests : playTest
{
    [Fact]
    public void theBombSpawnerThrowsABombUpOntoTheScreenAndItFallsBackOut()
    {
        startRound(1);
        while (!shown("Bomb")) play("wait 0.02");
        Transform bomb = GameObject.Find("Bomb").transform;
        Assert.True(bomb.position.y < -5.5f, "thrown from under the screen");
        play("wait 1");
        Assert.True(bomb.position.y > -5f, "on the screen");
        play("wait 2.5");
        Assert.True(bomb.position.y < -6f, "fallen back out");
    }

    [Fact]
    public void eachFruitThatFallsOutCostsALifeAndTheThirdEndsTheRound()
    {
        startRound(1);
        // A lost life plays its icon's animation, then the icon goes.
        Animator first = GameObject.Find("health1").GetComponent<Animator>();
        while (!first.enabled) play("wait 0.02");
        Assert.False(GameObject.Find("health2").GetComponent<Animator>().enabled);
        Assert.False(shown("gameOverIcon"));
        play("wait 12");
        Assert.False(shown("health3"));
        Assert.True(shown("gameOverIcon"));
        Assert.True(shown("overCanvas"));
        Assert.Equal(1, count("ad shown"));
        Assert.True(shown("bestImage"));
    }

    [Fact]
    public void onlyAFruitNamedAsItsTagCostsALife()
    {
        startRound(1);
        // Each object is put half a screen below the bottom edge (the screen is 1080 high) and
        // made free to fall. The bomb and the 2x combo must not cost a life, but the fruit must.
        place(scenes.bomb, 700, -540).GetComponent<Rigidbody>().isKinematic = false;
        place("ComboFruits/2x", 960, -540).GetComponent<Rigidbody>().isKinematic = false;
        play("wait 0.1");
        Assert.False(shown("cross"));
        place(scenes.fruits[1], 1200, -540).GetComponent<Rigidbody>().isKinematic = false;
        play("wait 0.1");
        Assert.True(shown("cross"));
        play("wait 1.5");
        Assert.False(shown("health1"));
        Assert.True(shown("health2"));
    }

    [Fact]
    public void aBombEndsTheRoundWithExplosionShakeAndTheOverScreen()
    {
        startRound(1);
        Transform eye = Camera.main.transform;
        Vector3 still = eye.position;
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        Assert.Equal(1, count("vibrate"));
        Assert.True(shown("ExplodeAnim(Clone)"));
        // The shake has moved the camera right after the bomb.
        Assert.NotEqual(still, eye.position);
        play("wait 2");
        // Exact comparison, so the shake must leave the camera on its very starting position.
        Assert.Equal(still, eye.position);
        Assert.True(shown("overLable"));
        Assert.False(shown("overCanvas"));
        play("wait 3");
        Assert.True(shown("overCanvas"));
        Assert.Equal(1, count("ad shown"));
    }

    [Fact]
    public void aComboNeedsOneSwipeAndItsCountWrapsAfterFive()
    {
        startRound(1);
        // Two separate swipes of two fruit and one fruit give 2 + 1 = 3 with no bonus.
        sliceRow(700, 860);
        sliceRow(1020);
        Assert.Equal("3", text("score"));
        // 9 fruit: +5 at the third, +10 at the fourth, then the count wraps and the ninth is a third.
        sliceRow(420, 580, 740, 900, 1060, 1220, 1380, 1540, 1700);
        // 3 + 9 for the fruit + 5 + 10 + 5 for the ninth, which counts as a third again, gives 32.
        Assert.Equal("32", text("score"));
    }

    // The double is banked once: by the last life, or by its own timeline at 5 s when that
    // comes first.
    [Theory]
    [InlineData("0", "4")]
    [InlineData("5.3", "8")]
    public void theLastLifeBanksAPendingDoubleScore(string late, string score)
    {
        startRound(1);
        throwNoFruit();
        place("ComboFruits/2x", 960, 1000);
        slice(960, 1000);
        play("wait 0.1");
        sliceRow(860, 1060);
        play("wait " + late);
        foreach (float x in new[] { 600f, 900f, 1200f }) place(scenes.fruits[2], x, -540).GetComponent<Rigidbody>().isKinematic = false;
        play("wait 0.1");
        Assert.False(shown("doubleCanvas"));
        Assert.Equal(score, text("score"));
        // A further 6 s outlasts the double's 5 s timeline, so a second banking would show here as
        // a changed score.
        play("wait 6");
        Assert.Equal(score, text("score"));
    }

    [Fact]
    public void retryAfterABombPlaysANewRound()
    {
        startRound(1);
        place(scenes.bomb, 960, 1000);
        slice(960, 1000);
        // The over screen is up by 5 s after a bomb, as the bomb test shows, so the retry button
        // can be pressed at 5.5 s. The two loads counted next are the round's start and the retry.
        play("wait 5.5", "button retry");
        Assert.Equal(2, count("scene 1 loaded"));
        Assert.False(globalValue.gameIsOver);
        play("wait 6.2");
        sliceRow(960);
        Assert.Equal("1", text("score"));
    }
}
