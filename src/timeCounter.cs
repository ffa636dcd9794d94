/*
 * Counts down the timer for the timed scenes (build index 2 from 60 seconds, build index 3 from
 * 120), shows it as minutes and seconds, and ends the game at zero. While stop is false, Update
 * subtracts frame time and launches a freezer fruit the first time the label reads each of five
 * marks. At zero it hides the effect canvases, stops the fruit spawner and sets the globalValue
 * flags that end play. Ending starts a chain of coroutines that shows the over label, then the ad
 * and over canvas, then the best-score badge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class timeCounter : MonoBehaviour
{

    /// <summary>
    /// True until startTimer runs, and set again once the game is over or the time is spent; while
    /// it is true, Update only redraws the label.
    /// </summary>
    public bool stop = true;
    public float timeLeft;
    float minutes, seconds;

    public Text text;
    public GameObject overCanvas;
    public GameObject overLable;
    public GameObject ImageOfBest;
    public GameObject timeText;
    public AudioClip overClip;


    [SerializeField] GameObject frenzyCan;
    [SerializeField] GameObject freezyCan;
    [SerializeField] GameObject doubleCan;

    /// <summary>
    /// Each flag lets its mark spawn only one freezer, since the label shows the same text for many
    /// frames.
    /// </summary>
    bool oneLoop;
    bool twoLoop;
    bool threeLoop;
    bool fourLoop;
    bool fiveLoop;
    bool overSoundPlayed;
    bool cheered;
    int[] posInt=new int[2];
    // Use this for initialization
    void Start()
    {
        cheered = false;
        Scene scene = SceneManager.GetActiveScene();
        if (scene.buildIndex == 2)
        {
            startTimer(60);
        }

        if (scene.buildIndex == 3)
        {
            startTimer(120);
        }
    }

    //Timer starter
    public void startTimer(float from)
    {
        stop = false;
        timeLeft = from;
        // Calling Update directly computes minutes and seconds now; the label is written before
        // they are computed, so it shows them from the next frame on.
        Update();
        StartCoroutine(updateCoroutine());
    }

    // Update is called once per frame
    void Update()
    {
        // Timer main text
        text.text = string.Format("{00:00} : {1:00}", minutes, seconds);

        //if game is over
        if (globalValue.gameIsOver)
        {
            stop = true;
        }
        //if paused make stop
        if (stop)
        {
            return;
        }
        //deduct time from timeleft
        timeLeft -= Time.deltaTime;
        //formula for minutes and seconds
        minutes = Mathf.Floor(timeLeft / 60);
        seconds = (timeLeft % 60);

        // The modulo keeps the fraction: 119.7 gives 59.7, which the 00 format would round to 60,
        // so clamping keeps the label at 01 : 59.
        if (seconds > 59)
        {
            seconds = 59;
        }
        //if timer is finished
        if (minutes < 0)
        {
            // Once timeLeft is below zero, Floor gives -1 minutes, so the label is pinned at 00 :
            // 00.
            stop = true;
            minutes = 0;
            seconds = 0;
        }

        if (timeLeft <= 6)
        {
            // From six seconds left, the trigger is set every frame and the warning AudioSource is
            // switched on.
            timeText.GetComponent<Animator>().SetTrigger("timeAnim");
            timeText.GetComponent<AudioSource>().enabled = true;
        }

        //if timeleft is zero
        if (timeLeft <= 0)
        {
            if (frenzyCan.activeSelf)
            {
                frenzyCan.SetActive(false);
            }

            if (freezyCan.activeSelf)
            {
                freezyCan.SetActive(false);
            }
            if (doubleCan.activeSelf)
            {
                doubleCan.SetActive(false);
            }
            // During a frenzy the spawner is inactive and is not found.
            FindObjectOfType<fruitSpawner>()?.CancelInvoke();
            timeText.GetComponent<Animator>().enabled = false;
            if (!overSoundPlayed)
            {
                soundManager.soundFX(overClip);
                overSoundPlayed = true;
            }

            StartCoroutine(lableWait());
            downCol.invokeCancel = true;
            globalValue.trailStopper = true;
            // Setting gameIsOver makes the next Update set stop and return early, so this block
            // normally runs once.
            globalValue.gameIsOver = true;

        }
        //if text is equal freezy objects spawn
        if (text.text == "01 : 40" && !oneLoop)
        {
            freezySpawner();
            oneLoop = true;
        }

        if (text.text == "01 : 10" && !twoLoop)
        {
            freezySpawner();
            twoLoop = true;
        }

        if (text.text == "00 : 40" && !threeLoop)
        {
            freezySpawner();
            threeLoop = true;
        }

        if (text.text == "00 : 25" && !fourLoop)
        {
            freezySpawner();
            fourLoop = true;
        }

        if (text.text == "00 : 10" && !fiveLoop)
        {
            freezySpawner();
            fiveLoop = true;
        }
    }

    void freezySpawner()
    {
        if (!globalValue.gameIsOver)
        {
            GameObject item = Instantiate(Resources.Load("ComboFruits/freezer")) as GameObject;
            posInt[0] = 12;
            posInt[1] = -12;
            // Random.Range with int bounds excludes the upper bound, so y is 0 or 1, and the item
            // starts at x 12 or -12.
            int y=Random.Range(0, 2);
            item.transform.localPosition = new Vector3(posInt[y],-1.5f, 20);
            Rigidbody rb = item.GetComponent<Rigidbody>();
            // The push goes up and toward the centre: from x 12 the force is (-300, 300), and from
            // -12 it is (300, 300).
            if (item.transform.localPosition.x > 0)
                rb.AddForce(new Vector2(-1, 1) * 300);
            else if (item.transform.localPosition.x < 0)
                rb.AddForce(new Vector2(1, 1) * 300);
        }

    }

    IEnumerator lableWait()
    {
        // In scaled time, the chain waits 1.5 seconds before the over label, 2 more before the ad
        // and over canvas, and 0.2 more before the best check.
        yield return new WaitForSeconds(1.5f);
        overLable.SetActive(true);
        StartCoroutine(overWait());
    }
    IEnumerator overWait()
    {
        yield return new WaitForSeconds(2f);
        AdsCotroller.ShowAds();
        overCanvas.SetActive(true);
        StartCoroutine(bestManager());
    }
    IEnumerator bestManager()
    {
        yield return new WaitForSeconds(0.2f);
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            // UIManager.Update already writes a beaten score into PlayerPrefs, so a new best
            // compares equal here, hence >= rather than >.
            if (cutmanager.timerScore >= PlayerPrefs.GetInt("timerScore"))
            {
                ImageOfBest.SetActive(true);
                if (!cheered)
                {
                    Instantiate(Resources.Load("leftCheer"));
                    Instantiate(Resources.Load("rightCheer"));
                    cheered = true;
                }


            }
            else
            {
                ImageOfBest.SetActive(false);
            }
        }

        else if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            if (cutmanager.relaxScore >= PlayerPrefs.GetInt("relaxScore"))
            {
                ImageOfBest.SetActive(true);
                // cheered allows only one pair of cheer effects per timeCounter.
                if (!cheered)
                {
                    Instantiate(Resources.Load("leftCheer"));
                    Instantiate(Resources.Load("rightCheer"));
                    cheered = true;
                }

            }
            else
            {
                ImageOfBest.SetActive(false);
            }
        }
    }
    IEnumerator updateCoroutine()
    {
        while (!stop)
            yield return new WaitForSeconds(0.2f);
    }
}
