/*
 * Fires the enemy's projectile whenever the player lies on the ray along its facing. Each shot
 * costs 10 energy, with a 0.2-second cooldown. When energy falls below 10 the ship holds fire
 * until energy climbs back to a per-enemy threshold picked in Start, so enemies resume firing at
 * staggered times.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    // Gameobjects
    public GameObject projectile;

    // Timing variables
    private float lastShootTime;
    [HideInInspector]
    public bool waitForEnergy;
    private int energyWaitAmount;

    void Start() {
        // With maxEnergy 100 this is Random.Range(1, 11), an integer from 1 to 10, giving a
        // threshold of 10 to 100 in steps of 10.
        energyWaitAmount = Random.Range(1, (GetComponent<EnemyController>().maxEnergy/10) + 1) * 10;
    }

    void Update()
    {
        if (GetComponent<EnemyController>().energy < 10) waitForEnergy = true;
        
        if (waitForEnergy) {
            if (GetComponent<EnemyController>().energy >= energyWaitAmount) {
                waitForEnergy = false;
            }
        }

        if (Time.time > lastShootTime + 0.2f)
        {
            if (GetComponent<EnemyController>().energy > 10 )
            {
                if (!waitForEnergy)
                {
                    // RaycastAll reports every collider along the ray, so the player counts as in
                    // sight even behind other objects.
                    RaycastHit2D[] hits = Physics2D.RaycastAll(transform.position, transform.up);
                    bool playerInSight = false;
                    for (int i = 0; i < hits.Length; i++)
                    {
                        if (hits[i].transform.tag == "Player")
                        {
                            playerInSight = true;
                        }
                    }

                    if (playerInSight)
                    {
                        GetComponent<EnemyController>().RemoveEnergy(10);
                        shoot();
                        lastShootTime = Time.time;
                    }
                }
                
            }
        }
    }

    void shoot()
    {
        GetComponent<EnemyController>().playSound("PC_Shoot");

        GameObject newprojectile = Instantiate(projectile, transform.position, transform.rotation);
        newprojectile.GetComponent<Rigidbody2D>().velocity = transform.up * 14f;
        Destroy(newprojectile, 5f);
    }
}
