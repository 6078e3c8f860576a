/*
 * While the left mouse button is held, fires a projectile along the ship's facing at most every
 * 0.2 seconds. Each shot spends 10 energy from PlayerController.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    // Gameobjects
    public GameObject projectile;

    // Timing variables
    private float lastShootTime;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (Time.time > lastShootTime + 0.2f)
            {
                // Energy must exceed 10, so a shot is refused at exactly 10.
                if (GetComponent<PlayerController>().energy > 10 )
                {
                    GetComponent<PlayerController>().RemoveEnergy(10);
                    shoot();
                    lastShootTime = Time.time;
                }
                
            }
        }
    }

    void shoot()
    {
        GetComponent<PlayerController>().playSound("PC_Shoot");

        GameObject newprojectile = Instantiate(projectile, transform.position, transform.rotation);
        newprojectile.GetComponent<Rigidbody2D>().velocity = transform.up * 14f;
        // Projectiles that hit nothing are removed after five seconds.
        Destroy(newprojectile, 5f);
        
    }
}
