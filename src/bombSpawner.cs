using UnityEngine;

/// <summary>
/// Throws a bomb up from below the screen at a steady beat. Classic keeps one under fruitSpawner;
/// the timed modes make it from the "bombSpawner" prefab, tagged Respawn, and a frenzy destroys it.
/// </summary>
public class bombSpawner : MonoBehaviour
{
    public GameObject bomb;

    void Start()
    {
        // Called by name, like the other spawners' invokes. Controller cancels it when a bomb ends
        // a classic round.
        InvokeRepeating("bombSpawn", 3f, 4f);
    }

    void bombSpawn()
    {
        if (!globalValue.gameIsOver)
        {
            GameObject newBomb = Instantiate(bomb);
            // Placed as fruitSpawner places fruit; fruitBehave gives the upward push.
            float xPos = Random.Range(-6.5f, 6.5f);
            float zPos = Random.Range(10f, 30f);
            newBomb.transform.localPosition = new Vector3(xPos, -6f, zPos);
            newBomb.layer = 10;
        }
    }
}
