using UnityEngine;

/// <summary>
/// Camera shake. A bomb sets shakeDuration (1.5 s in classic, 0.5 s in the timed modes); while it
/// is above 0 the camera jumps around its starting position, then it is put back.
/// </summary>
public class camManager : MonoBehaviour
{
    public float shakeDuration = 0f;
    public float shakeAmount = 0.2f;

    Vector3 startPos;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            transform.localPosition = startPos + Random.insideUnitSphere * shakeAmount;
            shakeDuration -= Time.deltaTime;
        }
        else
        {
            shakeDuration = 0f;
            transform.localPosition = startPos;
        }
    }
}
