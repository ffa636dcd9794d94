/*
 * Scores a slice as each cut piece appears, then launches the piece. Awake adds a point for build
 * index 1, 2 or 3 when that mode's ray flag is set, or raises doubleInt while double mode is on,
 * and sets the volume from the music setting. Start keeps the body kinematic for 0.1 s, then
 * pushes it up-right or up-left by tag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class sliceManager : MonoBehaviour {
    private Rigidbody rb;
    private float forceValue = 300f;
    private float torqueValue;
    private Color c;
    private Scene scn;
    private AudioSource aSource;

    // Use this for initialization
    private void Awake() {
        aSource = GetComponent<AudioSource>();

        scn = SceneManager.GetActiveScene();

        // Outside double mode the ray flag is cleared, so only the first piece created after a
        // detection scores. In double mode the flag stays set, and each piece raises doubleInt.
        if (scn.buildIndex == 1 && Controller.rayDetect) {

            if (Controller.dbClassicIsEnable) {
                FindObjectOfType<Controller>().doubleInt++;

            }
            else {
                cutmanager.Score++;

                Controller.rayDetect = false;
            }


        }
        if (scn.buildIndex == 2 && timeController.TimerRayDetect) {

            if (timeController.dbIsEnable) {

                FindObjectOfType<timeController>().doubleInt += 1;
            }
            else {

                cutmanager.timerScore++;

                timeController.TimerRayDetect = false;
            }

        }
        if (scn.buildIndex == 3 && timeController.relaxRayDetect) {

            if (timeController.dbIsEnable) {

                FindObjectOfType<timeController>().doubleInt += 1;
            }
            else {
                cutmanager.relaxScore++;

                timeController.relaxRayDetect = false;
            }


        }

        if (globalValue.isMusic) {

            aSource.volume = 1;
        }
        else {

            aSource.volume = 0;
        }
    }

    void Start() {
        // The int overload excludes its maximum, so force is 50 to 349 and torque is 0 to 249.
        forceValue = Random.Range(50, 350);
        rb = GetComponent<Rigidbody>();

        torqueValue = Random.Range(0, 250);

        rb.isKinematic = true;

        StartCoroutine(sliceWait());
    }

    IEnumerator sliceWait() {

        yield return new WaitForSecondsRealtime(0.1f);

        rb.isKinematic = false;

        // Tags other than "1" and "2" get no force or torque.
        if (gameObject.tag == "1") {
            rb.AddTorque(torqueValue, torqueValue, torqueValue);

            rb.AddForce(new Vector2(1, 1) * forceValue);
        }
        else if (gameObject.tag == "2") {

            rb.AddTorque(torqueValue, torqueValue, torqueValue);

            rb.AddForce(new Vector2(-1, 1) * forceValue);
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
