/*
 * Each spawner object, once enabled, throws a random fruit every 0.3 to 0.6 s while the game is
 * not over, and switches itself off when downCol reports that the last life is lost. The object's
 * name decides the throw: PS1 throws up and left, PS2 up and right, and any other name leaves the
 * fruit unpushed at its prefab position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class frenzyFruitSpawner : MonoBehaviour
{

    public GameObject[] fruits;
    public AudioClip spawnClip;
    float force;
    float torque;
    private void OnEnable()
    {
        Time.timeScale = 1;
        StartCoroutine(spawnObjs());
    }
    IEnumerator spawnObjs()
    {
        while (true)
        {
            float delay = Random.Range(0.3f, 0.6f);
            yield return new WaitForSeconds(delay);
            if (!globalValue.gameIsOver)
            {
                soundManager.soundFX(spawnClip);
                int i = Random.Range(0, fruits.Length);
                GameObject fruit = Instantiate(fruits[i]);


                if (gameObject.name == "PS1")
                {
                    fruit.transform.localPosition = transform.localPosition;
                    // Force runs from 400 to 600; at 500 the push is (-250, 250, 0). The torque is
                    // an int from 50 to 89.
                    force = Random.Range(4f, 6.0f) * 100f;
                    Rigidbody rb = fruit.GetComponent<Rigidbody>();
                    rb.AddForce(new Vector3(-0.5f, 0.5f, 0) * force);
                    torque = Random.Range(50, 90);
                    rb.AddTorque(torque, torque, torque);
                }
                else if (gameObject.name == "PS2")
                {
                    fruit.transform.localPosition = transform.localPosition;
                    force = Random.Range(4f, 6.0f) * 100f;
                    Rigidbody rb = fruit.GetComponent<Rigidbody>();
                    rb.AddForce(new Vector3(0.5f, 0.5f, 0) * force);
                    torque = Random.Range(50, 90);
                    rb.AddTorque(torque, torque, torque);
                }
                fruit.layer = 10;
            }
        }
    }

    private void Update()
    {
        if (downCol.invokeCancel)
        {
            // Deactivating the object also stops the spawn coroutine.
            gameObject.SetActive(false);
        }
    }
}
