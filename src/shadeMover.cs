using System.Collections;
using UnityEngine;

public class shadeMover : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Starts one new coroutine every frame. Each one waits 1.2 real seconds and then moves the
        // object once.
        StartCoroutine(moveWait());
    }

    IEnumerator moveWait() {
        yield return new WaitForSecondsRealtime(1.2f);

        transform.Translate(Vector3.down * Time.deltaTime / 2);
    }
}
