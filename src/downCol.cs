using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kill zone below the screen. Each fruit that falls into it costs one of three lives, and the
/// third ends the game.
/// </summary>
public class downCol : MonoBehaviour
{
    public GameObject health1;
    public GameObject health2;
    public GameObject health3;

    public GameObject gameOverIcon;
    public GameObject overCanvas;
    public GameObject ImageOfBest;

    int colOccure;

    public AudioClip looseClip;
    public AudioClip OverClip;
    bool overSoundPlayed;


    public static bool invokeCancel = false;
    public GameObject doubleCanvas;
    int overWaitCount;

    // Start is called before the first frame update
    void Start()
    {
        cheered = false;
        Time.timeScale = 1;
        globalValue.gameIsOver = false;
        overSoundPlayed = false;
    }
    bool cheered;

    // Update is called once per frame
    void Update()
    {
        // Runs every frame while the life icon still exists. Destroy is delayed 1.5 s so its
        // animation can play first.
        if (colOccure == 1)
        {
            if (health1 != null)
            {
                health1.GetComponent<Animator>().enabled = true;
                Destroy(health1, 1.5f);
            }
        }
        if (colOccure == 2)
        {
            if (health2 != null)
            {
                FindObjectOfType<Controller>().afterTwoLife = true;
                health2.GetComponent<Animator>().enabled = true;
                Destroy(health2, 1.5f);
            }
        }
        if (colOccure >= 3)
        {
            if (health3 != null)
            {
                health3.GetComponent<Animator>().enabled = true;
                Destroy(health3, 1.5f);
                GetComponent<BoxCollider>().enabled = false;
                gameOverIcon.SetActive(true);

                // These static flags stop both spawners and the blade.
                invokeCancel = true;
                globalValue.gameIsOver = true;
                globalValue.trailStopper = true;
                // Started once per frame until health3 is destroyed, so several runs overlap. The
                // overWaitCount, overSoundPlayed and cheered guards make the ad, sound and cheers
                // happen only once.
                StartCoroutine(overWait());
                if (!overSoundPlayed)
                {
                    soundManager.soundFX(OverClip);
                    overSoundPlayed = true;
                }
                // A pending double bonus is added to the score at game over, unless the 5 s
                // timeline has added it. Hiding the canvas keeps the timeline from adding it again.
                if (doubleCanvas.activeSelf)
                {
                    if (Controller.isClassicDouble) cutmanager.Score += FindObjectOfType<Controller>().doubleInt;
                    doubleCanvas.SetActive(false);
                }
            }
        }
    }

    IEnumerator overWait()
    {
        yield return new WaitForSeconds(1.5f);
        overWaitCount++;
        if (overWaitCount == 1)
        {
            AdsCotroller.ShowAds();
        }


        overCanvas.SetActive(true);
        StartCoroutine(bestManager());
    }
    IEnumerator bestManager()
    {
        yield return new WaitForSeconds(0.2f);
        // GetInt returns 0 when no best is stored, so the first game always shows as best. A tie
        // also counts.
        if (cutmanager.Score >= PlayerPrefs.GetInt("classicScore"))
        {
            ImageOfBest.SetActive(true);
            if (!cheered)
            {
                Instantiate(Resources.Load("leftCheer"));
                Instantiate(Resources.Load("rightCheer"));
                cheered = true;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only objects whose name equals their tag count. Bonus items keep Unity's "(Clone)"
        // suffix, so they never match and cost no life.
        if (other.gameObject.tag == other.gameObject.name)
        {
            colOccure++;
            soundManager.soundFX(looseClip);
            GameObject cross = Instantiate(Resources.Load("cross")) as GameObject;
            cross.transform.name = "cross";
            cross.transform.position = new Vector3(other.transform.position.x, (-3.4f), other.transform.position.z);
            Destroy(cross, 3.5f);
        }
    }
}
