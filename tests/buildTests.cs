using UnityEngine;
using Xunit;

public class buildTests : playTest
{
    [Fact]
    public void aBombFromTheSpawnerRisesOntoTheScreenAndFallsBackOut()
    {
        startRound(1);
        play("wait 3.1");
        GameObject bomb = GameObject.Find("Bomb");
        Assert.NotNull(bomb);
        float lowest = bomb.transform.position.y;
        float highest = lowest;
        for (int i = 0; i < 20 && bomb != null; i++)
        {
            play("wait 0.2");
            if (bomb == null) break;
            highest = Mathf.Clamp(bomb.transform.position.y, highest, 100f);
            lowest = bomb.transform.position.y;
        }
        Assert.True(highest > -5f, "the bomb comes onto the screen");
        Assert.True(lowest < -6f, "and falls back under it");
    }
}
