/*
 * Keeps the score labels of the three play scenes in step with the static scores in cutmanager,
 * and runs the pause menu. Each frame, Update picks the score by scene build index (1, 2 or 3). It
 * shows that score and raises the matching PlayerPrefs best when the score beats it. While
 * dbObject is active, Update shows the controller's doubleInt instead. Pause, Resume, Home and
 * Retry share pauseCount and the static globalValue flags with timeCounter, which sets gameIsOver
 * when time runs out and so keeps Escape from pausing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIManager : MonoBehaviour
{

    public Text ScoreText;
    public Text finalScore;
    public Text bestScore;
    public Text doubleScoreText;
    public GameObject dbObject;
    public GameObject pauseCanvas;

    // Use this for initialization
    int pauseCount;
    /// <summary>
    /// Scores and Time.timeScale are static or global and survive scene loads, so each new scene
    /// starts at zero score and normal speed, even after leaving a paused game.
    /// </summary>
    private void Awake()
    {
        cutmanager.Score = 0;
        cutmanager.timerScore = 0;
        cutmanager.relaxScore = 0;
        Time.timeScale = 1;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // While the double-score display is up, only its counter is refreshed; the score and
            // best labels keep their last values until it closes.
            if (dbObject.activeSelf)
            {
                doubleScoreText.text = FindObjectOfType<Controller>().doubleInt.ToString();
            }
            else
            {
                ScoreText.text = cutmanager.Score.ToString();
                finalScore.text = cutmanager.Score.ToString();
                // GetInt yields 0 for a missing key, so the first positive score becomes the best;
                // a score of 15 against a stored 12 writes 15, and bestScore shows 15.
                if (cutmanager.Score > PlayerPrefs.GetInt("classicScore"))
                {

                    PlayerPrefs.SetInt("classicScore", cutmanager.Score);

                }
                bestScore.text = PlayerPrefs.GetInt("classicScore").ToString();
            }

        }
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (dbObject.activeSelf)
            {
                doubleScoreText.text = FindObjectOfType<timeController>().doubleInt.ToString();
            }
            else
            {
                ScoreText.text = cutmanager.timerScore.ToString();
                finalScore.text = cutmanager.timerScore.ToString();
                if (cutmanager.timerScore > PlayerPrefs.GetInt("timerScore"))
                {

                    PlayerPrefs.SetInt("timerScore", cutmanager.timerScore);

                }
                bestScore.text = PlayerPrefs.GetInt("timerScore").ToString();
            }

        }
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            if (dbObject.activeSelf)
            {
                doubleScoreText.text = FindObjectOfType<timeController>().doubleInt.ToString();
            }
            else
            {
                ScoreText.text = cutmanager.relaxScore.ToString();
                finalScore.text = cutmanager.relaxScore.ToString();
                if (cutmanager.relaxScore > PlayerPrefs.GetInt("relaxScore"))
                {

                    PlayerPrefs.SetInt("relaxScore", cutmanager.relaxScore);

                }
                bestScore.text = PlayerPrefs.GetInt("relaxScore").ToString();
            }

        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (!globalValue.gameIsOver)
            {
                pause();
            }

        }
    }
    public void pause()
    {
        if (!globalValue.gameIsOver)
        {
            // pauseCount counts pauses since the last resume, so the ad only shows on the first
            // one.
            pauseCount++;
            globalValue.trailStopper = true;
            if (pauseCount == 1)
            {
                AdsCotroller.ShowAds();
            }
            pauseCanvas.SetActive(true);
            // A time scale of 0 makes Time.deltaTime zero, which halts the timeCounter countdown
            // and physics until Resume.
            Time.timeScale = 0;

        }
    }
    public void Resume()
    {
        pauseCount = 0;
        globalValue.trailStopper = false;
        pauseCanvas.SetActive(false);
        // Resuming during a freeze effect returns to half speed, not normal speed.
        if (timeController.isFreezy)
        {
            Time.timeScale = 0.5f;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
    public void Home()
    {
        pauseCount = 0;
        globalValue.trailStopper = false;
        SceneManager.LoadScene(0);

    }
    public void Retry()
    {
        pauseCount = 0;
        // LoadScene takes effect after this frame, so the static flags reset below still apply
        // before the reloaded scene runs; gameIsOver must be cleared, or pausing stays blocked.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);


        Time.timeScale = 1;
        downCol.invokeCancel = false;
        globalValue.gameIsOver = false;
        globalValue.trailStopper = false;
    }
    public void gameshare()
    {

    }
    public void gamerate()
    {


    }
    public void moregame1()
    {

    }
}
