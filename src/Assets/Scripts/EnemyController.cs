/*
 * Holds an enemy ship's health and energy, reacts to player projectiles, and pays out on death.
 * Start fills both meters and launches a regeneration loop. Collisions call TakeDamage, which
 * scales with the damage level in the shared Stats component. EnemyShoot spends energy through
 * RemoveEnergy and plays sounds through playSound. On death the ship credits the GameManager on
 * the WorldController object and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    AudioSource ASource;
    public AudioClip plasmaCannonShoot;
    public AudioClip plasmaCannonHit;

    public Stats stats;

    GameManager gameManager;

    [HideInInspector]
    public int health;
    [HideInInspector]
    public int energy;
    public int maxHealth = 100;
    public int maxEnergy = 100;

    void Awake()
    {
        ASource = GetComponent<AudioSource>();
        gameManager = GameObject.Find("WorldController").GetComponent<GameManager>();

        stats = GameObject.Find("WorldController").GetComponent<Stats>();
    }

    void Start()
    {
        health = maxHealth;
        energy = maxEnergy;
        StartCoroutine(HealShip());
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Projectile")
        {
            // With damageLevel 1 each hit deals 15, so a 100-health enemy dies on the seventh hit
            // (7 × 15 = 105).
            TakeDamage(10+(stats.damageLevel*5));
        }
    }

    public void TakeDamage(int amount)
    {
        health -= amount;
        playSound("PC_Hit");
        if (health <= 0)
        {
            health = 0;
            gameManager.currency += 100;
            gameManager.totalEnemiesKilled += 1;
            Destroy(gameObject);
        }
    }

    public void Repair(int amount)
    {
        health += amount;
        if (health > maxHealth) health = maxHealth;
    }

    public void RemoveEnergy(int amount)
    {
        energy -= amount;
        // A negative amount adds energy, and the two clamps keep the result between 0 and
        // maxEnergy.
        if (energy < 0)
        {
            energy = 0;
        }
        if (energy > maxEnergy) energy = maxEnergy;
    }



    IEnumerator HealShip()
    {
        while(true) {
            Repair(1);
            // This adds 5 energy every half second, which funds one 10-energy shot per second.
            RemoveEnergy(-5);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void playSound(string sound)
    {
        switch (sound)
        {
            case "PC_Shoot":
                ASource.PlayOneShot(plasmaCannonShoot, 1);
                break;
            case "PC_Hit":
                ASource.PlayOneShot(plasmaCannonHit, 1);
                break;
            default:
                break;
        }   
    }
}
