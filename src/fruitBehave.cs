/*
 * Sends each thrown item on its way and then removes it. Regular fruits lose the 7-character
 * suffix Unity adds to clone names, which lets downCol match the name against the tag, and get a
 * random upward push toward the centre; special items keep their name and only spin. Bombs are
 * destroyed 5 s, and other items 3.5 s, after their first Update.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class fruitBehave : MonoBehaviour
{
    public float force;
    float torque;

    Rigidbody rb;
    public bool loopOnce = true;

    private void Awake()
    {
        loopOnce = true;
        if (gameObject.tag == "freezeBanana" || gameObject.tag == "frenzyBanana" || gameObject.tag == "2xScore")
        {

        }
        else
        {
            gameObject.name = gameObject.name.Substring(0, gameObject.name.Length - 7);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        force = Random.Range(4f, 6.30f) * 100f;
        torque = Random.Range(50, 90);

        rb = GetComponent<Rigidbody>();
        rb.AddTorque(torque, torque, torque);

        if (gameObject.tag == "freezeBanana" || gameObject.tag == "frenzyBanana" || gameObject.tag == "2xScore")
        {

        }
        else
        {
            if (transform.localPosition.x > 0)
            {
                // At a force of 500 the push is (-150, 600); an item at x exactly 0 gets no push.
                rb.AddForce(new Vector2(-0.3f, 1.2f) * force);
            }
            else if (transform.localPosition.x < 0)
            {
                rb.AddForce(new Vector2(0.3f, 1.2f) * force);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.tag == "bomb")
        {
            Destroy(gameObject, 5f);
        }
        else
        {
            Destroy(gameObject, 3.5f);
        }
    }
}
