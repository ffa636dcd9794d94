using UnityEngine;
using UnityEngine.SceneManagement;

public class frenzyFruitBehave : MonoBehaviour
{
    public bool onTimeBool = true;




    private void Awake()
    {
        string strName = gameObject.name;
        // Strips Unity's 7-character "(Clone)" suffix so the name matches the tag again. A name
        // shorter than 7 characters throws.
        strName = strName.Substring(0, strName.Length - 7);
        gameObject.name = strName;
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
