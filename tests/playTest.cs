using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as play/ does, from a fresh menu, and keeps what the stand-ins print.
/// </summary>
public abstract class playTest : IDisposable
{
    static bool registered;
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter printed = new StringWriter();

    protected playTest()
    {
        // What a new start of the program would hold.
        globalValue.gameIsOver = globalValue.trailStopper = false;
        globalValue.isMusic = globalValue.isVibrate = true;
        downCol.invokeCancel = false;
        Controller.rayDetect = Controller.hitDetect = Controller.isClassicDouble = Controller.dbClassicIsEnable = false;
        timeController.TimerRayDetect = timeController.relaxRayDetect = timeController.hitDetect = false;
        timeController.dbIsEnable = timeController.isDouble = timeController.isFreezy = timeController.isFrenzy = false;
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(7);
        if (!registered) scenes.register();
        registered = true;
        Console.SetOut(printed);
        Engine.LoadScene(0);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("exception", printed.ToString());
    }

    protected void play(params string[] lines)
    {
        foreach (string line in lines) player.run(line);
    }

    protected string text(string name)
    {
        return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static bool shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    // From the menu into a mode (1 classic, 2 arcade, 3 relax): the scene has run for 0.6 s.
    protected void pick(int mode)
    {
        int x = new[] { 0, 420, 960, 1500 }[mode];
        play("swipe 700 540 1200 540", "wait 3.5", "swipe " + (x - 60) + " 540 " + (x + 60) + " 540", "wait 3.5");
    }

    // Up to 0.2 s after the round has started.
    protected void startRound(int mode)
    {
        pick(mode);
        play("wait 5.6");
    }

    // Classic's thrown fruit end a round by falling out within seconds; a test that needs the
    // round to last places its own fruit instead.
    protected static GameObject throwNoFruit()
    {
        GameObject spawner = GameObject.Find("fruitSpawner");
        spawner.SetActive(false);
        return spawner;
    }

    // A row of fruit high on the screen, where no thrown fruit is yet, cut by one swipe.
    protected void sliceRow(params float[] xs)
    {
        foreach (float x in xs) place(scenes.fruits[0], x, 1000);
        play("swipe " + (xs[0] - 250) + " 1000 " + (xs[xs.Length - 1] + 150) + " 1000");
    }

    // A sure hit: the prefab's copy held still at pixel (x, y) until it is sliced.
    protected static GameObject place(GameObject prefab, float x, float y)
    {
        GameObject copy = UnityEngine.Object.Instantiate(prefab);
        copy.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 30f));
        copy.GetComponent<Rigidbody>().isKinematic = true;
        return copy;
    }

    // Holds a flying object still where it is and swipes through it.
    protected void slice(GameObject target)
    {
        target.GetComponent<Rigidbody>().isKinematic = true;
        Vector3 at = Camera.main.WorldToScreenPoint(target.transform.position);
        slice(at.x, at.y);
    }

    protected void slice(float x, float y)
    {
        play("swipe " + (x - 200) + " " + y + " " + (x + 200) + " " + y);
    }

    protected static GameObject place(string path, float x, float y)
    {
        return place((GameObject)Resources.Load(path), x, y);
    }

    protected int count(string said)
    {
        return printed.ToString().Split('\n').Count(l => l.Trim() == said);
    }
}
