/*
 * Keeps the run's shared state (wave, enemy count, kills and currency), shows it in the HUD, and
 * spends currency on upgrades through Stats. Spawner reads totalEnemies and raises wave, and
 * EnemyController adds kills and currency. PlayerController starts the game-over coroutine.
 * allEnemies is a slower-refreshed snapshot that EnemyMovement uses for spacing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Text gameInfoText;
    public GameObject gameOverPanel;
    public Stats stats;

    [HideInInspector]
    public int currency;
    [HideInInspector]
    public int wave;
    [HideInInspector]
    public int totalEnemies;
    [HideInInspector]
    public int totalEnemiesKilled;

    [HideInInspector]
    public GameObject[] allEnemies;

    bool menuPanelOpen;

    public int difficulity = 1;

    void Start()
    {
        wave = 0;
        totalEnemies = 0;
        currency = 0;
        StartCoroutine(getAllEnemies());
    }

    void Update()
    {
        // Counted every frame so Spawner sees zero as soon as the last enemy is gone and starts
        // the next wave.
        totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
        processUI();
        processInput();
    }

    void processUI()
    {
        string info = "";
        info += "Wave " + wave;
        info += "\nEnemies Remaining " + totalEnemies;
        info += "\n$" + currency;
        gameInfoText.text = info;
    }

    void processInput()
    {
        // The else-if chain allows at most one purchase per frame. The cost is read before
        // upgradeStat raises the level, so buying health at level 1 costs 100.
        if (Input.GetKeyDown("1"))
        {
            if (currency >= stats.getStatCost("health"))
            {
                currency -= stats.getStatCost("health");
                stats.upgradeStat("health");
            }
            // Health Boost
        }
            
        else if (Input.GetKeyDown("2"))
        {
            if (currency >= stats.getStatCost("energy"))
            {
                currency -= stats.getStatCost("energy");
                stats.upgradeStat("energy");
            }
            // Energy Boost
        }
            
        else if (Input.GetKeyDown("3"))
        {
            if (currency >= stats.getStatCost("damage"))
            {
                currency -= stats.getStatCost("damage");
                stats.upgradeStat("damage");
            }
            // Damage Boost
        }
    }

    public IEnumerator displayGameOver()
    {
        gameOverPanel.SetActive(true);
        // Expects the panel's first child to carry a Text component.
        gameOverPanel.transform.GetChild(0).GetComponent<Text>().text = "Game Over\nYou Reached Wave: " + wave + "\nAnd Killed " + totalEnemiesKilled + " Enemies";
        yield return new WaitForSeconds(10f);
        GameObject.Find("MenuManager").GetComponent<MenuManager>().leaveGame();
    }

    private IEnumerator getAllEnemies()
    {
        while (true)
        {
            // Refreshed every three seconds rather than every frame, so between refreshes the
            // array can hold enemies destroyed since.
            allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
            yield return new WaitForSeconds(3);
        }
    }
}
