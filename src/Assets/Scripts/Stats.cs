/*
 * Tracks upgrade levels, prices and UI labels for health, energy and damage. GameManager checks
 * getStatCost before calling upgradeStat. Health and energy upgrades rewrite the player's
 * maximums, while damageLevel is read by EnemyController when a projectile hits.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    public Text healthText;
    public Text energyText;
    public Text damageText;
    public Text healthCostText;
    public Text energyCostText;
    public Text damageCostText;

    public int healthLevel = 1;
    public int energyLevel = 1;
    public int damageLevel = 1;

    void Start()
    {
    }

    public void upgradeStat(string name)
    {
        if (name == "health")
        {
            healthLevel++;
            healthText.text = "Health - " + healthLevel;
            healthCostText.text = "$" + (healthLevel*100);
            // Level 2 gives maxHealth 200. Current health is unchanged and rises through the
            // player's regeneration.
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().maxHealth = 100 + 50 * healthLevel;
        }
        else if (name == "energy")
        {
            energyLevel++;
            energyText.text = "Energy - " + energyLevel;
            energyCostText.text = "$" + (energyLevel*150);
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().maxEnergy = 100 + 50 * energyLevel;
        }
        else if (name == "damage")
        {
            damageLevel++;
            damageText.text = "Damage - " + damageLevel;
            damageCostText.text = "$" + (damageLevel*250);
        }
    }

    public int getStatCost(string name)
    {
        if (name == "health")
        {
            return healthLevel * 100;
        }
        else if (name == "energy")
        {
            return energyLevel * 150;
        }
        else if (name == "damage")
        {
            return damageLevel * 250;
        }
        // Any other name returns -1.
        return -1;
    }

}
