// The host's part: builds scene 0 (menu) and scene 1 (game) in code, as the scene files would hold
// them, plays frames at 60 a second, and moves the painter's sliders as a user would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The template's body, wings and secondary colours, and one pixel in none of them.
    static readonly Color[] template = { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 0, 0), new Color(0, 1, 0), new Color(1, 1, 1, 0) };
    /// <summary>
    /// Start values in the order Menu's loop names the sliders: i / 3 picks body, wings or
    /// secondary and i % 3 picks R, G or B, so index 7 is secondaryG, starting at 200.
    /// </summary>
    static readonly float[] sliderStarts = { 128, 128, 128, 64, 64, 64, 255, 200, 0 };

    public static void Load()
    {
        Engine.Start(Menu, Game);
        // Start sets scene 0 as the one to load, so this first frame runs Menu and sends Awake to
        // what it made.
        Engine.Frame(1 / 60f);
    }

    public static void Play(float seconds)
    {
        // The time is rounded to whole frames: 0.25 s gives 15, 1/60 s gives 1, and anything under
        // 1/120 s plays none.
        for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame(1 / 60f);
    }

    // What a change of the part's three sliders does.
    public static void Paint(string part, float r, float g, float b)
    {
        // An unknown part, or a call outside the menu, finds no object, and the GetComponent call
        // then throws NullReferenceException.
        GameObject.Find(part + "R").GetComponent<Slider>().value = r;
        GameObject.Find(part + "G").GetComponent<Slider>().value = g;
        GameObject.Find(part + "B").GetComponent<Slider>().value = b;
        // The stub Slider has no change event, so the painter is told to redraw after all three
        // values are set.
        GameObject.Find("ShipPainter").GetComponent<PaintShip>().updateShip();
    }

    // The preview Image's pixels as RRGGBBAA hex.
    public static string[] PreviewPixels() => GameObject.Find("Preview").GetComponent<Image>().sprite.texture.GetPixels()
        .Select(p => (Color32)p).Select(p => $"{p.r:X2}{p.g:X2}{p.b:X2}{p.a:X2}").ToArray();

    static void Menu()
    {
        var paint = Make("ShipPainter", null, typeof(PaintShip)).GetComponent<PaintShip>();
        Make("MenuManager", null, typeof(MenuManager)).GetComponent<MenuManager>().paintShip = paint;
        paint.shipTemplate = new Texture2D(3, 2);
        paint.shipTemplate.SetPixels(template);
        paint.bodyColour = new Vector3(255, 0, 0);
        paint.wingsColour = new Vector3(0, 255, 0);
        paint.secondaryColour = new Vector3(0, 0, 255);
        paint.ship = Make("Preview", null, typeof(Image)).GetComponent<Image>();
        string[] parts = { "body", "wings", "secondary" };
        for (int i = 0; i < 9; i++)
        {
            // Appends the char to the part name: i = 4 gives "wings" + 'G', that is "wingsG".
            string name = parts[i / 3] + "RGB"[i % 3];
            var slider = Make(name, null, typeof(Slider)).GetComponent<Slider>();
            slider.value = sliderStarts[i];
            // Reflection sets the PaintShip field that has the slider's name; with no such public
            // field GetField gives null and SetValue throws.
            typeof(PaintShip).GetField(name).SetValue(paint, slider);
        }
    }

    static void Game()
    {
        var world = Make("WorldController", null, typeof(GameManager), typeof(Stats), typeof(Spawner));
        var game = world.GetComponent<GameManager>();
        var stats = world.GetComponent<Stats>();
        game.stats = stats;
        game.gameInfoText = Text("Info", "");
        stats.healthText = Text("HealthText", "Health - 1");
        stats.healthCostText = Text("HealthCost", "$100");
        stats.energyText = Text("EnergyText", "Energy - 1");
        stats.energyCostText = Text("EnergyCost", "$150");
        stats.damageText = Text("DamageText", "Damage - 1");
        stats.damageCostText = Text("DamageCost", "$250");
        game.gameOverPanel = Make("GameOverPanel", null);
        Text("GameOverText", "").transform.parent = game.gameOverPanel.transform;
        // Deactivating the panel makes its child text inactive in hierarchy too, so Find and
        // FindObjectsOfType skip both until the panel is shown.
        game.gameOverPanel.SetActive(false);

        var player = Make("Player", "Player", typeof(PlayerController), typeof(PlayerMovement), typeof(PlayerShoot), typeof(Rigidbody2D), typeof(Collider2D), typeof(AudioSource), typeof(SpriteRenderer));
        var controller = player.GetComponent<PlayerController>();
        // The cast holds because adding a RectTransform replaces the object's Transform at index
        // 0.
        controller.healthBar = (RectTransform)Make("HealthBar", null, typeof(RectTransform), typeof(Image)).transform;
        controller.energyBar = (RectTransform)Make("EnergyBar", null, typeof(RectTransform), typeof(Image)).transform;
        controller.plasmaCannonShoot = Clip("PC_Shoot");
        controller.plasmaCannonHit = Clip("PC_Hit");
        player.GetComponent<PlayerShoot>().projectile = Shot("Projectile", Projectile.projectileParentType.player);

        // The MainCamera tag is what Camera.main looks up, and WorldToScreenPoint measures from
        // this position.
        var camera = Make("Main Camera", "MainCamera", typeof(Camera), typeof(CameraController));
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<CameraController>().follow = player.transform;
        camera.GetComponent<CameraController>().strength = 0.1f;

        // Prefab takes the enemy out of the scene's object list, so it is never updated, found or
        // hit, and only serves as what Instantiate copies.
        var enemy = Engine.Prefab(Make("Enemy", "Enemy", typeof(EnemyController), typeof(EnemyMovement), typeof(EnemyShoot), typeof(Rigidbody2D), typeof(Collider2D), typeof(AudioSource), typeof(SpriteRenderer)));
        enemy.GetComponent<EnemyController>().plasmaCannonShoot = Clip("PC_Shoot");
        enemy.GetComponent<EnemyController>().plasmaCannonHit = Clip("PC_Hit");
        enemy.GetComponent<EnemyShoot>().projectile = Shot("EProjectile", Projectile.projectileParentType.enemy);
        var spawner = world.GetComponent<Spawner>();
        spawner.enemy = enemy;
        spawner.player = player.transform;
        spawner.battery = Pickup("Battery");
        spawner.repair = Pickup("Repair");
    }

    static GameObject Make(string name, string tag, params Type[] components)
    {
        var made = new GameObject(name, components);
        if (tag != null) made.tag = tag;
        var renderer = made.GetComponent<SpriteRenderer>();
        // Each object with a SpriteRenderer gets its own Sprite named after it; copies made by
        // Instantiate share it, since their components are memberwise clones.
        if (renderer != null) renderer.sprite = new Sprite { name = name };
        return made;
    }

    static Text Text(string name, string text)
    {
        var made = Make(name, null, typeof(Text)).GetComponent<Text>();
        made.text = text;
        return made;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Shot(string tag, Projectile.projectileParentType side)
    {
        // The tag is also the name, so shots are found by tag Projectile or EProjectile; each shot
        // prefab gets its own impact prefab.
        var shot = Engine.Prefab(Make(tag, tag, typeof(Projectile), typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer)));
        shot.GetComponent<Projectile>().projectileParent = side;
        shot.GetComponent<Projectile>().impact = Engine.Prefab(Make("Impact", null, typeof(SpriteRenderer)));
        return shot;
    }

    static GameObject Pickup(string tag)
    {
        var pickup = Engine.Prefab(Make(tag, tag, typeof(AudioSource), typeof(Collider2D), typeof(SpriteRenderer)));
        // Each pickup carries a clip named after its own tag, which is the name PrintScreen lists
        // when it is played.
        pickup.GetComponent<AudioSource>().clip = Clip(tag);
        return pickup;
    }
}
