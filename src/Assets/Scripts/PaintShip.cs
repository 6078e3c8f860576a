/*
 * Recolours a ship template for the customization menu. Each of three key colours in the template
 * is replaced by an RGB colour built from slider values. The result becomes both the preview image
 * and currentSprite, which MenuManager takes when the game starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaintShip : MonoBehaviour
{

    public Texture2D shipTemplate;
    
    public Vector3 bodyColour;
    public Vector3 wingsColour;
    public Vector3 secondaryColour;

    public Image ship;
    public Slider bodyR;
    public Slider bodyG;
    public Slider bodyB;
    public Slider wingsR;
    public Slider wingsG;
    public Slider wingsB;
    public Slider secondaryR;
    public Slider secondaryG;
    public Slider secondaryB;

    public Sprite currentSprite;

    void Start()
    {
        updateShip();
    }

    public void updateShip()
    {
        // The byte casts keep only the low eight bits of each slider value, so the sliders are
        // expected to span 0 to 255.
        ship.sprite = paintShip(new Color32((byte)bodyR.value, (byte)bodyG.value, (byte)bodyB.value, 255),
                                new Color32((byte)wingsR.value, (byte)wingsG.value, (byte)wingsB.value, 255),
                                new Color32((byte)secondaryR.value, (byte)secondaryG.value, (byte)secondaryB.value, 255));
    }

    Sprite paintShip(Color32 body, Color32 wings, Color32 secondary)
    {
        //make a new texture from the shipTemplate
        Texture2D working = new Texture2D(shipTemplate.width, shipTemplate.height);
        //make its pixels identical to the template
        working.SetPixels(shipTemplate.GetPixels());

        //set the color to recognise - template
        for (int x = 0; x < shipTemplate.width; x++)
        {
            for (int y = 0; y < shipTemplate.height; y++)
            {
                Color32 colour = shipTemplate.GetPixel(x, y);
                // The three key vectors hold 0–255 channel values compared against the template's
                // bytes. Body is tested first, so it wins if two keys match. Pixels matching no
                // key keep the template colour.
                if (colour.r == bodyColour.x && colour.g == bodyColour.y && colour.b == bodyColour.z)
                {
                    working.SetPixel(x, y, body);
                }
                else if (colour.r == wingsColour.x && colour.g == wingsColour.y && colour.b == wingsColour.z)
                {
                    working.SetPixel(x, y, wings);
                }
                else if (colour.r == secondaryColour.x && colour.g == secondaryColour.y && colour.b == secondaryColour.z)
                {
                    working.SetPixel(x, y, secondary);
                }
            }
        }
        //apply the pixels
        working.Apply();
        // Point filtering keeps the recoloured pixels sharp instead of blending them.
        working.filterMode = FilterMode.Point;

        // The sprite's pivot is at the centre, at 32 pixels per world unit.
        Sprite newSprite = Sprite.Create(working, new Rect(0.0f, 0.0f, working.width, working.height), new Vector2(0.5f, 0.5f), 32);
        currentSprite = newSprite;

        //return the sprite
        return newSprite;


    }
}
