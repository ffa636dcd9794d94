/*
 * Turns presses and drags of mouse button 0 into a slicing trail, casts rays along it each frame,
 * and applies each hit to fruits, bombs and power-ups in the scenes with build index 2 and 3.
 * Update clamps the pointer to the screen and derives press and release edges, then calls Control,
 * which keeps ten world-space trail points and casts rays against layer 10 between neighbouring
 * points. Every ray hit goes to BlowObject, which spawns effects, counts cuts into a chain, and
 * for power-ups starts timed coroutines that show and hide canvases, change the static flags and
 * add to the scores held by cutmanager. Awake and InvokeRepeating launch 2x and frenzy objects on
 * timers, and Update launches more when the combo count reaches set values. The public static
 * flags and the globalValue fields are the state this class shares with the rest of the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Update reads doubleCanvas, frenzyCanvas, fruitSpawnr, blankImage and pauseCanvas every frame
/// without null checks, so the scene must assign them.
/// </summary>
public class timeController : MonoBehaviour
{
    /// <summary>
    /// True from the press frame until the release frame; Control extends the trail on movement
    /// only while it is set.
    /// </summary>
    private bool started;
    /// <summary>
    /// Pointer position in pixels for this frame; AddTrailPosition records this point.
    /// </summary>
    private Vector3 start;
    /// <summary>
    /// Pointer position from the previous held frame, compared with start to decide whether the
    /// pointer has moved far enough to record a point.
    /// </summary>
    private Vector3 end;
    public Vector2 screenInp;
    /// <summary>
    /// fire_prev keeps last frame's button state, so Update can raise fire_down or fire_up for
    /// exactly one frame on press or release.
    /// </summary>
    private bool fire;
    private bool fire_prev;
    private bool fire_down;
    private bool fire_up;
    /// <summary>
    /// Set to 1 on press, held at 0.75 while dragging, then lowered by deltaTime each frame; rays
    /// are cast only while it is above 0.5, so cutting lasts about 0.25 s after release.
    /// </summary>
    public float trial_alpha;
    /// <summary>
    /// Control casts 9 × raycastCount rays per frame while cutting.
    /// </summary>
    public int raycastCount = 10;
    /// <summary>
    /// Points recorded since the press; while it is 9 or less it is the first slot AddTrailPosition
    /// overwrites, and beyond that the buffer scrolls.
    /// </summary>
    private int linePart;
    /// <summary>
    /// Time until Control records a point without movement; reset to 0.25 on movement and to 0.01
    /// after a forced point.
    /// </summary>
    private float lineTimer;
    /// <summary>
    /// Code indexes slots 0 to 9 directly, so the array needs at least 10 entries.
    /// </summary>
    public Vector3[] trailPositions = new Vector3[10];

    public int points;

    /// <summary>
    /// Set when a fruit is cut in the scene with build index 3.
    /// </summary>
    public static bool relaxRayDetect;
    public GameObject scrDisplay;

    public GameObject overLable;
    public GameObject pauseCanvas;
    public GameObject overCanvas;
    public GameObject Cutter;
    public GameObject fruitSpawnr;
    /// <summary>
    /// Found by name each Update and destroyed when a frenzy banana is hit, which stops bombs until
    /// a new spawner is instantiated.
    /// </summary>
    GameObject bombMaker;

    public AudioClip comboClip;

    /// <summary>
    /// Mirrors whether doubleCanvas is shown; Update rewrites it every frame.
    /// </summary>
    public static bool dbIsEnable;
    public static bool isFrenzy;
    public static bool isFreezy;

    public static bool isDouble;
    /// <summary>
    /// This class only doubles it, adds it to a score and zeroes it.
    /// </summary>
    public int doubleInt;

    Scene scn;

    /// <summary>
    /// Frames counted since the first cut of the current chain; it drives the chain timeout and the
    /// combo window.
    /// </summary>
    int timeCount;


    private void Awake()
    {
        // A spawner is created only when nothing tagged Respawn exists, so an existing one is not
        // duplicated.
        if(GameObject.FindGameObjectWithTag("Respawn") == null)
        {
            Instantiate(Resources.Load("bombSpawner"));
        }

        globalValue.trailStopper = false;
        // Static fields survive scene loads, so the flag is cleared here for the new scene.
        hitDetect = false;

        scn = SceneManager.GetActiveScene();

        // Launches one 2x object 12 s after the scene starts.
        StartCoroutine(doubleSpawner());

        // Frenzy objects come every 14 s, first after 25 s in scene 2 and after 20 s in scene 3;
        // frenzySpawner caps them at two.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            InvokeRepeating("frenzySpawner", 25, 14);
        }

        else if(SceneManager.GetActiveScene().buildIndex == 3)
        {
            InvokeRepeating("frenzySpawner", 20, 14);
        }
        


    }//awake

    /// <summary>
    /// Runs once: after 12 s it throws a 2x object in from a random side, at x = 12 or −12, y −1.5,
    /// z 20.
    /// </summary>
    IEnumerator doubleSpawner()
    {
        yield return new WaitForSeconds(12);

        GameObject dblobj = Instantiate(Resources.Load("ComboFruits/2x")) as GameObject;

        posInt[0] = 12;
        posInt[1] = -12;

        // Random.Range with int bounds excludes the upper bound, so rndom is 0 or 1.
        int rndom = UnityEngine.Random.Range(0, 2);        

        dblobj.transform.localPosition = new Vector3(posInt[rndom], -1.5f, 20);

        var rb = dblobj.GetComponent<Rigidbody>();

        // The force points toward the centre and upward: at x = 12 it is (−300, 300, 0), at x =
        // −12 it is (300, 300, 0).
        if (dblobj.transform.localPosition.x > 0)
        {
            rb.AddForce(new Vector2(-1, 1) * 300);
        }

        else if(dblobj.transform.localPosition.x < 0)
        {
            rb.AddForce(new Vector2(1, 1) * 300);
        }

    }//IENUM def

    /// <summary>
    /// Frenzy objects launched by frenzySpawner so far.
    /// </summary>
    int frenzyCount;

    /// <summary>
    /// After two objects, or once the game is over, each call does nothing while the repeat keeps
    /// running.
    /// </summary>
    void frenzySpawner()
    {
        if(!globalValue.gameIsOver && frenzyCount < 2)
        {
            frenzyCount++;

            GameObject frnzyobj = Instantiate(Resources.Load("ComboFruits/frenzyObj")) as GameObject;

            posInt[0] = 12;
            posInt[1] = -12;

            int rndom = UnityEngine.Random.Range(0, 2);

            frnzyobj.transform.localPosition = new Vector3(posInt[rndom], -1.5f, 20);

            var rb = frnzyobj.GetComponent<Rigidbody>();

            if (frnzyobj.transform.localPosition.x > 0)
            {
                rb.AddForce(new Vector2(-1, 1) * 300);
            }

            else if (frnzyobj.transform.localPosition.x < 0)
            {
                rb.AddForce(new Vector2(1, 1) * 300);
            }
        }
    }//fnzy spwnr

    int AllCombo;

    /// <summary>
    /// Drops a reward from (0, 9, 40): a 2x object when two combos have been scored and a frenzy
    /// object at five; any other count spawns nothing.
    /// </summary>
    void comboSpawn()
    {
        if (!globalValue.gameIsOver)
        {
            if (AllCombo == 2)
            {
                GameObject dblObj = Instantiate(Resources.Load("ComboFruits/2x")) as GameObject;

                dblObj.transform.position = new Vector3(0, 9, 40);
            }

            if (AllCombo == 5)
            {

                GameObject frnzyobj = Instantiate(Resources.Load("ComboFruits/frenzyObj")) as GameObject;

                frnzyobj.transform.position = new Vector3(0, 9, 40);

            }
        }
    }//comboSpawn

    [SerializeField] AudioClip freezeIn;
    [SerializeField] AudioClip freezeOut;

    [SerializeField] AudioClip doubleScoreClip;

    [SerializeField] AudioClip bombHitClip;

    [SerializeField] AudioClip frenzyClip;

    [SerializeField] GameObject freezyCanvas;
    [SerializeField] GameObject frenzyCanvas;
    public GameObject doubleCanvas;

    [SerializeField] GameObject blankImage;

    /// <summary>
    /// Set after comboSpawn runs and cleared when AllCombo increases, so each combo count spawns at
    /// most once.
    /// </summary>
    bool comboSpawned;

    /// <summary>
    /// Fruits counted in the current chain; reset by the timeout, by release, and after it passes
    /// 5.
    /// </summary>
    int comboInt;

    /// <summary>
    /// True from a counted cut until the chain ends; while set, Update counts frames in timeCount.
    /// </summary>
    public static bool hitDetect;

    GameObject DBScore;


    /// <summary>
    /// x positions for launched objects, filled with 12 and −12 before each random pick.
    /// </summary>
    int[] posInt = new int[2];

    /// <summary>
    /// Power-up canvases currently active; the double canvas stays listed until its bonus is
    /// banked, which stops it being added twice.
    /// </summary>
    public List<GameObject> labels = new List<GameObject>();

    // Update is called once per frame
    void Update()
    {


        

        if (doubleCanvas.activeSelf)
        {
            blankImage.SetActive(true);
        }

        else
        {
            blankImage.SetActive(false);
        }



        // This runs every frame, so any other SetActive on fruitSpawnr lasts at most until the
        // next Update.
        if (frenzyCanvas.activeSelf)
        {
            fruitSpawnr.SetActive(false);
        }

        if (!frenzyCanvas.activeSelf)
        {
            fruitSpawnr.SetActive(true);
        }



        // Combo rewards are spawned only in scenes 2 and 3.
        if (SceneManager.GetActiveScene().buildIndex == 2 || SceneManager.GetActiveScene().buildIndex == 3)
        {
            if (AllCombo == 2 || AllCombo == 5)
            {
                // comboSpawned keeps comboSpawn to one call while AllCombo stays at 2 or 5.
                if (!comboSpawned)
                {
                    comboSpawn();
                    comboSpawned = true;
                }
            }
        }

        if (doubleCanvas.activeSelf)
        {
            dbIsEnable = true;
        }

        else
        {
            dbIsEnable = false;
        }


        // Looked up every frame so BlowObject can destroy the spawner on a frenzy hit.
        bombMaker = GameObject.Find("bombSpawner(Clone)");

        // On game over the power-up canvases are hidden; all three are checked inside the
        // freezyCanvas null test.
        if (globalValue.gameIsOver)
        {
            if (freezyCanvas != null)
            {
                if(freezyCanvas.activeSelf)
                {
                    freezyCanvas.SetActive(false);
                }

                if (frenzyCanvas.activeSelf)
                {
                    frenzyCanvas.SetActive(false);
                }

                if (doubleCanvas.activeSelf)
                {
                    doubleCanvas.SetActive(false);
                }
            }//null control
        }



        // Input, trail and cutting run only while the pause canvas is hidden and the game is not
        // over.
        if(!pauseCanvas.activeSelf && !globalValue.gameIsOver)
        {

            
            

            if (hitDetect)
            {
                timeCount++;
            }

            // A chain ends 41 frames after its first counted cut, about 0.68 s at 60 fps, or on
            // release.
            if(timeCount > 40)
            {
                hitDetect = false;
                timeCount = 0;
                comboInt = 0;
            }

            if (Input.GetMouseButtonUp(0))
            {
                hitDetect = false;
                timeCount = 0;
                comboInt = 0;
            }    


            Vector2 screenPos;
            // Maps the pointer to −1…1 with y flipped, clamps, then maps back to pixels, so the
            // net effect is clamping to the screen. For example, with a width of 1080, x = 1200
            // gives (1200 − 540) / 1080 × 2 ≈ 1.22, clamped to 1, then (1 + 1) × 0.5 × 1080 =
            // 1080.
            screenPos.x = Mathf.Clamp((Input.mousePosition.x - Screen.width / 2) / Screen.width * 2, -1, 1);
            screenPos.y = Mathf.Clamp(-(Input.mousePosition.y - Screen.height / 2) / Screen.height * 2, -1, 1);
            screenInp = screenPos;
            screenInp.x = (screenInp.x + 1) * 0.5f;
            screenInp.y = (-screenInp.y + 1) * 0.5f;
            screenInp.x *= Screen.width;
            screenInp.y *= Screen.height;


            fire_down = fire_up = false;
            fire = Input.GetMouseButton(0);
            if (fire && !fire_prev) fire_down = true;
            if (!fire && fire_prev) fire_up = true;
            fire_prev = fire;

        // Control runs after the edge flags are set, so it sees a press on the same frame.
        Control();

        // Decays after Control, so after release rays stay active until 0.75 falls below 0.5.
        if (trial_alpha > 0)
            trial_alpha -= Time.deltaTime;

        }//null





    }//update

    /// <summary>
    /// Applies one ray hit. Many rays in one frame can hit the same object, so each branch checks a
    /// per-object flag (loopOnce or onTimeBool) and clears it to act once.
    /// </summary>
    void BlowObject(RaycastHit hit)
    {
        // Lets the combo check below run only when this hit counted a fruit.
        int comboBefore = comboInt;

        if (hit.collider != null)
        {

            // Unity defers Destroy to the end of the frame, so the code below can still read the
            // object's tag, name, components and position.
            Destroy(hit.collider.gameObject);

            // Ordinary and frenzy fruits are recognised by a tag equal to the object's name; the
            // same name selects the Slices, Splash and Shades resources.
            if (hit.collider.gameObject.tag == hit.collider.gameObject.name)
            {

                if (hit.collider.gameObject.GetComponent<fruitBehave>() != null)
                {

                    if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce)
                    {
                        hitDetect = true;

                        if (scn.buildIndex == 2)
                        {
                            TimerRayDetect = true;
                        }

                        if (scn.buildIndex == 3)
                        {
                            relaxRayDetect = true;
                        }

                        // During double score the display's once trigger is skipped for ordinary
                        // fruits.
                        if (!dbIsEnable)
                        {
                            scrDisplay.GetComponent<Animator>().SetTrigger("once");
                        }


                        // Turning off the collider stops later rays from hitting this fruit.
                        hit.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;


                        //trail
                        GameObject trail = Instantiate(Resources.Load("Slices/" + hit.collider.gameObject.name + "Slice")) as GameObject;
                        trail.transform.rotation = hit.collider.gameObject.transform.rotation;
                        trail.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(trail, 2.5f);

                        //splash
                        GameObject splash = Instantiate(Resources.Load("Splash/" + hit.collider.gameObject.name + "Splash")) as GameObject;
                        splash.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(splash, 2.5f);

                        //shadow
                        GameObject shadow = Instantiate(Resources.Load("Shades/" + hit.collider.gameObject.name + "Shade")) as GameObject;
                        shadow.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, 30);
                        Destroy(shadow, 2.5f);


                        comboInt++;


                        hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;
                   
                    }


                }





                // Frenzy fruits use onTimeBool instead of loopOnce and always fire the once
                // trigger, even during double score.
                if (hit.collider.gameObject.GetComponent<frenzyFruitBehave>() != null)
                {

                    if (hit.collider.gameObject.GetComponent<frenzyFruitBehave>().onTimeBool)
                    {
                        hitDetect = true;

                        if (scn.buildIndex == 2)
                        {
                            TimerRayDetect = true;
                        }

                        if (scn.buildIndex == 3)
                        {
                            relaxRayDetect = true;
                        }

                        scrDisplay.GetComponent<Animator>().SetTrigger("once");

                        hit.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;


                        //trail
                        GameObject trail = Instantiate(Resources.Load("Slices/" + hit.collider.gameObject.name + "Slice")) as GameObject;
                        trail.transform.rotation = hit.collider.gameObject.transform.rotation;
                        trail.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(trail, 2.5f);

                        //splash
                        GameObject splash = Instantiate(Resources.Load("Splash/" + hit.collider.gameObject.name + "Splash")) as GameObject;
                        splash.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(splash, 2.5f);

                        //shadow
                        GameObject shadow = Instantiate(Resources.Load("Shades/" + hit.collider.gameObject.name + "Shade")) as GameObject;
                        shadow.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, 30);
                        Destroy(shadow, 2.5f);

                        comboInt++;

                        hit.collider.gameObject.GetComponent<frenzyFruitBehave>().onTimeBool = false;
                    }                    

                }




            }



            // These tags are checked whether or not the tag matched the name; each branch reads
            // fruitBehave.loopOnce, so these objects need that component.
            if (hit.collider.gameObject.tag == "freezeBanana")
            {
                if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce)
                {
                    soundManager.soundFX(freezeIn);

                    FindObjectOfType<timeCounter>().stop = true;

                    isFreezy = true;

                    GameObject freezePowerParticle = Instantiate(Resources.Load("ComboFruits/powerParticle")) as GameObject;

                    freezePowerParticle.transform.localPosition = hit.collider.gameObject.transform.position;

                    Destroy(freezePowerParticle, 3);

                    hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;


                    // Freeze timeline: the sound plays now, the canvas appears after 0.5 s, a
                    // closing sound plays at 5 s if the canvas is still up, and at 7 s the canvas
                    // closes, isFreezy is cleared and the clock runs again.
                    StartCoroutine(freezeWait());
                    StartCoroutine(freezeOutWait());
                    StartCoroutine(beforeFreeze());
                }
            }

            // Destroying the bomb spawner and disabling fruitSpawnr happen on every ray hit,
            // before the loopOnce check; frenzyWait creates a new spawner 8.5 s later.
            if (hit.collider.gameObject.tag == "frenzyBanana")
            {
                Destroy(bombMaker);

                fruitSpawnr.SetActive(false);

                if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce)
                {
                    soundManager.soundFX(frenzyClip);

                    isFrenzy = true;

                    frenzyCanvas.SetActive(true);

                    labels.Add(frenzyCanvas);


                    GameObject frenzyPowerParticle = Instantiate(Resources.Load("ComboFruits/powerParticle")) as GameObject;

                    frenzyPowerParticle.transform.localPosition = hit.collider.gameObject.transform.position;

                    Destroy(frenzyPowerParticle, 3);

                    hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;

                    StartCoroutine(frenzyWait());
                }
            }


            if (hit.collider.gameObject.tag == "2xScore")
            {

                if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce)
                {

                    soundManager.soundFX(doubleScoreClip);

                    isDouble = true;

                    doubleCanvas.SetActive(true);

                    labels.Add(doubleCanvas);

                    GameObject dbPowerPart = Instantiate(Resources.Load("ComboFruits/powerParticle")) as GameObject;
                    dbPowerPart.transform.localPosition = hit.collider.gameObject.transform.position;

                    Destroy(dbPowerPart, 3);

                    // Double-score timeline: at 6 s doubleInt is doubled, at 6.5 s it is added to
                    // the mode's score if the canvas is still up and no bomb has banked it, and at
                    // 7 s the canvas closes and doubleInt is zeroed. For example, 15 becomes 30 and
                    // 30 is added.
                    StartCoroutine(dbOverWait());

                    StartCoroutine(dblTextTotal());

                    StartCoroutine(dbDestroy());

                    hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;
                }
            }




            if (hit.collider.gameObject.tag == "bomb")
            {

                // A bomb clears every active power-up label. The double's label stays until it is
                // banked, so it tells whether the double is still to be added.
                bool doublePending = labels.Contains(doubleCanvas);
                labels.Clear();


                // Only the first ray hit on a bomb plays the sound, blocks the trail for 1 s and
                // settles the double bonus.
                if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce)
                {
                    soundManager.soundFX(bombHitClip);

                    globalValue.trailStopper = true;

                    StartCoroutine(trailRestart());

                    // A bomb during double score banks doubleInt as it stands, unless dbOverWait has
                    // banked it, and closes the canvas 0.3 s later.
                    if (doubleCanvas.activeSelf)
                    {
                        // Each of the two checks covers one scene: this one adds to timerScore in
                        // scene 2, the next adds to relaxScore in scene 3; doublePending is false
                        // once dbOverWait has removed the label.
                        if(SceneManager.GetActiveScene().buildIndex == 2 && doublePending)
                        {
                            cutmanager.timerScore += doubleInt;
                        }

                        StartCoroutine(dbCloseWait());
                    }

                    if (doubleCanvas.activeSelf)
                    {
                        if (SceneManager.GetActiveScene().buildIndex == 3 && doublePending)
                        {
                            cutmanager.relaxScore += doubleInt;
                        }

                        StartCoroutine(dbCloseWait());
                    }
                }


                // These run on every ray hit on the bomb; closing the freeze canvas also restarts
                // the clock before freezeWait would.
                fruitSpawnr.SetActive(true);


                if (freezyCanvas.activeSelf)
                {
                    freezyCanvas.SetActive(false);

                    FindObjectOfType<timeCounter>().stop = false;
                }

                if (frenzyCanvas.activeSelf)
                {
                    frenzyCanvas.SetActive(false);
                }



                // loopOnce is still true here on the first hit, because it is cleared only at the
                // end of this block.
                if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce)
                {

                    // Replaces a spawner destroyed by a frenzy hit.
                    if (GameObject.FindGameObjectWithTag("Respawn") == null)
                    {
                        Instantiate(Resources.Load("bombSpawner"));
                    }


                    if (globalValue.isVibrate)
                    {
                        Handheld.Vibrate();
                    }


                    // The penalty is 10 points, floored at 0: 23 becomes 13, 7 becomes 0.
                    if (scn.buildIndex == 2)
                    {
                        if(cutmanager.timerScore < 10)
                        {
                            cutmanager.timerScore = 0;
                        }

                        else
                        {
                            cutmanager.timerScore -= 10;
                        }
                    }

                    if(scn.buildIndex == 3)
                    {
                        if(cutmanager.relaxScore < 10)
                        {
                            cutmanager.relaxScore = 0;
                        }

                        else
                        {
                            cutmanager.relaxScore -= 10;
                        }
                        
                    }


                    FindObjectOfType<camManager>().shakeDuration = 0.5f;

                    Destroy(hit.collider.gameObject);

                    GameObject square = Instantiate(Resources.Load("WhiteSquare")) as GameObject;
                    Destroy(square, 2.5f);

                    GameObject mintext = Instantiate(Resources.Load("minusTen")) as GameObject;
                    mintext.transform.position = hit.collider.gameObject.transform.position;
                    // Places the −10 text 2.5 units above the bomb at z = 30.
                    mintext.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y + 2.5f, 30);
                    Destroy(mintext, 5);

                    hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;
                }




            }




            // Combo bonuses need timeCount below 10, about 0.17 s at 60 fps, so they depend on
            // frame rate. The third cut in a chain gives +5 and "goodJob", and the fourth gives
            // another +5 and "perfect", each once: only the hit that counted a fruit pays.
            if (timeCount < 10 && comboInt != comboBefore)
            {

                if (comboInt == 3)
                {

                    if (scn.buildIndex == 2)
                    {
                        cutmanager.timerScore += 5;
                    }

                    else if (scn.buildIndex == 3)
                    {
                        cutmanager.relaxScore += 5;
                    }





                    GameObject goodText = Instantiate(Resources.Load("goodJob")) as GameObject;
                    goodText.transform.position = hit.collider.gameObject.transform.position;

                    
                    

                    // The star colour follows the Cutter trail's material, whose instance name
                    // ends in (Instance); a name matching none of the five gives no star.
                    if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial (Instance)")
                    {
                        GameObject pinkStr = Instantiate(Resources.Load("Stars/pinkStar")) as GameObject;
                        pinkStr.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(pinkStr, 3);
                    }
                    else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 1 (Instance)")
                    {
                        GameObject purpleStr = Instantiate(Resources.Load("Stars/purpleStar")) as GameObject;
                        purpleStr.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(purpleStr, 3);
                    }
                    else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 2 (Instance)")
                    {
                        GameObject greenStr = Instantiate(Resources.Load("Stars/greenStar")) as GameObject;
                        greenStr.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(greenStr, 3);
                    }
                    else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 3 (Instance)")
                    {
                        GameObject blueStr = Instantiate(Resources.Load("Stars/blueStar")) as GameObject;
                        blueStr.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(blueStr, 3);
                    }
                    else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 4 (Instance)")
                    {
                        GameObject redStr = Instantiate(Resources.Load("Stars/redStar")) as GameObject;
                        redStr.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(redStr, 3);
                    }




                    soundManager.soundFX(comboClip);

                    // AllCombo counts combos, and Update spawns a 2x object at the second and a
                    // frenzy object at the fifth. Clearing comboSpawned lets Update spawn again
                    // once the count changes.
                    AllCombo++;
                    comboSpawned = false;


                    // The goodJob text lives 3 s unless a later counted cut removes it first.
                    Destroy(goodText,3);

                    
                }//3










                else
                {
                    // Every other counted cut removes a lingering goodJob text.
                    GameObject nullText = GameObject.Find("goodJob(Clone)");

                    if (nullText != null)
                    {
                        Destroy(nullText);
                    }

                    if (comboInt == 4)
                    {

                        soundManager.soundFX(comboClip);

                        if (scn.buildIndex == 2)
                        {
                            cutmanager.timerScore += 5;
                        }

                        else if (scn.buildIndex == 3)
                        {
                            cutmanager.relaxScore += 5;
                        }

                        GameObject perfectText = Instantiate(Resources.Load("perfect")) as GameObject;
                        perfectText.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(perfectText, 3);





                        if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial (Instance)")
                        {
                            GameObject pinkStr = Instantiate(Resources.Load("Stars/pinkStar")) as GameObject;
                            pinkStr.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(pinkStr, 3);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 1 (Instance)")
                        {
                            GameObject purpleStr = Instantiate(Resources.Load("Stars/purpleStar")) as GameObject;
                            purpleStr.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(purpleStr, 3);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 2 (Instance)")
                        {
                            GameObject greenStr = Instantiate(Resources.Load("Stars/greenStar")) as GameObject;
                            greenStr.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(greenStr, 3);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 3 (Instance)")
                        {
                            GameObject blueStr = Instantiate(Resources.Load("Stars/blueStar")) as GameObject;
                            blueStr.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(blueStr, 3);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 4 (Instance)")
                        {
                            GameObject redStr = Instantiate(Resources.Load("Stars/redStar")) as GameObject;
                            redStr.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(redStr, 3);
                        }

                    }








                }//4







                // Past 5 the chain restarts at 0, but only through this window check; otherwise a
                // longer chain keeps counting until timeout or release.
                if (comboInt > 5)
                {
                    comboInt = 0;
                }

            }//timeCount



        }//null

    }//blowObj


    /// <summary>
    /// Hides the double canvas 0.3 s after a bomb; dbDestroy still runs at its 7 s mark.
    /// </summary>
    IEnumerator dbCloseWait()
    {
        yield return new WaitForSeconds(0.3f);
        doubleCanvas.SetActive(false);
    }


    /// <summary>
    /// Lets the trail work again 1 s after a bomb and sets the time scale back to 1.
    /// </summary>
    IEnumerator trailRestart()
    {
        yield return new WaitForSeconds(1);
        globalValue.trailStopper = false;

        Time.timeScale = 1;
    }

    IEnumerator beforeFreeze()
    {
        yield return new WaitForSeconds(0.5f);
        freezyCanvas.SetActive(true);
        labels.Add(freezyCanvas);
    }//beforeFreeze

    IEnumerator freezeOutWait()
    {
        yield return new WaitForSeconds(5);

        if(freezyCanvas.activeSelf)
        {
            soundManager.soundFX(freezeOut);
        }


    }

    /// <summary>
    /// Also removes the freeze label; if a bomb already closed the canvas, this still clears
    /// isFreezy and restarts the clock.
    /// </summary>
    IEnumerator freezeWait()
    {
        yield return new WaitForSeconds(7);
        freezyCanvas.SetActive(false);
        labels.Remove(freezyCanvas);
        isFreezy = false;
        FindObjectOfType<timeCounter>().stop = false;
    }//freeze

    /// <summary>
    /// Ends the frenzy 8.5 s after the hit: a bomb spawner is recreated if none is tagged Respawn,
    /// the canvas closes, and fruitSpawnr is turned back on.
    /// </summary>
    IEnumerator frenzyWait()
    {
        yield return new WaitForSeconds(8.5f);
        isFrenzy = false;

        if (GameObject.FindGameObjectWithTag("Respawn") == null)
        {
            Instantiate(Resources.Load("bombSpawner"));
        }


        frenzyCanvas.SetActive(false);
        labels.Remove(frenzyCanvas);

        fruitSpawnr.SetActive(true);
        
    }//frenzy

    /// <summary>
    /// Shown by dblTextTotal once the bonus has been doubled.
    /// </summary>
    public GameObject starrs;

    IEnumerator dblTextTotal()
    {
        yield return new WaitForSeconds(6);

        doubleInt *= 2;

        starrs.SetActive(true);
    }

    /// <summary>
    /// The labels check stops a second add if a bomb already banked the bonus, and the scene index
    /// picks which score gets it.
    /// </summary>
    IEnumerator dbOverWait()
    {
        yield return new WaitForSeconds(6.5f);

        if (doubleCanvas.activeSelf && labels.Contains(doubleCanvas))
        {
            labels.Remove(doubleCanvas);
            // Plays lastAnim on the canvas's second child, so the canvas needs at least two
            // children.
            doubleCanvas.transform.GetChild(1).GetComponent<Animator>().SetTrigger("lastAnim");

            if(SceneManager.GetActiveScene().buildIndex == 2)
            {
                cutmanager.timerScore += doubleInt;
            }

            else if (SceneManager.GetActiveScene().buildIndex == 3)
            {
                cutmanager.relaxScore += doubleInt;
            }
        }

        dbIsEnable = false;    

    }//dbOvr

    /// <summary>
    /// Ends the double period 7 s after the hit, after dblTextTotal at 6 s and dbOverWait at 6.5 s
    /// have run.
    /// </summary>
    IEnumerator dbDestroy()
    {
        yield return new WaitForSeconds(7);

        isDouble = false;

        doubleCanvas.SetActive(false);

        doubleInt = 0;
    }//dbDestroy

    /// <summary>
    /// Shows the over label after 1.5 s; overWait then shows an ad and the over canvas 2 s later,
    /// 3.5 s in all.
    /// </summary>
    IEnumerator lableWait()
    {
        yield return new WaitForSeconds(1.5f);

        overLable.SetActive(true);

        StartCoroutine(overWait());
    }
    
    IEnumerator overWait()
    {
        yield return new WaitForSeconds(2);

        AdsCotroller.ShowAds();

        overCanvas.SetActive(true);
    }

    /// <summary>
    /// Set when a fruit is cut in the scene with build index 2.
    /// </summary>
    public static bool TimerRayDetect = false;

    /// <summary>
    /// Writes the current pointer point, converted to world space at depth 10, into the trail
    /// buffer.
    /// </summary>
    void AddTrailPosition()
    {

        // Once more than 10 points are recorded the buffer scrolls: slots shift down by one and
        // the newest point goes into slot 9.
        if (linePart > 9)
        {
            for (int i = 0; i <= 8; i++)
            {
                trailPositions[i] = trailPositions[i + 1];
                trailPositions[9] = Camera.main.ScreenToWorldPoint(new Vector3(start.x, start.y, 10f));
            }
        }

        else
        {
            // Before that, slots linePart to 9 all take the newest point, so unused segments have
            // zero length. With linePart 3, slots 3–9 are equal and only segments 0–1, 1–2 and 2–3
            // cover ground.
            for (int i = linePart; i <= 9; i++)
            {
                trailPositions[i] = Camera.main.ScreenToWorldPoint(new Vector3(start.x, start.y, 10f));
            }
        }
    }//AddTrailPos

    /// <summary>
    /// Builds the trail from press, movement and timer events, then raycasts along it; called once
    /// per unpaused frame from Update.
    /// </summary>
    void Control()
    {

        // On press every slot takes the press point (linePart 0), so no segment reaches back to an
        // older stroke.
        if (fire_down)
        {
            trial_alpha = 1;
            linePart = 0;
            start = screenInp;
            end = screenInp;
            AddTrailPosition();
            started = true;
            lineTimer = 0.25f;
        }

        if (fire && started)
        {
            start = screenInp;
            Vector3 startWorld = Camera.main.ScreenToWorldPoint(new Vector3(start.x, start.y, 10f));
            Vector3 endWorld = Camera.main.ScreenToWorldPoint(new Vector3(end.x, end.y, 10f));
            // A point is recorded only after the pointer moves more than 0.1 world units since the
            // last frame; smaller moves are ignored.
            if (Vector3.Distance(startWorld, endWorld) > 0.1f)
            {
                lineTimer = 0.25f;
                AddTrailPosition();
                linePart++;
            }
            end = screenInp;
            trial_alpha = 0.75f;
        }

        if (trial_alpha > 0.5f)
        {
            for (int i = 0; i < 9; i++)
            {
                for (int j = 0; j < raycastCount; j++)
                {
                    // Samples raycastCount evenly spaced screen points along each segment between
                    // trail slots i and i + 1. With 10 rays, t runs 0, 0.1 … 0.9, so a segment's
                    // far end is covered by the next segment's t = 0. Segments 0–1 through 8–9 are
                    // checked, which is 9 × 10 = 90 rays per frame with the defaults.
                    Ray ray = Camera.main.ScreenPointToRay(Vector3.Lerp(Camera.main.WorldToScreenPoint(trailPositions[i]), Camera.main.WorldToScreenPoint(trailPositions[i + 1]), j * 1.0f / raycastCount));
                    Debug.DrawLine(ray.origin, ray.direction * 10, Color.green, 1.0f);
                    RaycastHit hit;
                    // Only colliders on layer 10 within 100 units are hit.
                    if (Physics.Raycast(ray, out hit, 100, 1 << 10))
                    {
                        BlowObject(hit);
                    }
                }
            }
        }
        if (trial_alpha == 0) linePart = 0;


        // After 0.25 s without a recorded point, a point is added almost every frame, since 0.01 s
        // is shorter than a typical frame. Each repeats the last pointer position, so within about
        // 10 frames the trail collapses to one point; this also runs while the button is up.
        lineTimer -= Time.deltaTime;
        if (lineTimer <= 0)
        {
            AddTrailPosition();
            linePart++;
            lineTimer = 0.01f;
        }

        // Release stops recording movement, but the timer above keeps adding the last point.
        if (fire_up && started)
        {
            started = false;
        }

    }

}//class
