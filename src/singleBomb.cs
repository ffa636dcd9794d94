using UnityEngine;

public class singleBomb : MonoBehaviour {
    public static singleBomb instance;
    // Use this for initialization

    void Awake() {
        // A copy is only removed if an earlier one has already run Start, because instance is
        // assigned there.
        if (instance != null) {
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
