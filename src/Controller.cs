/*
 * Runs the slicing gameplay for one scene. Each frame it reads the primary mouse button, turns the
 * pointer path into a ten-point world-space trail, and casts rays along that trail into layer 10,
 * passing every hit to BlowObject. BlowObject slices fruit, opens a timed double-score window for
 * the 2x pickup, rewards combos of three and four fruits, and on a bomb stops the spawners and
 * sets the global game-over flag. Chained coroutines then show the game-over label, the ads and
 * over screen, and the best-score check, in that order. A 2x pickup is launched from one side of
 * the screen every 10 seconds until spawning is cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Controller : MonoBehaviour
{
    /// <summary>
    /// Number of samples Control takes along each trail segment; more samples catch thinner objects
    /// but cost more raycasts.
    /// </summary>
    public int raycastCount = 10;
    /// <summary>
    /// Set true when a fruit is sliced and never cleared in this class.
    /// </summary>
    public static bool rayDetect = false;
    private bool started;
    private Vector3 start;
    private Vector3 end;
    private Vector2 screenInp;
    private bool fire;
    /// <summary>
    /// Button state of the previous frame; Update compares it with the current state to mark the
    /// press frame and the release frame.
    /// </summary>
    private bool fire_prev = false;
    private bool fire_down;
    private bool fire_up;
    /// <summary>
    /// Trail strength: 1 on press, 0.75 while held, then falling by one per second. Raycasting runs
    /// only above 0.5, so slicing continues for about 0.25 s after release.
    /// </summary>
    public float trial_alpha = 0.0f;
    /// <summary>
    /// Trail points added since the press; up to 9 AddTrailPosition fills the tail, above 9 it
    /// scrolls the array.
    /// </summary>
    private int linePart = 0;
    /// <summary>
    /// Seconds until a point is forced into the trail even without movement.
    /// </summary>
    private float lineTimer;
    /// <summary>
    /// Ten world-space trail points, oldest first; AddTrailPosition and Control index 0 to 9
    /// directly, so those loops fix the size.
    /// </summary>
    public Vector3[] trailPositions = new Vector3[10];
    
    /// <summary>
    /// The two x positions doubleSpawner picks between, one per screen side.
    /// </summary>
    private int[] posInt = new int[2];

    
    public int points;
    public GameObject scrDisplay;
    public GameObject overLable;
    public GameObject DownCol;
    public GameObject pauseCanvas;
    public GameObject overCanvas;
    public GameObject fadeIn;
    public GameObject Cutter;
    public GameObject ImageOfBest;
    public AudioClip comboClip;
    public AudioClip OverClip;
    public bool afterTwoLife = false;

    /// <summary>
    /// Frames since hitDetect went true; Update ends the combo once it passes 40.
    /// </summary>
    private int timeCount = 0;



    [SerializeField] private GameObject blankImage;

    // combo manager.
    private int comboInt = 0;



    /// <summary>
    /// Set by a fruit hit to start the combo frame count in Update; cleared when the window runs
    /// out or the button is released.
    /// </summary>
    public static bool hitDetect;
    [SerializeField] private AudioClip doubleScoreClip;
    [SerializeField] private GameObject doubleCanvas;


    /// <summary>
    /// True from the 2x pickup until dblTextTotal or dbDestroy clears it; a bomb in that span banks
    /// doubleInt once.
    /// </summary>
    public static bool isClassicDouble = false;
    /// <summary>
    /// Copied from doubleCanvas.activeSelf at the top of every Update.
    /// </summary>
    public static bool dbClassicIsEnable = false;
    /// <summary>
    /// Running total for the double window; the coroutines double it, bank it and zero it.
    /// </summary>
    public int doubleInt = 0;
    public GameObject starrs;
    /// <summary>
    /// Lets the game-over clip play only once even if more bombs are hit.
    /// </summary>
    private bool overSoundPlayed = false;

    /// <summary>
    /// Clears the trail stop flag, plays the fade animation and schedules the first 2x pickup 10 s
    /// in, then one every 10 s.
    /// </summary>
    private void Awake()
    {
        globalValue.trailStopper = false;
        fadeInOut();
        hitDetect = false;
        InvokeRepeating("doubleSpawner",10f,10f);
    }
    private void doubleSpawner()
    {
        // After a bomb sets downCol.invokeCancel, or once afterTwoLife is set, nothing spawns; the
        // repeating invoke itself keeps running.
        if(!downCol.invokeCancel && !afterTwoLife)
        {
            GameObject newFruit;
            int dbInt;
            newFruit = Instantiate(Resources.Load("ComboFruits/2x")) as GameObject;
            
            posInt[0] = 12;
            posInt[1] = -12;
                

            // Random.Range with int arguments excludes the upper bound, so dbInt is 0 or 1 and the
            // pickup starts at x = 12 or x = -12.
            dbInt = Random.Range(0, 2);
            newFruit.transform.localPosition = new Vector3(posInt[dbInt], -1.5f, 20);
            Rigidbody rb = newFruit.GetComponent<Rigidbody>();
            // Pushes toward the centre and upward at 45 degrees: from x = 12 the force is (-300,
            // 300, 0).
            if (newFruit.transform.localPosition.x > 0)
            {
                rb.AddForce(new Vector2(-1,1) * 300f);
            }
            else if (newFruit.transform.localPosition.x < 0)
            {
                rb.AddForce(new Vector2(1, 1)*300f);
            }
        }
        
    }

    /// <summary>
    /// Runs the fadeIn animator for 3 seconds, then disables it.
    /// </summary>
    void fadeInOut()
    {
        fadeIn.GetComponent<Animator>().enabled = true;
        StartCoroutine(fadeOutWait());
    }
    IEnumerator fadeOutWait()
    {
        yield return new WaitForSeconds(3f);
        fadeIn.GetComponent<Animator>().enabled = false;
        
    }
    private void Update()
    {
        // These run before the pause check, so the blank image and the flag follow the double
        // canvas even while paused or after game over.
        if(doubleCanvas.activeSelf) blankImage.SetActive(true);
        else blankImage.SetActive(false);

        if(doubleCanvas.activeSelf) dbClassicIsEnable = true;
        else dbClassicIsEnable = false;

        // Input, combo timing and slicing stop while the pause canvas is shown or once the game is
        // over.
        if (!pauseCanvas.activeSelf && !globalValue.gameIsOver)
        {
            //combo check's.
            if (hitDetect)
            {
                timeCount++;
            }
            // Counting is per frame, not per second: 40 frames is about 0.67 s at 60 fps, and both
            // combo windows last longer in time at lower frame rates.
            if(timeCount > 40)
            {
                hitDetect = false;
                
                timeCount = 0;
                comboInt = 0;
            }
            // Releasing the button ends the combo at once.
            if (Input.GetMouseButtonUp(0))
            {
                hitDetect = false;
                timeCount = 0;
                comboInt = 0;
            }

            Vector2 screenPos;
            // Maps the pointer to -1..1 with y flipped and clamps it; the following lines map it
            // back to pixels and undo the flip, so the round trip clamps the pointer to the
            // screen. On an 800-wide screen, x = 900 gives (900-400)/800*2 = 1.25, clamped to 1,
            // back to (1+1)*0.5*800 = 800.
            screenPos.x = Mathf.Clamp((Input.mousePosition.x - Screen.width / 2) / Screen.width * 2, -1, 1);
            screenPos.y = Mathf.Clamp(-(Input.mousePosition.y - Screen.height / 2) / Screen.height * 2, -1, 1);
            screenInp = screenPos;
            screenInp.x = (screenInp.x + 1) * 0.5f;
            screenInp.y = (-screenInp.y + 1) * 0.5f;
            screenInp.x *= Screen.width;
            screenInp.y *= Screen.height;
            fire_down = false;
            fire_up = false;
            fire = Input.GetMouseButton(0);
            // fire_down and fire_up are true only on the one frame where the button state changes.
            if (fire && !fire_prev)
            {
                fire_down = true;
            }

            if (!fire && fire_prev)
            {
                fire_up = true;
            }

            fire_prev = fire;
            // Control runs before the alpha decay, so on the press frame it sees the full value.
            Control();
            //if trial alpha positive lose it slowly.
            if (trial_alpha > 0.0f) trial_alpha -= Time.deltaTime;
        }
        
    }
    /// <summary>
    /// Handles one ray hit. Control can call it many times a frame on the same object, so each
    /// effect is guarded by the object's loopOnce flag, which is cleared after first use.
    /// </summary>
    void BlowObject(RaycastHit hit)
    {
        {
            // Compared at the end so that combo rewards fire only on the hit that raised the
            // count.
            int comboBefore = comboInt;
            if (hit.collider != null)
            {
                if (hit.collider.gameObject.tag == "2xScore")
                {
                    if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce == true)
                    {
                        soundManager.soundFX(doubleScoreClip);
                        // Starts the timed window: dblTextTotal runs at 5 s, dbOverWait at 6 s and
                        // dbDestroy at 7 s.
                        isClassicDouble = true;
                        doubleCanvas.SetActive(true);
                        GameObject particleD = Instantiate(Resources.Load("ComboFruits/powerParticle")) as GameObject;
                        particleD.transform.localPosition = hit.collider.gameObject.transform.position;
                        Destroy(particleD, 3);
                        StartCoroutine(dbOverWait());
                        StartCoroutine(dblTextTotal());
                        StartCoroutine(dbDestroy());
                        hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;
                    }
                }
                // A bomb is made kinematic and kept, to be removed 1.8 s later below; every other
                // hit object is destroyed. Destroy defers removal to the end of the frame, so the
                // checks below can still read the object.
                if (hit.collider.gameObject.tag == "bomb")
                {
                    hit.collider.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                }
                else
                {
                    Destroy(hit.collider.gameObject);
                }
                // Sliceable fruit are objects whose tag equals their name; the same name selects
                // the Slices, Splash and Shades prefabs.
                if (hit.collider.gameObject.tag == hit.collider.gameObject.name)
                {
                    if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce == true)
                    {
                        hitDetect = true;
                        rayDetect = true;
                        if(!dbClassicIsEnable) scrDisplay.GetComponent<Animator>().SetTrigger("once");
                        // Disabling the capsule collider stops later rays from hitting this fruit.
                        hit.collider.gameObject.GetComponent<CapsuleCollider>().enabled = false;
                        GameObject slice = Instantiate(Resources.Load("Slices/" + hit.collider.gameObject.name + "Slice")) as GameObject;
                        slice.transform.rotation = hit.collider.gameObject.transform.rotation;
                        slice.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(slice, 2.5f);
                        GameObject splash = Instantiate(Resources.Load("Splash/" + hit.collider.gameObject.name + "Splash")) as GameObject;
                        splash.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(splash, 2.5f);
                        GameObject shade = Instantiate(Resources.Load("Shades/" + hit.collider.gameObject.name + "Shade")) as GameObject;
                        // The shade is placed at z = 30 instead of at the fruit's depth.
                        shade.transform.position = new Vector3(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.y, 30);
                        Destroy(shade, 2.5f);
                        comboInt++;
                        
                        
                        
                        hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;
                    }
                    
                }
                if (hit.collider.gameObject.tag == "bomb")
                {

                    if (hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce == true)
                    {
                        // Setting this static flag also stops doubleSpawner; the spawners' invokes
                        // are cancelled and the lower collider is disabled.
                        downCol.invokeCancel = true;
                        FindObjectOfType<fruitSpawner>().CancelInvoke();
                        FindObjectOfType<bombSpawner>().CancelInvoke();
                        DownCol.GetComponent<BoxCollider>().enabled = false;
                        // Starts the game-over chain: the label at 2 s, the ads and over screen at
                        // 5 s, and the best check at 5.2 s.
                        StartCoroutine(lableWait());
                        GameObject obj = Instantiate(Resources.Load("Bomb/ExplodeAnim")) as GameObject;
                        obj.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(obj, 4.5f);
                        if(overSoundPlayed == false)
                        {
                            soundManager.soundFX(OverClip);
                            overSoundPlayed = true;
                        }
                        if (globalValue.isVibrate)
                        {
                            Handheld.Vibrate();
                        }
                        
                        globalValue.trailStopper = true;
                        // With gameIsOver set, Update stops reading input, so no further slicing
                        // happens.
                        globalValue.gameIsOver = true;
                        FindObjectOfType<camManager>().shakeDuration = 1.5f;
                        Destroy(hit.collider.gameObject, 1.8f);
                        hit.collider.gameObject.GetComponent<fruitBehave>().loopOnce = false;
                        // If the double window is open, the undoubled running total is added once
                        // and the canvas hidden, so dblTextTotal then adds nothing.
                        if (doubleCanvas.activeSelf)
                        {
                            if (isClassicDouble) cutmanager.Score += doubleInt;
                            doubleCanvas.SetActive(false);
                        }
                        
                    }
                    
                }
                // timeCount only restarts on a reset, not on each hit, so a combo bonus counts
                // only while timeCount is still below 10, and only on the hit that counted a
                // fruit: a bomb or pickup stays hittable by every ray of the frame.
                if(timeCount < 10 && comboInt != comboBefore)
                {
                    // Example: hits 1 and 2 give nothing; hit 3 gives +5 and "goodJob"; hit 4
                    // gives +10 and "perfect" and removes goodJob; hit 5 gives nothing; hit 6
                    // resets comboInt to 0.
                    if (comboInt == 3)
                    {
                        cutmanager.Score += 5;
                        GameObject obj = Instantiate(Resources.Load("goodJob")) as GameObject;
                        obj.transform.position = hit.collider.gameObject.transform.position;
                        Destroy(obj, 1.5f*2);
                        

                        
                        

                        // Reading .material yields an instance whose name ends in " (Instance)".
                        // The trail's material picks the star colour, and if no name matches, no
                        // star appears but the sound still plays.
                        if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial (Instance)")
                        {
                            
                            GameObject obj2 = Instantiate(Resources.Load("Stars/pinkStar")) as GameObject;
                            obj2.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(obj2, 1.5f * 2);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 1 (Instance)")
                        {
                            GameObject obj2 = Instantiate(Resources.Load("Stars/purpleStar")) as GameObject;
                            obj2.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(obj2, 1.5f * 2);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 2 (Instance)")
                        {
                            GameObject obj2 = Instantiate(Resources.Load("Stars/greenStar")) as GameObject;
                            obj2.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(obj2, 1.5f * 2);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 3 (Instance)")
                        {
                            GameObject obj2 = Instantiate(Resources.Load("Stars/blueStar")) as GameObject;
                            obj2.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(obj2, 1.5f * 2);
                        }
                        else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 4 (Instance)")
                        {
                            GameObject obj2 = Instantiate(Resources.Load("Stars/redStar")) as GameObject;
                            obj2.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(obj2, 1.5f * 2);
                        }
                        soundManager.soundFX(comboClip);
                    }
                    else
                    {
                        // Any later combo hit removes the "goodJob" popup left by hit 3.
                        GameObject search = GameObject.Find("goodJob(Clone)");
                        if (search != null) Destroy(search);
                        if (comboInt == 4)
                        {
                            cutmanager.Score += 10;
                            GameObject obj = Instantiate(Resources.Load("perfect")) as GameObject;
                            obj.transform.position = hit.collider.gameObject.transform.position;
                            Destroy(obj, 1.5f * 2);

                            if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial (Instance)")
                            {
                                GameObject obj2 = Instantiate(Resources.Load("Stars/pinkStar")) as GameObject;
                                obj2.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(obj2, 1.5f * 2);
                            }
                            else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 1 (Instance)")
                            {
                                GameObject obj2 = Instantiate(Resources.Load("Stars/purpleStar")) as GameObject;
                                obj2.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(obj2, 1.5f * 2);
                            }
                            else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 2 (Instance)")
                            {
                                GameObject obj2 = Instantiate(Resources.Load("Stars/greenStar")) as GameObject;
                                obj2.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(obj2, 1.5f * 2);
                            }
                            else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 3 (Instance)")
                            {
                                GameObject obj2 = Instantiate(Resources.Load("Stars/blueStar")) as GameObject;
                                obj2.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(obj2, 1.5f * 2);
                            }
                            else if (Cutter.GetComponent<TrailRenderer>().material.name == "trailMaterial 4 (Instance)")
                            {
                                GameObject obj2 = Instantiate(Resources.Load("Stars/redStar")) as GameObject;
                                obj2.transform.position = hit.collider.gameObject.transform.position;
                                Destroy(obj2, 1.5f * 2);
                            }
                            soundManager.soundFX(comboClip);
                        }
                    }
                    if (comboInt > 5) comboInt = 0;

                }
                

            }
        }
    }
    /// <summary>
    /// At 6 s plays the closing animation on the double canvas's second child and clears
    /// dbClassicIsEnable; Update sets the flag again from the canvas while it is still shown.
    /// </summary>
    IEnumerator dbOverWait()
    {
        yield return new WaitForSeconds(6f);
        if (doubleCanvas != null)
        {
            doubleCanvas.transform.GetChild(1).GetComponent<Animator>().SetTrigger("lastAnim");
        }
        dbClassicIsEnable = false;
    }
    /// <summary>
    /// At 5 s the current doubleInt is doubled and added, so 12 becomes 24 added to Score, unless
    /// a game over has banked it and hidden the canvas. Clearing isClassicDouble marks it banked.
    /// </summary>
    IEnumerator dblTextTotal()
    {
        yield return new WaitForSeconds(5f);
        doubleInt *= 2;
        if (doubleCanvas.activeSelf) cutmanager.Score += doubleInt;
        isClassicDouble = false;
        starrs.SetActive(true);
        
    }
    /// <summary>
    /// At 7 s closes the window: the canvas is hidden and doubleInt is zeroed for the next pickup.
    /// </summary>
    IEnumerator dbDestroy()
    {
        yield return new WaitForSeconds(7f);
        isClassicDouble = false;
        doubleCanvas.SetActive(false);
        doubleInt = 0;
    }
    IEnumerator lableWait()
    {
        yield return new WaitForSeconds(2f);
        overLable.SetActive(true);
        StartCoroutine(overWait());
        
    }
    /// <summary>
    /// overWaitCount makes ShowAds run only the first time this instance reaches this point.
    /// </summary>
    IEnumerator overWait()
    {
        yield return new WaitForSeconds(3f);
        overWaitCount++;
        if(overWaitCount == 1)
        {
            AdsCotroller.ShowAds();
        }
        overCanvas.SetActive(true);
        StartCoroutine(bestManager());
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is missing, so a first game always shows the best
    /// image, and equalling the stored score counts too. cheered keeps the cheer prefabs from
    /// spawning twice.
    /// </summary>
    IEnumerator bestManager()
    {
        yield return new WaitForSeconds(0.2f);
        if(cutmanager.Score >= PlayerPrefs.GetInt("classicScore")) 
        {
            ImageOfBest.SetActive(true);
            if (cheered == false)
            {
                Instantiate(Resources.Load("leftCheer"));
                Instantiate(Resources.Load("rightCheer"));
                cheered = true;
            }
        }
    }
    /// <summary>
    /// Writes the world point for the current pointer, 10 units from the camera. Until ten points
    /// exist, it writes that point into every slot from linePart to 9, so unused segments have zero
    /// length: with linePart = 3, slots 3 to 9 all get the new point. After that, it shifts all
    /// points one slot left and puts the new one in slot 9.
    /// </summary>
    private void AddTrailPosition()
    {
        if (linePart > 9)
        {
            for (int t = 0; t <= 8; t++)
            {
                trailPositions[t] = trailPositions[t + 1];
                trailPositions[9] = Camera.main.ScreenToWorldPoint(new Vector3(start.x, start.y, 10f));
            }
        }
        else
        {
            for (int i = linePart; i <= 9; i++)
            {
                trailPositions[i] = Camera.main.ScreenToWorldPoint(new Vector3(start.x, start.y, 10f));
            }
        }
    }
    private void Control()
    {
        // A press resets the trail so that all ten points sit at the press position.
        if (fire_down)
        {
            trial_alpha = 1.0f;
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
            // end still holds the previous frame's pointer, so a point is added only when the
            // pointer moved more than 0.1 world units since that frame.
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
            for (int t = 0; t < 9; t++)
            {
                for (int z = 0; z < raycastCount; z++)
                {
                    // Each segment between neighbouring trail points is sampled at z/raycastCount
                    // for z = 0..raycastCount-1, so its far end is covered by the next segment's
                    // first sample. With raycastCount = 10 this is 9 × 10 = 90 rays per frame.
                    Ray ray = Camera.main.ScreenPointToRay(Vector3.Lerp(Camera.main.WorldToScreenPoint(trailPositions[t]), Camera.main.WorldToScreenPoint(trailPositions[t + 1]), z * 1f / raycastCount));
                    Debug.DrawLine(ray.origin, ray.direction * 10f, Color.green, 1.000f);
                    RaycastHit hit;
                    // Only layer 10 is tested, up to 100 units away.
                    if (Physics.Raycast(ray, out hit, 100.0f, (1 << 10)))
                    {

                        BlowObject(hit);
                    }
                }
            }
        }

        if (trial_alpha == 0.0f)
        {
            linePart = 0;
        }
        // While the pointer rests, or after release, this forces a point roughly every frame once
        // 0.25 s has passed, so within about ten frames all points collapse onto the last position
        // and the trail has no length.
        lineTimer -= Time.deltaTime;
        if (lineTimer <= 0)
        {
            AddTrailPosition();
            linePart++;
            lineTimer = 0.01f;
        }
        // After release, started stays false, so only a new press turns the held branch back on.
        if (fire_up && started)
        {
            started = false;
        }

    }
    /// <summary>
    /// Set once the cheer prefabs have been spawned by bestManager.
    /// </summary>
    private bool cheered;


    

    /// <summary>
    /// Number of times overWait has finished waiting in this instance.
    /// </summary>
    int overWaitCount = 0;



}
