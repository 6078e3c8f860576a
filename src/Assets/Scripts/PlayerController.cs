/*
 * Holds the player ship's health and energy, shows them in two UI bars, and handles pickups and
 * enemy fire. Start fills both meters, starts regeneration and applies the sprite carried over by
 * MenuManager. Every change goes through TakeDamage, Repair or RemoveEnergy, which clamp the value
 * and redraw the matching bar. PlayerShoot spends energy and plays sounds through this component,
 * and Stats raises the maximums.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    AudioSource ASource;

    public RectTransform healthBar;
    public RectTransform energyBar;
    public AudioClip plasmaCannonShoot;
    public AudioClip plasmaCannonHit;

    [HideInInspector]
    public int health;
    [HideInInspector]
    public int energy;
    public int maxHealth = 100;
    public int maxEnergy = 100;

    void Awake()
    {
        ASource = GetComponent<AudioSource>();
    }

    void Start()
    {
        health = maxHealth;
        energy = maxEnergy;
        StartCoroutine(HealShip());
        updateSprite(GameObject.Find("MenuManager").GetComponent<MenuManager>().ship);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "EProjectile")
        {
            TakeDamage(5);
        }
        else if (other.tag == "Battery")
        {
            // A negative amount adds energy; adding the full maximum and then clamping refills the
            // meter.
            RemoveEnergy(-maxEnergy);
            // PlayClipAtPoint plays from a temporary object, so the sound continues after the
            // pickup is destroyed on the next line.
            AudioSource.PlayClipAtPoint(other.GetComponent<AudioSource>().clip, other.transform.position, 1);
            Destroy(other.gameObject);
        }

        else if (other.tag == "Repair")
        {
            // Integer division: with maxHealth 100 this restores 25.
            Repair(maxHealth / 4);
            AudioSource.PlayClipAtPoint(other.GetComponent<AudioSource>().clip, other.transform.position, 1);
            Destroy(other.gameObject);
        }
    }

    public void TakeDamage(int amount)
    {
        health -= amount;
        playSound("PC_Hit");
        if (health <= 0)
        {
            health = 0;
            // The ship itself is not destroyed; GameManager shows the panel and later returns to
            // the menu.
            StartCoroutine(GameObject.Find("WorldController").GetComponent<GameManager>().displayGameOver());
        }
            
        updateHealthbar();
    }

    public void Repair(int amount)
    {
        health += amount;
        if (health > maxHealth)
        {
            health = maxHealth;
        }
        updateHealthbar();
    }

    public void RemoveEnergy(int amount)
    {
        energy -= amount;
        if (energy < 0)
        {
            energy = 0;
        }
        if (energy > maxEnergy) energy = maxEnergy;
        updateEnergybar();
    }

    IEnumerator HealShip()
    {
        while(true) {
            Repair(1);
            // Regenerates 1 health and 5 energy every half second, each clamped at its maximum.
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

    void updateHealthbar() {
        float newWidth = (float)health/maxHealth;
        // At zero the bar keeps its previous width and colour.
        if (newWidth > 0)
        {
            healthBar.localScale = new Vector2(newWidth, 1);
            // The bar fades from green at full health, through (0.5, 0.5, 0) at half, to red near
            // empty.
            healthBar.GetComponent<Image>().color = new Color(1-newWidth, 1*newWidth, 0);
        }
        
    }

    void updateEnergybar()
    {
        float newWidth = (float)energy / maxEnergy;
        if (newWidth > 0)
        {
            energyBar.localScale = new Vector2(newWidth, 1);
            // Full energy shows cyan, fading toward red as energy drops.
            energyBar.GetComponent<Image>().color = new Color(1-newWidth, 1*newWidth, 1*newWidth);
        }
        
    }

    public void updateSprite(Sprite newSprite) {
        GetComponent<SpriteRenderer>().sprite = newSprite;
    }
}
