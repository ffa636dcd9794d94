/*
 * Throws a random fruit from below the screen every 0.1 to 1 s, at an x from -6.5 to 6.5, y -6 and
 * depth 10 to 30, and leaves fruitBehave to push it toward the centre. In build scene 1 it stops
 * spawning once downCol.invokeCancel is set; in other scenes it keeps going for as long as the
 * frenzyy object exists. Once invokeCancel is true, the spawner deactivates itself, which ends the
 * loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class fruitSpawner : MonoBehaviour
{
    public GameObject[] fruits;
    public GameObject frenzyy;
    public AudioClip spawnClip;

    private void Start()
    {
        // invokeCancel is static and stays true after a lost game; Start resets it before the
        // first spawn, which waits at least 0.1 s, and before the first Update can read it.
        downCol.invokeCancel = false;
    }

    private void OnEnable()
    {
        Time.timeScale = 1;
        StartCoroutine(spawnObjs());
    }


    IEnumerator spawnObjs()
    {
        while (true)
        {
            float delay = Random.Range(0.1f, 1.0f);
            yield return new WaitForSeconds(delay);
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                if (!downCol.invokeCancel)
                {
                    soundManager.soundFX(spawnClip);
                    int i = Random.Range(0, fruits.Length);
                    GameObject fruit = Instantiate(fruits[i]);
                    float xPos = Random.Range(-6.5f, 6.5f);
                    float zPos = Random.Range(10f, 30f);
                    fruit.transform.localPosition = new Vector3(xPos, -6f, zPos);
                    fruit.layer = 10;
                }

            }
            else
            {
                if (frenzyy != null)
                {
                    soundManager.soundFX(spawnClip);

                    int i = Random.Range(0, fruits.Length);
                    GameObject fruit = Instantiate(fruits[i]);
                    float xPos = Random.Range(-6.5f, 6.5f);
                    float zPos = Random.Range(10f, 30f);
                    fruit.transform.localPosition = new Vector3(xPos, -6f, zPos);
                    fruit.layer = 10;
                }
            }


        }
    }

    private void Update()
    {
        if (downCol.invokeCancel)
        {
            gameObject.SetActive(false);
            CancelInvoke();
        }
    }
}
