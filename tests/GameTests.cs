using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// Each test loads the scenes as the example does and drives them by frames and input.
// The stand-in engine's state is static: the tests stay in this one class, so they run one at a time.
public class GameTests
{
    const float Frame = 1 / 60f;

    static PlayerController Player => GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
    static GameObject Enemy => GameObject.FindGameObjectWithTag("Enemy");
    static GameManager Game => GameObject.Find("WorldController").GetComponent<GameManager>();
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;

    // A game whose enemy and pickups are parked far ahead; the ship heads up, toward the pointer.
    // Both ships regenerate next at about 0.53 s and 0.55 s of game time.
    static PlayerController StartGame()
    {
        Scenes.Load();
        GameObject.Find("MenuManager").GetComponent<MenuManager>().startGame();
        // (400, 600) is the middle of the screen's top edge, straight above the camera's centre.
        Input.mousePosition = new Vector3(400, 600);
        Scenes.Play(Frame);
        // Every enemy, battery and repair is moved to (0, 200), far from the ship, so nothing
        // touches it during the first quarter second.
        foreach (var o in new[] { "Enemy", "Battery", "Repair" }.SelectMany(GameObject.FindGameObjectsWithTag)) Place(o, 0, 200, 0);
        Scenes.Play(0.25f); // ships fire from 0.2 s of game time on
        return Player;
    }

    static void Place(GameObject o, float x, float y, float angle)
    {
        o.transform.position = new Vector3(x, y);
        o.transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    static void PlayUntil(Func<bool> done)
    {
        // At most 600 frames, 10 s of game time, so a condition that never comes true ends the
        // loop and leaves the assertion after it to fail.
        for (int i = 0; i < 600 && !done(); i++) Scenes.Play(Frame);
    }

    // One shot from the ship at the enemy placed 3 units ahead, played until the shot is gone.
    static void ShootEnemy()
    {
        Place(Enemy, 0, Player.transform.position.y + 3, 0);
        Input.mouseButtons[0] = true;
        PlayUntil(() => GameObject.FindGameObjectWithTag("Projectile") != null);
        // Releasing as soon as one Projectile exists stops any further shots.
        Input.mouseButtons[0] = false;
        PlayUntil(() => GameObject.FindGameObjectWithTag("Projectile") == null);
    }

    [Fact]
    public void PaintingRecoloursEachTemplatePart()
    {
        Scenes.Load();
        // Body pixels 0 and 3 show the body sliders' 128 as 80, wings pixels the 64s as 40, the
        // secondary pixel 255, 200, 0 as FFC800, and the pixel in no part stays FFFFFF00.
        Assert.Equal(new[] { "808080FF", "404040FF", "FFC800FF", "808080FF", "404040FF", "FFFFFF00" }, Scenes.PreviewPixels());
        Scenes.Paint("body", 200, 10, 10);
        Scenes.Paint("wings", 0, 0, 255);
        Assert.Equal(new[] { "C80A0AFF", "0000FFFF", "FFC800FF", "C80A0AFF", "0000FFFF", "FFFFFF00" }, Scenes.PreviewPixels());
    }

    [Fact]
    public void StartingKeepsTheMenuManagerAndThePaintedShip()
    {
        Scenes.Load();
        Scenes.Paint("body", 200, 10, 10);
        var painted = GameObject.Find("ShipPainter").GetComponent<PaintShip>().currentSprite;
        var menu = GameObject.Find("MenuManager");
        menu.GetComponent<MenuManager>().startGame();
        Scenes.Play(Frame);
        Assert.Null(GameObject.Find("ShipPainter"));
        Assert.Same(menu, GameObject.Find("MenuManager"));
        // The sprite painted in the menu is the very object the new scene's player draws.
        Assert.Same(painted, Player.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheShipFliesTowardThePointer()
    {
        var player = StartGame();
        Input.mousePosition = new Vector3(700, 300);
        Scenes.Play(1);
        Assert.True(player.transform.up.x > 0.9f);
        // The pointer at (700, 300) lies right of the screen's centre; the speed is expected to be
        // 6 units a second to 3 decimals.
        Assert.Equal(6, ((Vector3)player.GetComponent<Rigidbody2D>().velocity).magnitude, 3);
    }

    [Fact]
    public void TheCameraClosesOnTheShip()
    {
        StartGame().transform.position = new Vector3(10, 0);
        var camera = Camera.main.transform;
        float x = camera.position.x;
        Scenes.Play(Frame);
        // One frame moves the camera a tenth of the way (strength 0.1): from x = 0 it would reach
        // 1, while z stays -10.
        Assert.Equal(x + 0.1f * (10 - x), camera.position.x, 4);
        Assert.Equal(-10, camera.position.z);
    }

    [Fact]
    public void HoldingTheButtonFiresWhileThereIsEnergy()
    {
        var player = StartGame();
        Input.mouseButtons[0] = true;
        Scenes.Play(1);
        Input.mouseButtons[0] = false;
        // Each shot passed through the ship it started in.
        var shots = GameObject.FindGameObjectsWithTag("Projectile");
        Assert.Equal(5, shots.Length);
        Assert.Equal(5, AudioSource.played.Count(c => c == player.plasmaCannonShoot));
        // Five shots at 10 energy each leave 50, two regenerations of 5 bring 60, and the bar's
        // scale is 60 / 100 = 0.6.
        Assert.Equal(100 - 5 * 10 + 2 * 5, player.energy); // and two regenerations
        Assert.Equal(0.6f, player.energyBar.localScale.x, 3);
        // Shots leave at 14 units a second along the ship's up, here straight up.
        Assert.Equal(14, shots[0].GetComponent<Rigidbody2D>().velocity.y, 3);
        Scenes.Play(5);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Projectile"));
    }

    [Fact]
    public void NoShotAtTenEnergyOrLess()
    {
        StartGame().energy = 10;
        Input.mouseButtons[0] = true;
        Scenes.Play(0.2f);
        // Expects a shot to need strictly more than 10 energy.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Projectile"));
    }

    [Fact]
    public void ShotsDamageAndKillAnEnemy()
    {
        StartGame();
        var enemy = Enemy.GetComponent<EnemyController>();
        ShootEnemy();
        // One shot at damage level 1 takes 15 health.
        Assert.Equal(85, enemy.health);
        Assert.Contains(enemy.plasmaCannonHit, AudioSource.played);
        Assert.NotNull(GameObject.Find("Impact(Clone)"));
        enemy.health = 10;
        ShootEnemy();
        // The killed enemy compares equal to null because destroyed objects do; the kill is
        // expected to pay 100 and count once.
        Assert.True(enemy == null);
        Assert.Equal((100, 1), (Game.currency, Game.totalEnemiesKilled));
        var impact = GameObject.Find("Impact(Clone)");
        Scenes.Play(1.1f);
        // The impact is gone within 1.1 s of game time.
        Assert.True(impact == null);
    }

    [Fact]
    public void EnemiesSteerForThePlayerAndApart()
    {
        var player = StartGame();
        var enemy = Enemy;
        Place(enemy, 10, player.transform.position.y, 0);
        Scenes.Play(Frame);
        // From 10 units to the right the enemy turns toward the player within a frame, while from
        // 3 units away it turns away.
        Assert.True(enemy.transform.up.x < -0.05f);
        Assert.Equal(6, ((Vector3)enemy.GetComponent<Rigidbody2D>().velocity).magnitude, 3);
        Place(enemy, 3, player.transform.position.y, 0);
        Scenes.Play(Frame);
        Assert.True(enemy.transform.up.x > 0.05f);

        Object.Destroy(enemy);
        Scenes.Play(3.1f); // wave 2 comes, and GameManager.allEnemies is refreshed
        var (a, b) = (Enemy, GameObject.FindGameObjectsWithTag("Enemy")[1]);
        // Both face down, a at x = 0 and b one unit to its right, so a turning left means it
        // steers away from b.
        Place(a, 0, 100, 180);
        Place(b, 1, 100, 180);
        Scenes.Play(Frame);
        Assert.True(a.transform.up.x < -0.05f);
        Object.Destroy(b);
        Scenes.Play(Frame);
        Place(a, 0, 100, 180);
        Scenes.Play(Frame);
        // With b gone, a faces straight down toward the player and turns neither way.
        Assert.Equal(0, a.transform.up.x, 3);
    }

    [Fact]
    public void AnEnemyFiresAtThePlayerInSight()
    {
        var player = StartGame();
        var enemy = Enemy.GetComponent<EnemyController>();
        float y = player.transform.position.y + 5;
        Place(enemy.gameObject, 0, y, 0);
        Scenes.Play(Frame);
        // Facing up, away from the player below it, the enemy does not fire; turned to 180 with 5
        // energy it waits for energy instead.
        Assert.Equal(100, enemy.energy);
        enemy.energy = 5;
        Place(enemy.gameObject, 0, y, 180);
        Scenes.Play(Frame);
        Assert.True(enemy.GetComponent<EnemyShoot>().waitForEnergy);
        Assert.Empty(GameObject.FindGameObjectsWithTag("EProjectile"));
        enemy.energy = 100;
        Scenes.Play(Frame);
        // A shot at full energy costs 10.
        Assert.Equal(90, enemy.energy);
        // The shot started inside the enemy.
        PlayUntil(() => player.health < 100);
        Assert.Equal(95, player.health);
        Assert.Contains(player.plasmaCannonHit, AudioSource.played);
        Assert.Equal(0.95f, player.healthBar.localScale.x, 3);
        var colour = player.healthBar.GetComponent<Image>().color;
        // At 95 health the bar is 0.95 wide and its colour has r 0.05 and g 0.95.
        Assert.Equal((0.05f, 0.95f), (MathF.Round(colour.r, 3), MathF.Round(colour.g, 3)));
    }

    [Fact]
    public void PickupsRefillEnergyAndRepair()
    {
        var player = StartGame();
        (player.energy, player.health) = (20, 50);
        var (battery, repair) = (GameObject.FindGameObjectWithTag("Battery"), GameObject.FindGameObjectWithTag("Repair"));
        var clips = new[] { battery, repair }.Select(o => o.GetComponent<AudioSource>().clip);
        Place(battery, 0, player.transform.position.y + 1.5f, 0);
        Place(repair, 0, player.transform.position.y + 2, 0);
        AudioSource.played.Clear(); // a pickup spawned on the ship may be taken in the first frame
        PlayUntil(() => repair == null);
        Assert.True(battery == null);
        Assert.Equal((100, 75), (player.energy, player.health));
        // The battery, 1.5 units ahead, is taken before the repair at 2, so their clips play in
        // that order.
        Assert.Equal(clips, AudioSource.played);
    }

    [Fact]
    public void ShipsRegenerateEveryHalfSecond()
    {
        var player = StartGame();
        var enemy = Enemy.GetComponent<EnemyController>();
        enemy.health = 50;
        (player.energy, enemy.energy) = (20, 5);
        Scenes.Play(0.5f);
        // The player's health stays at its maximum.
        Assert.Equal((100, 25, 51, 10), (player.health, player.energy, enemy.health, enemy.energy));
    }

    [Fact]
    public void ANewWaveComesWhenTheLastEnemyIsGone()
    {
        var player = StartGame();
        player.transform.position = new Vector3(100, 100);
        int batteries = Count("Battery"), repairs = Count("Repair");
        Object.Destroy(Enemy);
        Scenes.Play(2 * Frame);
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // Wave 2 brings two enemies, at whole-number positions within 31 units of the origin on
        // each axis, each aimed at the player.
        Assert.Equal((2, 2), (Game.wave, enemies.Length));
        foreach (var e in enemies)
        {
            var p = e.transform.position;
            Assert.True(p.x == MathF.Round(p.x) && p.y == MathF.Round(p.y) && Math.Abs(p.x) <= 31 && Math.Abs(p.y) <= 31);
            Assert.Same(player.transform, e.GetComponent<EnemyMovement>().player);
        }
        // The new wave also adds four batteries and four repairs.
        Assert.Equal((batteries + 4, repairs + 4), (Count("Battery"), Count("Repair")));
    }

    [Fact]
    public void TheHudShowsWaveEnemiesAndMoney()
    {
        StartGame();
        Game.currency = 250;
        Scenes.Play(Frame);
        Assert.Equal("Wave 1\nEnemies Remaining 1\n$250", Shown("Info"));
    }

    [Fact]
    public void KeysBuyUpgradesWithTheMoney()
    {
        var player = StartGame();
        Game.currency = 99;
        Input.PressKey("1");
        Scenes.Play(Frame);
        // 99 falls one short of the first health upgrade, so money, level and labels stay as they
        // were.
        Assert.Equal((99, 1, "Health - 1", "$100"), (Game.currency, Game.stats.healthLevel, Shown("HealthText"), Shown("HealthCost")));
        Game.currency = 100 + 150 + 250;
        foreach (var key in new[] { "1", "2", "3" })
        {
            Input.PressKey(key);
            Scenes.Play(Frame);
        }
        // Spending exactly 100 + 150 + 250 leaves 0, and each next cost is double the last.
        Assert.Equal(0, Game.currency);
        var shop = new[] { "HealthText", "HealthCost", "EnergyText", "EnergyCost", "DamageText", "DamageCost" }.Select(Shown);
        Assert.Equal(new[] { "Health - 2", "$200", "Energy - 2", "$300", "Damage - 2", "$500" }, shop);
        Assert.Equal((200, 200), (player.maxHealth, player.maxEnergy));
        ShootEnemy();
        // Damage level 2 makes one shot take 20 instead of 15.
        Assert.Equal(80, Enemy.GetComponent<EnemyController>().health);
    }

    [Fact]
    public void GameOverReturnsToTheMenuForANewGame()
    {
        var player = StartGame();
        var menu = GameObject.Find("MenuManager");
        player.health = 5;
        Place(Enemy, 0, player.transform.position.y + 5, 180);
        // Turned to 180 the enemy faces the ship, and one 5-point hit brings its 5 health to 0.
        PlayUntil(() => player.health == 0);
        Assert.Equal("Game Over\nYou Reached Wave: 1\nAnd Killed 0 Enemies", Shown("GameOverText"));
        Scenes.Play(10.1f);
        // Within 10.1 s of game over the menu scene is back: the old MenuManager is destroyed and
        // exactly one is active.
        Assert.True(menu == null);
        Assert.Single(Object.FindObjectsOfType<MenuManager>());
        Scenes.Paint("body", 1, 2, 3);
        GameObject.Find("MenuManager").GetComponent<MenuManager>().startGame();
        Scenes.Play(2 * Frame);
        Assert.Equal("Wave 1\nEnemies Remaining 1\n$0", Shown("Info"));
    }
}
