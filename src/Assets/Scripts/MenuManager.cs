/*
 * Survives scene loads to carry PaintShip's current sprite into scene 1, where PlayerController
 * reads ship. leaveGame returns to scene 0 and removes this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MenuManager : MonoBehaviour
{

    GameObject self;
    public PaintShip paintShip;

    public Sprite ship;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        self = gameObject;
    }

    public void startGame()
    {
        ship = paintShip.currentSprite;

        SceneManager.LoadScene(1);
    }

    public void leaveGame()
    {
        SceneManager.LoadScene(0);
        Destroy(gameObject);
    }
}
