/*
 * Removes this object during Awake when any check matches: outside build index 1 the timer text
 * reads "00 : 06" through "00 : 01", an instance is already registered, or either double mode flag
 * is set. An object that survives registers itself in Start.
 */
using UnityEngine;

public class singleDBObj : MonoBehaviour {
    public static singleDBObj instance;

    //Use this for initialization
    void Awake() {

        if (Application.loadedLevel != 1) {

            if (FindObjectOfType<timeCounter>().text.text == "00 : 06" || FindObjectOfType<timeCounter>().text.text == "00 : 05") {

                Destroy(gameObject);
            }

            if (FindObjectOfType<timeCounter>().text.text == "00 : 04" || FindObjectOfType<timeCounter>().text.text == "00 : 03") {

                Destroy(gameObject);
            }

            if (FindObjectOfType<timeCounter>().text.text == "00 : 02" || FindObjectOfType<timeCounter>().text.text == "00 : 01") {

                Destroy(gameObject);
            }
        }

        // instance is only set in Start, so this check sees an earlier object only once that
        // object has reached Start.
        if (instance != null) {

            Destroy(gameObject);
        }

        if (Controller.dbClassicIsEnable) {

            Destroy(gameObject);
        }

        if (timeController.isDouble) {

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
