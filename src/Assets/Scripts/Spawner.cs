/*
 * Starts a new wave whenever GameManager, on the same object, reports no enemies left. The wave
 * number increments, then wave × difficulty enemies are placed at random with the player as their
 * target. Four batteries and four repair pickups are also placed.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{

    public GameObject enemy;
    public Transform player;
    public GameObject battery;
    public GameObject repair;

    void Start()
    {

    }

    void Update()
    {
        if (GetComponent<GameManager>().totalEnemies <= 0)
        {
            GetComponent<GameManager>().wave += 1;
            spawnWave();
        }

    }

    void spawnWave()
    {
        for (int i = 0; i < GetComponent<GameManager>().wave * GetComponent<GameManager>().difficulity; i++)
        {
            // Integer Random.Range excludes the maximum, so positions fall between -31 and 31.
            Vector2 pos = new Vector2(Random.Range(-31, 32), Random.Range(-31, 32));
            GameObject newEnemy = Instantiate(enemy, pos, Quaternion.identity);
            newEnemy.GetComponent<EnemyMovement>().player = player;
        }

        for (int i = 0; i < 4; i++)
        {
            Vector2 batteryPos = new Vector2(Random.Range(-31, 32), Random.Range(-31, 32));
            Vector2 repairPos = new Vector2(Random.Range(-31, 32), Random.Range(-31, 32));
            Instantiate(battery, batteryPos, Quaternion.identity);
            Instantiate(repair, repairPos, Quaternion.identity);
        }
    }
}
