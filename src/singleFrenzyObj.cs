/*
 * Removes this object during Awake when the timer text reads "00 : 06" through "00 : 01", when an
 * instance is already registered, or when timeController.isFrenzy is set. Otherwise Start
 * registers it as the instance.
 */
using UnityEngine;

public class singleFrenzyObj : MonoBehaviour {
    public static singleFrenzyObj instance;

    //Use this for initialization
    void Awake() {
        if (FindObjectOfType<timeCounter>().text.text == "00 : 06" || FindObjectOfType<timeCounter>().text.text == "00 : 05") {

            Destroy(gameObject);
        }

        if (FindObjectOfType<timeCounter>().text.text == "00 : 04" || FindObjectOfType<timeCounter>().text.text == "00 : 03") {

            Destroy(gameObject);
        }

        if (FindObjectOfType<timeCounter>().text.text == "00 : 02" || FindObjectOfType<timeCounter>().text.text == "00 : 01") {

            Destroy(gameObject);
        }

        // Destroy takes effect at the end of the frame, so later checks still run after an earlier
        // match and only request removal again.
        if (instance != null) {

            Destroy(gameObject);
        }

        if (timeController.isFrenzy) {

            Destroy(gameObject);
        }
    }
    void Start() {
        instance = this;
    }

    // Update is called once per frame
    void Update() {

    }
}
