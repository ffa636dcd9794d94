/*
 * Three seconds after start, spawns one freezer prefab at x 12 or -12 (picked at random), height
 * -1.5 and depth 20, and throws it up and toward the centre. For example, at x 12 the force is
 * (-1, 1) × 300 = (-300, 300, 0).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class freezyByFrenzy : MonoBehaviour
{
    int[] posInt = new int[2];


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(freezerSpawner());
    }

    IEnumerator freezerSpawner()
    {
        yield return new WaitForSeconds(3);
        GameObject freezer = Instantiate(Resources.Load("ComboFruits/freezer")) as GameObject;
        posInt[0] = 12;
        posInt[1] = (-12);
        int rndom = Random.Range(0, 2);
        freezer.transform.localPosition = new Vector3(posInt[rndom], -1.5f, 20f);
        Rigidbody rb = freezer.GetComponent<Rigidbody>();
        if (freezer.transform.localPosition.x > 0)
        {
            rb.AddForce(new Vector2(-1.0f, 1f) * 300f);
        }
        else if (freezer.transform.localPosition.x < 0)
        {
            rb.AddForce(new Vector2(1.0f, 1f) * 300f);
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
