// Stand-in for the engine's camera, input, screen, sound, trail, animation, storage and log types
// (Camera, Input, Screen, AudioSource, TrailRenderer, Animator, PlayerPrefs, Handheld, Debug,
// UnityEngine.UI.Text). No picture or sound is made; each keeps the state that the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, looking along +z.
    public sealed class Camera : Behaviour
    {
        const float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                GameObject tagged = Engine.sceneObjects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() != null);
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }

        float pixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        // The screen point's z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / pixelsPerUnit, eye.y + (position.y - Screen.height / 2f) / pixelsPerUnit, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) * pixelsPerUnit + Screen.width / 2f, (position.y - eye.y) * pixelsPerUnit + Screen.height / 2f, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
            return new Ray(start, Vector3.forward);
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        static bool held;
        static bool wasHeld;
        static KeyCode released;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && key == released; }

        // For play/: where the pointer is for the next frame, and whether it is pressed.
        public static void SetPointer(float x, float y, bool pressed)
        {
            mousePosition = new Vector3(x, y, 0f);
            held = pressed;
        }

        // For play/: the key goes down and comes up within the next frame.
        public static void PressKey(KeyCode key) { released = key; }

        internal static void endFrame()
        {
            wasHeld = held;
            released = KeyCode.None;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    // No animation is played here.
    public sealed class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public float length;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool playOnAwake = true;
        double playingUntil;
        readonly List<(float loudness, double until)> shots = new List<(float, double)>();

        public void Play()
        {
            if (clip != null) playingUntil = Engine.realtime + clip.length;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null) shots.Add((volumeScale, Engine.realtime + clip.length));
        }

        public bool isPlaying { get { return sounding(false); } }

        // Stand-in only: whether something this source plays can be heard now.
        public bool audible { get { return enabled && volume > 0f && sounding(true); } }

        bool sounding(bool heardOnly)
        {
            return (clip != null && Engine.realtime < playingUntil) || shots.Any(s => (!heardOnly || s.loudness > 0f) && Engine.realtime < s.until);
        }
    }

    public sealed class Material : Object
    {
    }

    // Keeps the points that its moving transform left in the last `time` seconds.
    public sealed class TrailRenderer : Component
    {
        public float time = 5f;
        const float minVertexDistance = 0.1f;
        Material shared;
        Material instance;
        readonly List<(Vector3 point, double at)> points = new List<(Vector3, double)>();

        // Reading gives the renderer's own copy, named as the engine names it.
        public Material material
        {
            get
            {
                if (instance == null && shared != null) instance = new Material { name = shared.name + " (Instance)" };
                return instance;
            }
            set
            {
                shared = value;
                instance = null;
            }
        }

        public int positionCount { get { return points.Count; } }

        internal void track()
        {
            points.RemoveAll(p => p.at < Engine.time - time);
            Vector3 here = transform.position;
            if (points.Count == 0 || Vector3.Distance(points[points.Count - 1].point, here) > minVertexDistance) points.Add((here, Engine.time));
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("vibrate"); }
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        // A script's exception is printed and the frame goes on.
        internal static void LogException(Exception e, string where)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine("exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + at);
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
    }
}
