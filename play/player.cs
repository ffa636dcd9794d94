using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the menu, then reads the player's commands from standard input, one a line,
/// and runs the frames that they take.
/// </summary>
public static class player
{
    public static void Main()
    {
        scenes.register();
        Engine.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            run(line);
        }
    }

    public static void run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        if (words[0] == "wait" && numbers.Length == 1 && numbers[0] >= 0f)
        {
            frames((int)Math.Round(numbers[0] / Engine.frameSeconds));
        }
        else if (words[0] == "swipe" && numbers.Length == 4 && !numbers.Any(float.IsNaN))
        {
            swipe(numbers[0], numbers[1], numbers[2], numbers[3]);
        }
        else if (line.Trim() == "key escape")
        {
            Input.PressKey(KeyCode.Escape);
            frames(1);
        }
        else if (words[0] == "button" && words.Length == 2 && button(words[1]))
        {
            frames(1);
        }
        else if (line.Trim() == "look")
        {
            look();
        }
        else
        {
            Console.WriteLine("not a command: " + line.Trim());
        }
    }

    static void frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    // Pressed at the first point, dragged straight to the second over 6 frames, let go.
    static void swipe(float x1, float y1, float x2, float y2)
    {
        for (int step = 0; step <= 6; step++)
        {
            Input.SetPointer(x1 + (x2 - x1) * step / 6f, y1 + (y2 - y1) * step / 6f, true);
            frames(1);
        }
        Input.SetPointer(x2, y2, false);
        frames(1);
    }

    static bool button(string name)
    {
        UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        cutmanager cut = UnityEngine.Object.FindObjectOfType<cutmanager>();
        Action click = null;
        if (ui != null && name == "pause") click = ui.pause;
        if (ui != null && name == "resume") click = ui.Resume;
        if (ui != null && name == "retry") click = ui.Retry;
        if (ui != null && name == "home") click = ui.Home;
        // The back button is on the menu's mode selection only.
        if (cut != null && cut.SelectionCanvas != null && name == "back") click = cut.backBtn;
        if (click == null) return false;
        try
        {
            click();
        }
        catch (Exception e)
        {
            Console.WriteLine("exception in button " + name + ": " + e.GetType().Name + ": " + e.Message);
        }
        return true;
    }

    // The build index, the texts on show, what is up on the Canvas, and what can be sliced where.
    static void look()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        GameObject[] shown = Engine.sceneObjects.Where(o => o.activeInHierarchy).ToArray();
        foreach (GameObject o in shown.Where(o => o.GetComponent<Text>() != null))
        {
            Console.WriteLine(o.name + ": " + o.GetComponent<Text>().text);
        }
        GameObject canvas = GameObject.Find("Canvas");
        string[] up = shown.Where(o => canvas != null && o != canvas && under(o.transform, canvas.transform)).Select(o => o.name).ToArray();
        Console.WriteLine("canvas: " + string.Join(", ", up));
        Camera eye = Camera.main;
        foreach (GameObject o in shown.Where(o => o.layer == 10 && eye != null))
        {
            Vector3 p = eye.WorldToScreenPoint(o.transform.position);
            Console.WriteLine(o.name + " (" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")");
        }
    }

    static bool under(Transform t, Transform parent)
    {
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            if (p == parent) return true;
        }
        return false;
    }
}
