/*
 * Steers an enemy at constant speed toward the player, backing off when it gets close and
 * spreading away from other enemies. The neighbour list is GameManager.allEnemies, which is
 * refreshed only every three seconds, so it may hold destroyed entries; the null check skips
 * those.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public Transform player;
    Rigidbody2D rb2d;
    GameManager gameManager;

    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        gameManager = GameObject.Find("WorldController").GetComponent<GameManager>();
    }

    void Update()
    {
        processMovement(6);
        processRotation(0.1f);
    }

    void processMovement(float speed) {
        var movementDir = transform.up * speed;
        rb2d.velocity = movementDir;
    }

    void processRotation(float strength) {
        Vector3 vectorToTarget = player.position - transform.position;
        Vector3 vectorAwayEnemy = Vector3.zero;

        // Inside 4 units the heading is reversed, so the enemy turns away until it is outside that
        // radius again.
        if (Vector3.Distance(transform.position, player.transform.position) <= 4)
        {
            vectorToTarget = -(player.position - transform.position);
        }

        for (int i = 0; i < gameManager.allEnemies.Length; i++)
        {
            if (gameManager.allEnemies[i] != null && gameManager.allEnemies[i] != gameObject)
            {
                if (Vector3.Distance(transform.position, gameManager.allEnemies[i].transform.position) <= 2)
                {
                    vectorAwayEnemy += -(gameManager.allEnemies[i].transform.position - transform.position);
                }
            }
        }

        vectorToTarget.Normalize();

        // Only the player vector is normalized. A neighbour 1.5 units to the right adds (-1.5, 0),
        // which outweighs the unit-length pull toward the player.
        float angle = Mathf.Atan2(vectorToTarget.y + vectorAwayEnemy.y , vectorToTarget.x + vectorAwayEnemy.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 0f, angle - 90), strength);
    }
}
