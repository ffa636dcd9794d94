using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds what the engine's editor would have saved: the prefabs and the four scenes, with every
/// field that the scripts read wired to the object it names. Art is not here, so nothing has a look.
/// </summary>
public static class scenes
{
    public static GameObject[] fruits;
    static GameObject[] frenzyFruits;
    public static GameObject bomb;
    static Material[] trailMaterials;
    static AudioClip[] swordClips;

    public static void register()
    {
        string[] names = { "Apple", "Orange", "Watermelon" };
        fruits = new GameObject[names.Length];
        frenzyFruits = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            string fruitName = names[i];
            fruits[i] = Engine.Prefab(null, () => sliceable(fruitName, fruitName).AddComponent<fruitBehave>().gameObject);
            frenzyFruits[i] = Engine.Prefab(null, () => sliceable(fruitName, fruitName).AddComponent<frenzyFruitBehave>().gameObject);
            Engine.Prefab("Slices/" + fruitName + "Slice", () => slice(fruitName + "Slice"));
            Engine.Prefab("Shades/" + fruitName + "Shade", () => make(fruitName + "Shade").AddComponent<shadeMover>().gameObject);
        }
        bomb = Engine.Prefab(null, () =>
        {
            GameObject b = sliceable("Bomb", "bomb");
            b.AddComponent<fruitBehave>();
            b.AddComponent<singleBomb>();
            return b;
        });
        Engine.Prefab("bombSpawner", () =>
        {
            GameObject spawner = make("bombSpawner");
            spawner.tag = "Respawn";
            spawner.AddComponent<bombSpawner>().bomb = bomb;
            return spawner;
        });
        Engine.Prefab("ComboFruits/2x", () => pickup<singleDBObj, singleDouble>("2x", "2xScore"));
        Engine.Prefab("ComboFruits/freezer", () => pickup<singleFreezerObj, singleObj>("freezer", "freezeBanana"));
        Engine.Prefab("ComboFruits/frenzyObj", () => pickup<singleFrenzyObj, singleFrenzy>("frenzyObj", "frenzyBanana"));

        trailMaterials = new Material[5];
        for (int i = 0; i < trailMaterials.Length; i++)
        {
            trailMaterials[i] = new Material { name = i == 0 ? "trailMaterial" : "trailMaterial " + i };
        }
        swordClips = new[] { clip("sword1"), clip("sword2") };

        Engine.AddScene(0, menu);
        Engine.AddScene(1, () => round(1));
        Engine.AddScene(2, () => round(2));
        Engine.AddScene(3, () => round(3));
    }

    static void menu()
    {
        camera();
        GameObject canvas = make("Canvas");
        GameObject startCanvas = make("startCanvas", canvas);
        box(make("start", startCanvas), 3f);
        GameObject selection = make("SelectionCanvas", canvas, active: false);
        string[] modes = { "classicMoving", "arcadeMoving", "relaxMoving" };
        string[] modeTags = { "classic", "time", "relax" };
        string[] hintTags = { "one", "two", "three" };
        for (int i = 0; i < modes.Length; i++)
        {
            GameObject mode = make(modes[i], selection, -5f + 5f * i);
            mode.tag = modeTags[i];
            box(mode, 3f);
            mode.AddComponent<Rigidbody>().isKinematic = true;
            // The hint zone sits under its mode, so the blade can cross it without picking the mode.
            GameObject hint = make(hintTags[i] + "Hint", selection, -5f + 5f * i, -3f);
            hint.tag = hintTags[i];
            box(hint, 3f).size = new Vector3(3f, 1.5f, 1f);
        }

        cutmanager cut = cutter();
        cut.startCanvas = startCanvas;
        cut.SelectionCanvas = selection;
        cut.fadeinOut = make("fadeinOut", canvas, active: false);
        cut.Hand = make("Hand", canvas, active: false);
        cut.h1 = make("h1", canvas, active: false);
        cut.h2 = make("h2", canvas, active: false);
        cut.h3 = make("h3", canvas, active: false);
        cut.startPlayer = make("startPlayer", canvas, active: false);
        cut.startPlayer.AddComponent<AudioSource>();
        cut.bgPlayer = make("bgPlayer", canvas, active: false);
        cut.bgPlayer.AddComponent<AudioSource>();
    }

    // Scene 1 is classic; 2 (arcade) and 3 (relax) are the timed rounds.
    static void round(int index)
    {
        bool timed = index != 1;
        camera().gameObject.AddComponent<camManager>();
        make("soundManager").AddComponent<soundManager>();
        cutmanager cut = cutter();

        GameObject canvas = make("Canvas");
        GameObject fadeIn = animated("fadeIn", canvas);
        GameObject scoreDisplay = animated("scoreDisplay", canvas);
        Text score = text("score", canvas);
        Text best = text("best", canvas);
        GameObject pauseCanvas = make("pauseCanvas", canvas, active: false);
        GameObject overCanvas = make("overCanvas", canvas, active: false);
        Text finalScore = text("finalScore", overCanvas);
        GameObject overLable = make("overLable", canvas, active: false);
        GameObject bestImage = make("bestImage", canvas, active: false);
        GameObject gameOverIcon = make("gameOverIcon", canvas, active: false);
        GameObject blankImage = make("blankImage", canvas, active: false);
        GameObject doubleCanvas = make("doubleCanvas", canvas, active: false);
        Text doubleScore = text("doubleScore", doubleCanvas);
        animated("doubleLabel", doubleCanvas);
        GameObject stars = make("stars", doubleCanvas, active: false);

        GameObject spawner = make("fruitSpawner", active: false);
        fruitSpawner fruitSpawn = spawner.AddComponent<fruitSpawner>();
        fruitSpawn.fruits = fruits;
        fruitSpawn.spawnClip = clip("spawn");

        UIManager ui = make("UIManager").AddComponent<UIManager>();
        ui.ScoreText = score;
        ui.finalScore = finalScore;
        ui.bestScore = best;
        ui.doubleScoreText = doubleScore;
        ui.dbObject = doubleCanvas;
        ui.pauseCanvas = pauseCanvas;

        SceneStarter starter = make("SceneStarter").AddComponent<SceneStarter>();
        wire(starter, "fruitSpawn", spawner);
        wire(starter, "fadeIn", fadeIn);

        if (!timed)
        {
            make("bombSpawner", spawner).AddComponent<bombSpawner>().bomb = bomb;

            // Below the screen, wide and deep enough to catch every fruit that falls back.
            GameObject bottom = make("downCol");
            BoxCollider catcher = box(bottom, 1f);
            catcher.center = new Vector3(0f, -13.5f, 20f);
            catcher.size = new Vector3(60f, 13f, 60f);
            catcher.isTrigger = true;
            downCol lives = bottom.AddComponent<downCol>();
            lives.health1 = animated("health1", canvas, false);
            lives.health2 = animated("health2", canvas, false);
            lives.health3 = animated("health3", canvas, false);
            lives.gameOverIcon = gameOverIcon;
            lives.overCanvas = overCanvas;
            lives.ImageOfBest = bestImage;
            lives.looseClip = clip("loose");
            lives.OverClip = clip("over");
            lives.doubleCanvas = doubleCanvas;

            GameObject controllerObject = make("Controller", active: false);
            Controller controller = controllerObject.AddComponent<Controller>();
            controller.scrDisplay = scoreDisplay;
            controller.overLable = overLable;
            controller.DownCol = bottom;
            controller.pauseCanvas = pauseCanvas;
            controller.overCanvas = overCanvas;
            controller.fadeIn = fadeIn;
            controller.Cutter = cut.gameObject;
            controller.ImageOfBest = bestImage;
            controller.comboClip = clip("combo");
            controller.OverClip = clip("over");
            controller.starrs = stars;
            wire(controller, "blankImage", blankImage);
            wire(controller, "doubleScoreClip", clip("double"));
            wire(controller, "doubleCanvas", doubleCanvas);
            wire(starter, "controllr", controllerObject);
            return;
        }

        Text timer = text("timer", canvas);
        GameObject timerText = animated("timerText", canvas);
        timerText.AddComponent<AudioSource>().enabled = false;
        GameObject freezyCanvas = make("freezyCanvas", canvas, active: false);
        GameObject frenzyCanvas = make("frenzyCanvas", canvas, active: false);
        // PS1 throws from the right edge, PS2 from the left.
        frenzySide("PS1", frenzyCanvas, 9f);
        frenzySide("PS2", frenzyCanvas, -9f);
        make("freezyByFrenzy", frenzyCanvas).AddComponent<freezyByFrenzy>();
        fruitSpawn.frenzyy = frenzyCanvas;

        GameObject timeControlObject = make("timeController", active: false);
        timeController control = timeControlObject.AddComponent<timeController>();
        control.scrDisplay = scoreDisplay;
        control.overLable = overLable;
        control.pauseCanvas = pauseCanvas;
        control.overCanvas = overCanvas;
        control.Cutter = cut.gameObject;
        control.fruitSpawnr = spawner;
        control.comboClip = clip("combo");
        control.doubleCanvas = doubleCanvas;
        control.starrs = stars;
        wire(control, "freezeIn", clip("freezeIn"));
        wire(control, "freezeOut", clip("freezeOut"));
        wire(control, "doubleScoreClip", clip("double"));
        wire(control, "bombHitClip", clip("bombHit"));
        wire(control, "frenzyClip", clip("frenzy"));
        wire(control, "freezyCanvas", freezyCanvas);
        wire(control, "frenzyCanvas", frenzyCanvas);
        wire(control, "blankImage", blankImage);

        GameObject counterObject = make("timeCounter", active: false);
        timeCounter counter = counterObject.AddComponent<timeCounter>();
        counter.text = timer;
        counter.overCanvas = overCanvas;
        counter.overLable = overLable;
        counter.ImageOfBest = bestImage;
        counter.timeText = timerText;
        counter.overClip = clip("over");
        wire(counter, "frenzyCan", frenzyCanvas);
        wire(counter, "freezyCan", freezyCanvas);
        wire(counter, "doubleCan", doubleCanvas);

        wire(starter, "controllr", timeControlObject);
        wire(starter, "timeControl", counterObject);
    }

    static void frenzySide(string name, GameObject frenzyCanvas, float x)
    {
        frenzyFruitSpawner side = make(name, frenzyCanvas, x, -3f, 20f).AddComponent<frenzyFruitSpawner>();
        side.fruits = frenzyFruits;
        side.spawnClip = clip("spawn");
    }

    // Orthographic, half-height 5, at z -10 looking along +z: (960, 540) is world (0, 0).
    static Camera camera()
    {
        GameObject eye = make("Main Camera", null, 0f, 0f, -10f);
        eye.tag = "MainCamera";
        return eye.AddComponent<Camera>();
    }

    static cutmanager cutter()
    {
        GameObject blade = make("Cutter");
        blade.AddComponent<TrailRenderer>().time = 0.2f;
        cutmanager cut = blade.AddComponent<cutmanager>();
        cut.bs = blade.AddComponent<AudioSource>();
        cut.trailMaterials = trailMaterials;
        cut.swordClips = swordClips;
        cut.cutClip = clip("cut");
        return cut;
    }

    static GameObject sliceable(string name, string tag)
    {
        GameObject go = make(name);
        go.tag = tag;
        go.layer = 10;
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>();
        return go;
    }

    // A pickup is thrown and sliced like fruit; its two scripts keep it to one at a time.
    static GameObject pickup<TGuard, TSingle>(string name, string tag) where TGuard : Component, new() where TSingle : Component, new()
    {
        GameObject go = sliceable(name, tag);
        go.AddComponent<fruitBehave>();
        go.AddComponent<TGuard>();
        go.AddComponent<TSingle>();
        return go;
    }

    // The two halves that a sliced fruit falls apart into; each one scores through sliceManager.
    static GameObject slice(string name)
    {
        GameObject whole = make(name);
        for (int i = 1; i <= 2; i++)
        {
            GameObject half = make(name + i, whole);
            half.tag = i.ToString();
            half.AddComponent<Rigidbody>();
            half.AddComponent<AudioSource>();
            half.AddComponent<sliceManager>();
        }
        return whole;
    }

    static GameObject make(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static GameObject animated(string name, GameObject parent, bool playing = true)
    {
        GameObject go = make(name, parent);
        go.AddComponent<Animator>().enabled = playing;
        return go;
    }

    static Text text(string name, GameObject parent)
    {
        return make(name, parent).AddComponent<Text>();
    }

    static BoxCollider box(GameObject go, float side)
    {
        BoxCollider c = go.AddComponent<BoxCollider>();
        c.size = new Vector3(side, side, 1f);
        return c;
    }

    static AudioClip clip(string name)
    {
        return new AudioClip { name = name, length = 0.5f };
    }

    // Sets a private [SerializeField] field, as the engine's serializer does.
    static void wire(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
