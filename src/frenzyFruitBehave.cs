using UnityEngine;
using UnityEngine.SceneManagement;

public class frenzyFruitBehave : MonoBehaviour
{
    public bool onTimeBool = true;




    private void Awake()
    {
        // Strips Unity's 7-character "(Clone)" suffix so the name matches the tag again. A name
        // shorter than 7 characters throws.
        gameObject.name = gameObject.name.Substring(0, gameObject.name.Length - 7);
        gameObject.layer = 10;
        onTimeBool = true;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
