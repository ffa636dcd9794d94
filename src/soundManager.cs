/*
 * Plays one-shot effects through a single AudioSource added in Start. soundFX reaches that source
 * through the static instance, so it works only after Start has run.
 */
using UnityEngine;

public class soundManager : MonoBehaviour {
    public static soundManager instance;
    AudioSource src;

    // Use this for initialization
    void Start() {
        instance = this;
        src = gameObject.AddComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update() {

    }

    public static void soundFX(AudioClip clp) {

        instance.playSound(clp, instance.src);
    }

    void playSound(AudioClip clip, AudioSource src) {
        src.playOnAwake = false;

        if (globalValue.isMusic) {

            src.PlayOneShot(clip, 1f);
        }
        else {

            // With music off, the clip still plays, at zero volume.
            src.PlayOneShot(clip, 0f);
        }
    }
}
