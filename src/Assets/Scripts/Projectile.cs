using UnityEngine;

/* 
This object is a simple projectile that is created through a
players shoot object. It follows physics and upon collision,
destroys itself and creates an impact effect.

It also determines which objects it is permitted to hit.
To determine this it requires a projectileParent type.
*/ 

public class Projectile : MonoBehaviour
{
    // Gameobjects
    public GameObject impact;
    
    // Projectile Stats
    public int damage;

    public enum projectileParentType {enemy, player};
    public projectileParentType projectileParent;

    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (TestIfTagHit(other.tag))
        {
            // Destroy takes effect at frame end, so the impact below still spawns at this
            // position.
            Destroy(gameObject);
            GameObject newImpact = Instantiate(impact, transform.position, Quaternion.identity);
            Destroy(newImpact, 1f);
        }
    }

    /// <summary>
    /// Hits only the side that did not fire it; an unset projectileParent is enemy, the first enum
    /// value.
    /// </summary>
    bool TestIfTagHit(string tag)
    {
        if (tag == "Enemy" && projectileParent != projectileParentType.enemy)
        {
            return true;
        }
        else if (tag == "Player" && projectileParent != projectileParentType.player)
        {
            return true;
        }
        else return false;
    }
}
