/*
 * Drives the blade: while the mouse or touch is held, the object follows the pointer with its
 * trail, plays a random sword sound once the trail is long enough, and on the menu (build scene 0)
 * raycasts into whatever it crosses. Cutting the start object plays slice effects and swaps the
 * start canvas for the selection canvas. Cutting a mode object zeroes the shared static scores,
 * sets globalValue.trailStopper to block further cuts, launches the other two mode objects upward,
 * and loads scene 1, 2 or 3 after 3 s. On the menu a hand hint is shown and hidden by repeating
 * invokes and by clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class cutmanager : MonoBehaviour
{

    /// <summary>
    /// Static, so the value outlives scene loads; it is reset to 0 together with Score and
    /// relaxScore whenever a mode object is cut on the menu.
    /// </summary>
    public static int timerScore;
    public static int relaxScore;
    public static bool increased;
    public AudioClip cutClip;
    /// <summary>
    /// Cached in Start; Update reads its positionCount to decide when a swing is long enough for a
    /// sword sound.
    /// </summary>
    TrailRenderer tr;

    public Material[] trailMaterials;
    public GameObject startCanvas;
    public GameObject SelectionCanvas;
    public GameObject fadeinOut;

    /// <summary>
    /// Hand is the menu hint that the invokes and clicks show and hide. h1, h2 and h3 are made
    /// active one at a time as the blade passes objects tagged one, two and three.
    /// </summary>
    public GameObject Hand, h1, h2, h3;
    /// <summary>
    /// Looked up by name every frame in Update, so that the mode branches can launch the two modes
    /// that were not chosen.
    /// </summary>
    GameObject classic, time, relax;
    public GameObject startPlayer;
    public GameObject bgPlayer;
    public static int tmpScr;

    void Awake()
    {
        // Sets normal speed on every load, so a timeScale left at another value by an earlier
        // scene does not carry over; the WaitForSeconds delays in the coroutines below run on
        // scaled time.
        Time.timeScale = 1;
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // Menu only: the hint is shown every 5 s and hidden every 8 s, both starting at 0.1 s,
            // so for example it is shown at 5.1 s and hidden again at 8.1 s.
            InvokeRepeating("handManager", 0.1f, 5f);
            InvokeRepeating("handFalse", 0.1f, 8f);
        }
    }

    /// <summary>
    /// Shared score that other scripts read, such as downCol at game over; being static, it
    /// survives the load into the chosen mode and is zeroed only when a mode object is cut here.
    /// </summary>
    public static int Score = 0;


    /// <summary>
    /// Position before this frame's move, used to tell whether the blade actually moved.
    /// </summary>
    Vector3 initialPos;


    // Start is called before the first frame update
    void Start()
    {
        // The flag is static and is set true when a mode is picked and at game over; clearing it
        // here keeps the blade from staying frozen in the newly loaded scene.
        globalValue.trailStopper = false;
        tr = gameObject.GetComponent<TrailRenderer>();
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // Background music is turned on 0.5 s after the menu starts rather than at once.
            StartCoroutine(musicWait());
        }
    }

    IEnumerator musicWait()
    {
        yield return new WaitForSeconds(0.5f);
        bgPlayer.SetActive(true);
    }

    void handManager()
    {
        if (!Hand.activeSelf)
        {
            Hand.SetActive(true);
        }
    }
    void handFalse()
    {
        if (Hand.activeSelf)
        {
            Hand.SetActive(false);
        }
    }

    public AudioSource bs;
    public AudioClip[] swordClips;

    // Update is called once per frame
    void Update()
    {
        // Set every frame so the device screen does not dim during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // A trail with at least 7 points counts as a swing; a new random clip starts only after
        // the previous one has finished, so sounds do not overlap.
        if (tr.positionCount >= 7)
        {
            if (!bs.isPlaying)
            {
                // Random.Range with ints excludes the upper bound, so with 3 clips the index is 0,
                // 1 or 2.
                int swordSnd = Random.Range(0, swordClips.Length);
                bs.clip = swordClips[swordSnd];
                bs.Play();
            }
        }
        else { bs.clip = null; }

        // All three names are looked up every frame; in scenes without these objects the fields
        // are null, which matters only to the mode branches, and those run only in scene 0.
        classic = GameObject.Find("classicMoving");
        time = GameObject.Find("arcadeMoving");
        relax = GameObject.Find("relaxMoving");

        // Escape (also the Android back key) acts only on the menu, and backBtn does something
        // only while the selection canvas is showing.
        if (SceneManager.GetActiveScene().buildIndex == 0 && Input.GetKeyUp(KeyCode.Escape))
        {
            backBtn();
        }
        if (Input.GetMouseButtonDown(0))
        {
            // A click while the hint is hidden shows it, and handDestroy hides it 2.5 s later.
            if (SceneManager.GetActiveScene().buildIndex == 0 && !Hand.activeSelf)
            {
                Hand.SetActive(true);
                StartCoroutine(handDestroy());
            }

        }
        // Everything below is skipped once trailStopper is set, by a mode pick here or by other
        // scripts, so the blade stops following the pointer and cuts nothing.
        if (!globalValue.trailStopper)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Each new press picks a random trail material, so each swipe can look different.
                int mtrlRndm = Random.Range(0, trailMaterials.Length);
                gameObject.GetComponent<TrailRenderer>().material = trailMaterials[mtrlRndm];
            }

            if (Input.GetMouseButton(0))
            {
                // initialPos is taken before the move; comparing it with the position after the
                // move means the raycast runs only when the blade moved this frame, so holding
                // still cuts nothing.
                initialPos = transform.localPosition;
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A fixed z of -7 places the blade at one depth whatever z ScreenToWorldPoint
                // returns.
                mousePos.z = -7.0f;
                transform.position = mousePos;

                RaycastHit hit;

                // The ray starts at the pointer's world point, has no length limit, and reports
                // the first collider along +z.
                if (transform.localPosition != initialPos && Physics.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward, out hit, Mathf.Infinity))
                {
                    if (hit.collider != null)
                    {
                        // Every cut target below is handled only on the menu, build scene 0.
                        if (SceneManager.GetActiveScene().buildIndex == 0)
                        {
                            // Hovering a tagged object highlights the matching hint and hides the
                            // other two; the activeSelf check skips the calls when that hint is
                            // already the one showing.
                            if (hit.collider.gameObject.tag == "one" && !globalValue.trailStopper)
                            {
                                if (!h1.activeSelf)
                                {
                                    h1.SetActive(true);
                                    h2.SetActive(false);
                                    h3.SetActive(false);
                                }
                            }
                            if (hit.collider.gameObject.tag == "two" && !globalValue.trailStopper)
                            {
                                if (!h2.activeSelf)
                                {
                                    h1.SetActive(false);
                                    h2.SetActive(true);
                                    h3.SetActive(false);
                                }
                            }

                            if (hit.collider.gameObject.tag == "three" && !globalValue.trailStopper)
                            {
                                if (!h3.activeSelf)
                                {
                                    h1.SetActive(false);
                                    h2.SetActive(false);
                                    h3.SetActive(true);
                                }
                            }

                            // The start object is matched by its name, whereas the mode objects
                            // are matched by tag.
                            if (hit.collider.gameObject.name == "start")
                            {
                                if (Hand.activeSelf)
                                {
                                    Hand.SetActive(false);
                                }
                                // Destroy takes effect at the end of the frame, so the hit
                                // object's transform can still be read below to place the effects.
                                Destroy(hit.collider.gameObject);
                                GameObject sliceSplash = Instantiate(Resources.Load("Slices/startMoving")) as GameObject;
                                sliceSplash.transform.rotation = hit.collider.gameObject.transform.rotation;
                                sliceSplash.transform.position = hit.collider.gameObject.transform.position;
                                sliceSplash.transform.localScale = new Vector3(1f, 1f, 1f);
                                Destroy(sliceSplash, 2.5f);

                                GameObject splash = Instantiate(Resources.Load("Splash/OrangeSplash")) as GameObject;
                                splash.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(splash, 2.5f);

                                GameObject shadow = Instantiate(Resources.Load("Shades/OrangeShade")) as GameObject;
                                // The shadow keeps the cut object's x and y but is pushed back to
                                // z 78.
                                shadow.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, 78);
                                Destroy(shadow, 2.5f);
                                // Three seconds later selectionWait swaps the start canvas for the
                                // selection canvas, and destWait hides the fade object a further 3
                                // s after that.
                                StartCoroutine(selectionWait());
                                fadeinOut.SetActive(true);
                            }
                            // Picking a mode: trailStopper is set so no more cuts are handled, the
                            // scores are zeroed, and classicWait loads scene 1 after 3 s; the time
                            // and relax branches do the same for scenes 2 and 3.
                            if (hit.collider.gameObject.tag == "classic")
                            {
                                h1.SetActive(false);
                                h2.SetActive(false);
                                h3.SetActive(false);
                                globalValue.trailStopper = true;
                                Instantiate(Resources.Load("fdIn"));

                                StartCoroutine(classicWait());
                                Score = 0;
                                timerScore = 0;
                                relaxScore = 0;
                                globalValue.gameIsOver = false;
                                Destroy(hit.collider.gameObject);
                                // The two unpicked mode objects stop being kinematic and get an
                                // upward force of 400, so physics carries them away before the
                                // scene changes.
                                time.GetComponent<Rigidbody>().isKinematic = false;
                                time.GetComponent<Rigidbody>().AddForce(Vector3.up * 400);
                                relax.GetComponent<Rigidbody>().isKinematic = false;
                                relax.GetComponent<Rigidbody>().AddForce(Vector3.up * 400);

                                GameObject sliceSplash = Instantiate(Resources.Load("Slices/startMoving")) as GameObject;
                                sliceSplash.transform.localScale = new Vector3(1f, 1f, 1f);
                                sliceSplash.transform.rotation = hit.collider.gameObject.transform.rotation;
                                sliceSplash.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(sliceSplash, 2.5f);

                                GameObject splash = Instantiate(Resources.Load("Splash/OrangeSplash")) as GameObject;
                                splash.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(splash, 2.5f);

                                GameObject shadow = Instantiate(Resources.Load("Shades/OrangeShade")) as GameObject;
                                shadow.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, 78);
                                Destroy(shadow, 2.5f);
                            }
                            if (hit.collider.gameObject.tag == "time")
                            {
                                h1.SetActive(false);
                                h2.SetActive(false);
                                h3.SetActive(false);
                                // Same sequence as classic, but it loads scene 2 and uses the
                                // timer slice and watermelon effects.
                                StartCoroutine(timeWait());
                                Instantiate(Resources.Load("fdIn"));
                                Score = 0;
                                timerScore = 0;
                                relaxScore = 0;
                                globalValue.gameIsOver = false;
                                globalValue.trailStopper = true;
                                Destroy(hit.collider.gameObject);
                                classic.GetComponent<Rigidbody>().isKinematic = false;
                                classic.GetComponent<Rigidbody>().AddForce(Vector3.up * 400);
                                relax.GetComponent<Rigidbody>().isKinematic = false;
                                relax.GetComponent<Rigidbody>().AddForce(Vector3.up * 400);

                                GameObject sliceSplash = Instantiate(Resources.Load("Slices/timerSlice")) as GameObject;
                                sliceSplash.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
                                sliceSplash.transform.rotation = hit.collider.gameObject.transform.rotation;
                                sliceSplash.transform.position = hit.collider.gameObject.transform.position;
                                sliceSplash.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                                Destroy(sliceSplash, 2.5f);

                                GameObject splash = Instantiate(Resources.Load("Splash/WatermelonSplash")) as GameObject;
                                splash.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(splash, 2.5f);

                                GameObject shadow = Instantiate(Resources.Load("Shades/WatermelonShade")) as GameObject;
                                shadow.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, 78);
                                Destroy(shadow, 2.5f);
                            }
                            // Same sequence again for relax, loading scene 3 with the apple
                            // effects.
                            if (hit.collider.gameObject.tag == "relax")
                            {
                                h1.SetActive(false);
                                h2.SetActive(false);
                                h3.SetActive(false);
                                globalValue.trailStopper = true;
                                Score = 0;
                                timerScore = 0;
                                relaxScore = 0;
                                globalValue.gameIsOver = false;
                                StartCoroutine(relaxWait());
                                Instantiate(Resources.Load("fdIn"));

                                Destroy(hit.collider.gameObject);
                                // Here the unpicked objects are time and classic.
                                time.GetComponent<Rigidbody>().isKinematic = false;
                                time.GetComponent<Rigidbody>().AddForce(Vector3.up * 400);
                                classic.GetComponent<Rigidbody>().isKinematic = false;
                                classic.GetComponent<Rigidbody>().AddForce(Vector3.up * 400);
                                GameObject sliceSplash = Instantiate(Resources.Load("Slices/Relaxmoving")) as GameObject;
                                sliceSplash.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
                                sliceSplash.transform.rotation = hit.collider.gameObject.transform.rotation;
                                sliceSplash.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(sliceSplash, 2.5f);

                                GameObject splash = Instantiate(Resources.Load("Splash/AppleSplash")) as GameObject;
                                splash.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(splash, 2.5f);

                                GameObject shadow = Instantiate(Resources.Load("Shades/AppleShade")) as GameObject;
                                shadow.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, 78);
                                Destroy(shadow, 2.5f);
                            }
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Started by a click on the menu; it hides the hint whether or not a repeating invoke has
    /// already done so.
    /// </summary>
    IEnumerator handDestroy()
    {
        yield return new WaitForSeconds(2.5f);
        Hand.SetActive(false);
    }



    /// <summary>
    /// Public, so it can be called from outside as well as by the Escape key; from the selection
    /// canvas it shows an ad and reloads the menu scene.
    /// </summary>
    public void backBtn()
    {
        if (SelectionCanvas.activeSelf)
        {
            AdsCotroller.ShowAds();
            SceneManager.LoadScene(0);
        }
    }

    /// <summary>
    /// The canvases switch after 3 s, by which point the 2.5 s slice effects are gone; destWait is
    /// chained so the fade object is turned off 6 s after the cut.
    /// </summary>
    IEnumerator selectionWait()
    {
        yield return new WaitForSeconds(3);
        SelectionCanvas.SetActive(true);
        startCanvas.SetActive(false);
        StartCoroutine(destWait());
    }
    IEnumerator destWait()
    {
        yield return new WaitForSeconds(3);
        fadeinOut.SetActive(false);
    }
    /// <summary>
    /// The three load coroutines differ only in the build index they load.
    /// </summary>
    IEnumerator classicWait()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(1);
    }
    IEnumerator timeWait()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(2);
    }
    IEnumerator relaxWait()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(3);
    }
}
