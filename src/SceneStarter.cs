/*
 * Runs a timed scene opening: the fade animator plays for three seconds, after six seconds the
 * gameplay objects are switched on, and the starter object removes itself at 6.5 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneStarter : MonoBehaviour {
    [SerializeField] GameObject fruitSpawn;
    [SerializeField] GameObject timeControl;
    [SerializeField] GameObject controllr;
    [SerializeField] GameObject fadeIn;

    void Start() {
        // This delay must stay above the six-second wait in starter, because coroutines stop when
        // their object is destroyed.
        Destroy(gameObject, 6.5f);

        fadeInOut();

        StartCoroutine(starter());
    }

    void fadeInOut() {
        fadeIn.GetComponent<Animator>().enabled = true;
        StartCoroutine(fadeOutWait());
    }

    IEnumerator fadeOutWait() {
        yield return new WaitForSeconds(3f);

        fadeIn.GetComponent<Animator>().enabled = false;
    }

    IEnumerator starter() {
        yield return new WaitForSeconds(6f);

        fruitSpawn.SetActive(true);
        controllr.SetActive(true);

        // Build index 1 never gets the time control object.
        if (SceneManager.GetActiveScene().buildIndex != 1)
        timeControl.SetActive(true);
    }
}
