/*
 * Drives Scene1 through the Play harness and checks the level: the run restored from PlayerPrefs,
 * waves and bosses, ship movement, damage and levelling, each weapon kind, drops, the HUD and the
 * scene that each ending leads to. Tests either call Level or write PlayerPrefs keys themselves
 * between Play.Begin and "load Scene1", then step time with "frames N" and read state through
 * Play.Find, Engine and PlayerPrefs. StopWaves disables the EnemySpawner and Guns.enabled = false
 * the player's ShipShooting, so that with both off, health changes come from what Spawn, Cannon
 * and Shot place, with damage set by hand.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    // Scene1 from Menu, as the example plays it, with the run that PlayerPrefs holds.
    static LevelController Level(int level = 0, int ship = 0, params int[] upgrades)
    {
        Play.Begin();
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("Ship", ship);
        // Each upgrade index becomes a key set to 1, so Level(0, 0, 12) sets HavingUpgrade12, and
        // every key is written before the load.
        foreach (int upgrade in upgrades) PlayerPrefs.SetInt("HavingUpgrade" + upgrade, 1);
        Play.Run("load Scene1", "frames 1");
        return Play.Find<LevelController>("GameController");
    }

    static void StopWaves()
    {
        Play.Find<EnemySpawner>("GameController").enabled = false;
    }

    static GameObject Spawn(string path, float x, float y)
    {
        return Object.Instantiate(Resources.Load<GameObject>(path), new Vector3(x, y, 0), new Quaternion(0, 0, 0, 0));
    }

    static Enemy Cannon(float x, float y)
    {
        Enemy cannon = Spawn("Enemies/Enemy1/enemy1", x, y).GetComponent<Enemy>();
        // The flag is set before the frame runs, so the enemy's first frame already sees it; tests
        // that load Scene1 without "frames 1" get their first scene frame here.
        cannon.cannon = true;
        Play.Run("frames 1");
        return cannon;
    }

    static ShipControl Ship { get { return Play.Find<ShipControl>("Player"); } }
    static ShipShooting Guns { get { return Play.Find<ShipShooting>("Player"); } }
    static string Label(string name) { return Play.Find<Text>(name).text; }
    static GameObject[] Enemies() { return GameObject.FindGameObjectsWithTag("Enemy"); }
    /// <summary>
    /// Names must match exactly, so instantiated copies are counted under their "(Clone)" names.
    /// </summary>
    static int Count(string name) { return Engine.ActiveObjects().Count(go => go.name == name); }

    static void KillAll()
    {
        foreach (GameObject enemy in Enemies()) enemy.GetComponent<Enemy>().currentHealth = 0;
        // The 40 frames let the deaths, their rewards and whatever follows play out before the
        // caller checks.
        Play.Run("frames 40");
    }

    [Fact]
    public void LevelStartRestoresTheRun()
    {
        Play.Begin();
        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("Ship", 2);
        PlayerPrefs.SetInt("HavingUpgrade0", 1);
        // These carried-over values are expected back unchanged, while the untouched ammo slots
        // show ship 2's starting counts.
        PlayerPrefs.SetInt("Kills", 5);
        PlayerPrefs.SetInt("CurrentHealth", 7);
        PlayerPrefs.SetInt("Ammo1", 3);
        Play.Run("load Scene1", "frames 1");
        LevelController lc = Play.Find<LevelController>("GameController");
        Assert.Equal(new[] { 5, 1, 5 }, new[] { lc.level, lc.loop, lc.kills });
        Assert.True(lc.playerUpgrades[0]);
        // Ship 2 is expected at 16 maximum health, against the 12 that
        // HudShowsTheShipAndSwitchesWeapons shows for ship 0.
        Assert.Equal(new[] { 16, 7 }, new[] { Ship.maxHealth, Ship.currentHealth });
        Assert.Equal("Ships/Ship2", Play.Find<SpriteRenderer>("Player").sprite.name);
        Assert.Equal(new[] { 600, 3, 50, 10 }, Guns.ammo);
        // A null right spawn means one gun, which is why TwoGunsPayTwiceAndEnergySavingPaysLess
        // expects one energy bullet from ship 2 and two from ship 0.
        Assert.Null(Guns.bulletSpawnR);
        Assert.Equal(new Color32(42, 24, 0, 1), Camera.main.backgroundColor);
        Assert.True(Play.Logged("interstitial shown"));
    }

    [Fact]
    public void ThreeWavesAlongTheirPatternsThenTheBoss()
    {
        LevelController lc = Level();
        Assert.Equal("Wave 1", Label("WaveNumber"));
        Assert.False(Play.Logged("interstitial"));
        Guns.enabled = false;
        Play.Run("frames 450");
        // The columns are 77 apart from 45 (45 + 77 × 5 = 430), and each enemy must be within 4
        // units of one of them.
        float[] columns = { 45, 122, 199, 276, 353, 430 };
        Assert.Equal(6, Enemies().Length);
        foreach (GameObject enemy in Enemies())
        {
            Assert.Equal(700, enemy.transform.position.y);
            Assert.Contains(columns, x => System.Math.Abs(enemy.transform.position.x - x) <= 4);
        }
        GameObject dying = Enemies()[0];
        Vector3 at = dying.transform.position;
        dying.GetComponent<Enemy>().currentHealth = 0;
        Play.Run("frames 20");
        // A dying enemy is expected to hold its place for the 20 frames.
        Assert.Equal(at, dying.transform.position);
        foreach (string label in new[] { "Wave 2", "Wave 3" })
        {
            KillAll();
            Assert.Equal(label, Label("WaveNumber"));
            // 700 frames is more than the 450 the first wave needed to reach y 700.
            Play.Run("frames 700");
        }
        KillAll();
        Assert.True(GameObject.Find("boss0").GetComponent<Enemy>().boss1);
        Assert.Equal("Enemies/Boss0/boss0_ac", GameObject.Find("boss0").GetComponent<Animator>().runtimeAnimatorController.name);
        Assert.True(lc.bossAlive);
    }

    [Fact]
    public void EnemiesShootAndDieWithTheirRewards()
    {
        LevelController lc = Level(0, 0, 12);
        // Stepping one frame at a time stops the loop on the frame of the first kill, with 1200
        // frames at most.
        for (int i = 0; i < 1200 && lc.kills == 0; i++) Play.Run("frames 1");
        Assert.Equal(lc.kills, Ship.currentXp);
        Assert.Equal(lc.kills, Count("explosion(Clone)"));
        Play.Run("frames 400");
        // Any one of three signs counts as enemy fire, because a bullet may already be gone or may
        // have missed: a logged enemy0bullet, a live clone, or health below the starting 12.
        Assert.True(Play.Logged("enemy0bullet") || Count("enemy0bullet(Clone)") > 0 || Ship.currentHealth < 12);
    }

    static GameObject Shot(string path, Vector3 at, int damage)
    {
        GameObject shot = Spawn(path, at.x, at.y);
        // Damage is set on whichever of the three projectile kinds the prefab carries, so this one
        // helper fires both enemy and player shots.
        if (shot.GetComponent<EnemyBullet>() != null) shot.GetComponent<EnemyBullet>().damage = damage;
        if (shot.GetComponent<Bullet>() != null) shot.GetComponent<Bullet>().damage = damage;
        if (shot.GetComponent<EnergyBullet>() != null) shot.GetComponent<EnergyBullet>().damage = damage;
        return shot;
    }

    static void Equip(params int[] weapons)
    {
        // Slots are 1-based: Equip(16, 17, 14, 15) writes WeaponInSlot1 = 16 through WeaponInSlot4
        // = 15.
        for (int i = 0; i < weapons.Length; i++) PlayerPrefs.SetInt("WeaponInSlot" + (i + 1), weapons[i]);
    }

    [Fact]
    public void TheShipMovesLevelsUpTakesHitsAndRevivesOnce()
    {
        Level(0, 0, 13);
        StopWaves();
        Play.Run("key D 10", "hold 100 300 5", "frames 1");
        Assert.Equal(270, Ship.transform.position.x);
        // 15 xp is exactly the level-1 threshold, so the ship reaches level 2 with 0 xp left, one
        // pending level-up and a next threshold of 22.
        Ship.currentXp = 15;
        Play.Run("frames 1");
        Assert.Equal(new[] { 2, 1, 0, 22 }, new[] { Ship.playerLevel, Ship.leveledUp, Ship.currentXp, Ship.maxXp });
        Shot("Enemies/Enemy0/enemy0bullet", Ship.transform.position, 5);
        Play.Run("frames 2");
        // 12 - 5 = 7, and the bullet is used up by the hit.
        Assert.Equal(7, Ship.currentHealth);
        Assert.Equal(0, Count("enemy0bullet(Clone)"));
        Shot("Enemies/Enemy0/enemy0bullet", Ship.transform.position, 20);
        Play.Run("frames 2");
        // 20 damage on 7 health would kill, but with upgrade 13 the ship is left at 1 health and
        // given one shield.
        Assert.Equal(new[] { 1, 1 }, new[] { Ship.currentHealth, Guns.shieldAmount });
        Shot("Enemies/Enemy0/enemy0bullet", Ship.transform.position, 20);
        Play.Run("frames 70");
        // The shield takes this hit whole: health stays at 1 and the shield count drops to 0, and
        // the shield object is gone after 70 frames.
        Assert.Equal(new[] { 1, 0 }, new[] { Ship.currentHealth, Guns.shieldAmount });
        Assert.Null(GameObject.Find("PlayerShield"));
        Shot("Enemies/Enemy0/enemy0bullet", Ship.transform.position, 20);
        Play.Run("frames 2");
        // With the one revive spent, the next lethal hit ends the run on the score screen.
        Assert.Equal("ScoreScene", Engine.scene);
    }

    [Fact]
    public void ShipFourDodgesSomeBullets()
    {
        Level(0, 4);
        StopWaves();
        Ship.currentHealth = 100;
        for (int i = 0; i < 40; i++)
        {
            Shot("Enemies/Enemy0/enemy0bullet", Ship.transform.position, 1);
            Play.Run("frames 1");
        }
        // 61 to 99 health means between 1 and 39 of the 40 one-damage bullets hit.
        Assert.InRange(Ship.currentHealth, 61, 99);
        // Each bullet that hits is gone and each dodged one remains, so the damage taken equals 40
        // minus the bullets left.
        Assert.Equal(100 - Ship.currentHealth, 40 - Count("enemy0bullet(Clone)"));
    }

    [Fact]
    public void EachWeaponKindFiresAtTheEnemies()
    {
        Play.Begin();
        Equip(16, 17, 14, 15);
        Play.Run("load Scene1");
        StopWaves();
        Enemy cannon = Cannon(240, 600);
        Ship.currentHealth = 1000;
        // Cannon's single frame is enough for weapon 16 to leave 10 Bullet clones and spend 6 of
        // slot 0's 800.
        Assert.Equal(10, Count("Bullet(Clone)"));
        Assert.Equal(800 - 6, Guns.ammo[0]);

        Play.Run("press btnWeapon2", "frames 80");
        Assert.Equal(60 - 8, Guns.ammo[1]);
        Assert.True(Play.Logged("DMG: 6"));
        Assert.True(cannon.currentHealth <= 200 - 3 * 6);

        Play.Run("press btnWeapon3", "frames 2");
        Laser laser = GameObject.FindGameObjectWithTag("Laser").GetComponent<Laser>();
        Assert.True(laser.homing);
        // The homing laser is expected to end at the cannon's y of 600.
        Assert.Equal(600, laser.GetComponent<LineRenderer>().positions[1].y);
        int health = cannon.currentHealth;
        Play.Run("frames 30");
        // 30 frames give 2 or 3 damage, depending on where the ten-frame ticks fall.
        Assert.InRange(health - cannon.currentHealth, 2, 3);

        Play.Run("press btnWeapon4", "frames 1");
        Assert.Null(GameObject.FindGameObjectWithTag("Laser"));
        Assert.Equal(10, Count("FreezingBullet(Clone)"));
        Assert.Equal(15 - 2, Guns.ammo[3]);
        Play.Run("frames 100");
        Assert.True(cannon.frozen);
    }

    [Fact]
    public void HudShowsTheShipAndSwitchesWeapons()
    {
        Level();
        StopWaves();
        Ship.currentHealth = 6;
        Ship.currentXp = 3;
        Guns.ammo[1] = 15;
        Play.Run("press btnWeapon2", "frames 1");
        Assert.Equal("6/12", Label("Health"));
        // The fill values are 6 of 12 health, 3 of 15 xp and 15 of slot 1's 60 ammo.
        Assert.Equal(new[] { 0.5f, 0.2f, 0.25f }, new[] { Play.Find<Image>("HealthBar").fillAmount, Play.Find<Image>("XpBar").fillAmount, Play.Find<Image>("AmmoBar2").fillAmount });
        Assert.Equal(1, Guns.currentWeapon);
        Assert.Equal(180, GameObject.Find("ImgWeaponSelected").transform.position.x);
        string[] keys = { "Slash", "Period", "Comma", "M" };
        for (int i = 0; i < 4; i++)
        {
            Play.Run("key " + keys[i]);
            Assert.Equal(3 - i, Guns.currentWeapon);
        }
        // The marker sits at x = 60 + 120 × weapon index: 180 for weapon 1, and 60 once M selects
        // weapon 0.
        Assert.Equal(60, GameObject.Find("ImgWeaponSelected").transform.position.x);
    }

    [Fact]
    public void DropsFallAndRefillUpToTheMaximum()
    {
        Level();
        StopWaves();
        Drop drop = Resources.Load<Enemy>("Enemies/Enemy0/enemy0").drop.GetComponent<Drop>();
        Drop ammo = Object.Instantiate(drop, new Vector3(Ship.transform.position.x, 400, 0), Quaternion.identity);
        Play.Run("frames 1");
        // One frame takes the drop from 400 to 394, a fall of 6 per frame.
        Assert.Equal(394, ammo.transform.position.y);
        ammo.type = 1;
        Guns.ammo[1] = 10;
        Play.Run("frames 30");
        Assert.Equal(20, Guns.ammo[1]);
        Assert.True(Play.Logged("audio: Sounds/Pickup"));
        Assert.Null(GameObject.Find("drop(Clone)"));

        Drop[] full = { Object.Instantiate(drop, Ship.transform.position + new Vector3(0, 100, 0), Quaternion.identity), Object.Instantiate(drop, Ship.transform.position + new Vector3(0, 100, 0), Quaternion.identity) };
        Play.Run("frames 1");
        full[0].type = 0;
        full[1].type = 4;
        Guns.ammo[0] = 790;
        Ship.currentHealth = 11;
        Play.Run("frames 20");
        // Types 0 and 4 stop at the maxima: ammo 790 becomes 800 and health 11 becomes 12.
        Assert.Equal(new[] { 800, 12 }, new[] { Guns.ammo[0], Ship.currentHealth });
    }

    [Fact]
    public void TheGateOpensToTheGreatCannonWhoseEndEndsTheLevel()
    {
        Play.Begin();
        PlayerPrefs.SetInt("Level", 1);
        Play.Run("load Scene1");
        Play.Find<EnemySpawner>("GameController").testing = true;
        Play.Run("frames 40");
        Guns.enabled = false;
        Assert.Equal(440, GameObject.Find("boss1gate(Clone)").transform.position.y);
        Enemy[] cannons = Enemies().Select(go => go.GetComponent<Enemy>()).ToArray();
        Assert.Equal(2, cannons.Count(cannon => cannon.cannon));
        // The boss bar adds up both cannons, so 200 in all; 10 damage gives 190/200 and a fill of
        // 0.95.
        Assert.Equal("200/200", Label("BossHealth"));
        cannons[0].currentHealth -= 10;
        Play.Run("frames 1");
        Assert.Equal("190/200", Label("BossHealth"));
        Assert.Equal(0.95f, Play.Find<Image>("BossHealthBar").fillAmount);
        KillAll();
        // The great cannon only appears 60 frames after the cannons die.
        Assert.Null(GameObject.Find("boss1greatcannon(Clone)"));
        Play.Run("frames 60");
        Enemy great = GameObject.Find("boss1greatcannon(Clone)").GetComponent<Enemy>();
        Assert.True(great.greatCannon);
        Assert.Equal(new Vector3(240, 692, 0), great.transform.position);
        Assert.Equal("100/100", Label("BossHealth"));
        great.currentHealth = 0;
        Play.Run("frames 40");
        Assert.Equal("ChestScene", Engine.scene);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void EndLevelSavesTheRunAndOpensTheChest()
    {
        LevelController lc = Level();
        StopWaves();
        Guns.enabled = false;
        Enemy boss = Spawn("Enemies/Boss0/boss0", 240, 700).GetComponent<Enemy>();
        boss.boss1 = true;
        Play.Run("frames 1");
        lc.kills = 3;
        Ship.currentXp = 7;
        Ship.currentHealth = 9;
        Ship.leveledUp = 2;
        Guns.ammo = new[] { 500, 30, 20, 4 };
        boss.currentHealth = 0;
        Play.Run("frames 40");
        Assert.Equal("ChestScene", Engine.scene);
        string[] keys = { "Level", "Kills", "CurrentExp", "LeveledTimes", "CurrentHealth", "Ammo0", "Ammo1", "Ammo2", "Ammo3" };
        // The boss kill is counted in: Kills goes from 3 to 4, CurrentExp from 7 to 8 and Level
        // from 0 to 1. Health, level-ups and the four ammo counts are saved as set.
        Assert.Equal(new[] { 1, 4, 8, 2, 9, 500, 30, 20, 4 }, keys.Select(key => PlayerPrefs.GetInt(key)));
    }

    [Fact]
    public void DeathOpensTheScoreScreenEscapeTheMenuAndQuittingResetsTheRun()
    {
        LevelController lc = Level(2, 0, 5);
        lc.kills = 6;
        Ship.currentHealth = 0;
        Play.Run("frames 1");
        Assert.Equal("ScoreScene", Engine.scene);
        // Zero health ends the run within one frame, and the saved state holds Kills 6,
        // PlayerLevel 1 and CurrentExp 0.
        Assert.Equal(new[] { 1, 0, 6 }, new[] { PlayerPrefs.GetInt("PlayerLevel"), PlayerPrefs.GetInt("CurrentExp"), PlayerPrefs.GetInt("Kills") });

        Level(2, 0, 5);
        Play.Run("key Escape");
        Assert.Equal("Menu", Engine.scene);

        Level(2, 0, 5);
        Engine.Quit();
        // Quitting mid-run marks owned upgrade 5 as -1 and sets Level back to 0 and PlayerLevel to
        // 1.
        Assert.Equal(new[] { -1, 0, 1 }, new[] { PlayerPrefs.GetInt("HavingUpgrade5"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("PlayerLevel") });
    }

    [Fact]
    public void Boss0EntersSwaysFiresFreezesAndDies()
    {
        Level();
        StopWaves();
        Ship.currentHealth = 1000;
        GameObject go = new GameObject("Boss0");
        go.transform.position = new Vector3(240, 705, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(96, 64);
        Boss0 boss = go.AddComponent<Boss0>();
        Play.Run("frames 5");
        // Coming in from 705, the boss is expected to stop at y 700 within 5 frames.
        Assert.Equal(700, go.transform.position.y);
        Play.Run("frames 40");
        Assert.NotEqual(240, go.transform.position.x);
        Shot("Weapons/Type 1/Bullet", go.transform.position, 30);
        GameObject freezing = Spawn("Weapons/Type 4/FreezingBullet", go.transform.position.x, go.transform.position.y);
        Play.Run("frames 3");
        Object.Destroy(freezing);
        // After the 30-damage bullet and the freezing bullet, the boss is at 69 health and frozen.
        Assert.Equal(69, boss.health);
        Assert.True(boss.frozen);
        int shots = 0;
        // Polls in 10-frame steps, up to 800 frames, until an enemy0bullet clone exists.
        for (int i = 0; i < 80 && shots == 0; i++)
        {
            Play.Run("frames 10");
            shots = Count("enemy0bullet(Clone)");
        }
        Assert.True(shots > 0);
        boss.health = 0;
        Play.Run("frames 1");
        Assert.True(boss.dead);
        // Dying turns the collider into a trigger, and the boss then keeps its place.
        Assert.True(go.GetComponent<BoxCollider2D>().isTrigger);
        Vector3 at = go.transform.position;
        Play.Run("frames 20");
        Assert.Equal(at, go.transform.position);
    }

    [Fact]
    public void BossesTakeDoubleDamageOnlyFromFlaggedShots()
    {
        Level(1);
        StopWaves();
        Guns.enabled = false;
        Enemy cannon = Cannon(100, 600);
        Assert.Equal(100, cannon.currentHealth);
        Shot("Weapons/Type 1/Bullet", cannon.transform.position, 3).GetComponent<Bullet>().bossDoubleDamage = true;
        Play.Run("frames 1");
        // bossDoubleDamage doubles damage on the cannon: 3 takes it from 100 to 94, an unflagged 3
        // from 94 to 91, and a flagged explosion of 2 from 91 to 87.
        Assert.Equal(94, cannon.currentHealth);
        Shot("Weapons/Type 1/Bullet", cannon.transform.position, 3);
        Play.Run("frames 1");
        Assert.Equal(91, cannon.currentHealth);
        Explosion explosion = Spawn("Weapons/Type 2/explosion", 100, 600).GetComponent<Explosion>();
        explosion.damage = 2;
        explosion.bossDoubleDamage = true;
        Play.Run("frames 1");
        Assert.Equal(87, cannon.currentHealth);

        Enemy enemy = Spawn("Enemies/Enemy1/enemy1", 300, 400).GetComponent<Enemy>();
        Play.Run("frames 1");
        Shot("Weapons/Type 1/Bullet", enemy.transform.position, 3).GetComponent<Bullet>().bossDoubleDamage = true;
        Play.Run("frames 1");
        Assert.Equal(7, enemy.currentHealth);
    }

    [Fact]
    public void LaserEnergyAndFreezingHitsShareOneTenFrameTick()
    {
        Level(1);
        StopWaves();
        Guns.enabled = false;
        Ship.currentHealth = 1000;
        Enemy cannon = Cannon(240, 600);
        Spawn("Weapons/Type 3/Laser", 240, 300).GetComponent<Laser>().damage = 1;
        Shot("Weapons/Type 3/EnergyBullet", cannon.transform.position, 1);
        Spawn("Weapons/Type 4/FreezingBullet", 240, 600);
        Play.Run("frames 31");
        // 31 frames hold three ten-frame ticks; the three sources share one tick, so the cannon
        // loses 3 in all.
        Assert.Equal(100 - 3, cannon.currentHealth);
    }

    [Fact]
    public void LevelUpCarriesTheRestOverOneLevelAFrame()
    {
        Level();
        StopWaves();
        // One level per frame: 40 - 15 = 25 at level 2 needing 22, then 25 - 22 = 3 at level 3
        // needing 33, with leveledUp counting both.
        Ship.currentXp = 40;
        Play.Run("frames 1");
        Assert.Equal(new[] { 25, 22, 2 }, new[] { Ship.currentXp, Ship.maxXp, Ship.playerLevel });
        Play.Run("frames 1");
        Assert.Equal(new[] { 3, 33, 3, 2 }, new[] { Ship.currentXp, Ship.maxXp, Ship.playerLevel, Ship.leveledUp });
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
    }

    /// <summary>
    /// Weapon 6 draws on ammo slot 2, which holds 75 for ship 0 and 50 for ship 2. Ship 0's two
    /// guns pay 2 × 3 = 6, or 2 × 2 = 4 with upgrade 6, and ship 2 pays 3. An upgrade of -1 writes
    /// a key that no upgrade index uses.
    /// </summary>
    [Theory]
    [InlineData(0, -1, 75 - 6)]
    [InlineData(0, 6, 75 - 4)]
    [InlineData(2, -1, 50 - 3)]
    public void TwoGunsPayTwiceAndEnergySavingPaysLess(int ship, int upgrade, int ammoLeft)
    {
        Play.Begin();
        Equip(6);
        PlayerPrefs.SetInt("Ship", ship);
        PlayerPrefs.SetInt("HavingUpgrade" + upgrade, 1);
        Play.Run("load Scene1");
        StopWaves();
        Cannon(100, 600);
        Assert.Equal(ammoLeft, Guns.ammo[2]);
        Assert.Equal(ship == 0 ? 2 : 1, Count("EnergyBullet(Clone)"));
    }

    [Fact]
    public void ShortAmmoIsBoughtWithHealthOnlyWithTheUpgrade()
    {
        foreach (bool upgrade in new[] { true, false })
        {
            Play.Begin();
            Equip(6);
            PlayerPrefs.SetInt("Ammo2", 2);
            if (upgrade) PlayerPrefs.SetInt("HavingUpgrade17", 1);
            Play.Run("load Scene1");
            StopWaves();
            Cannon(100, 600);
            // 2 ammo is below what a shot costs, so no energy bullet is fired. With upgrade 17, 1
            // health buys ammo (12 to 11, 2 to 17); without it nothing changes.
            Assert.Equal(upgrade ? new[] { 11, 17 } : new[] { 12, 2 }, new[] { Ship.currentHealth, Guns.ammo[2] });
            Assert.Equal(0, Count("EnergyBullet(Clone)"));
        }
    }

    [Fact]
    public void GeneratedAmmoStopsAtTheMaximum()
    {
        Play.Begin();
        Equip(7);
        PlayerPrefs.SetInt("HavingUpgrade7", 1);
        int[] max = { 800, 60, 75, 15 };
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt("Ammo" + i, max[i] - 1);
        PlayerPrefs.SetInt("Ammo3", 5);
        Play.Run("load Scene1", "frames 1");
        // Slot 3 goes from 5 to 4, and exactly one of the other three slots is topped up, stopping
        // at its maximum.
        Assert.Equal(4, Guns.ammo[3]);
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => Guns.ammo[i] == max[i]));
        Assert.Equal(2, Enumerable.Range(0, 3).Count(i => Guns.ammo[i] == max[i] - 1));

        LevelController lc = Level(0, 0, 14);
        StopWaves();
        Guns.ammo = new[] { 799, 59, 74, 14 };
        // Thirty enemies stand 13 apart, from x 40 to x 417.
        for (int i = 0; i < 30; i++) Spawn("Enemies/Enemy0/enemy0", 40 + 13 * i, 500);
        Play.Run("frames 1");
        KillAll();
        Assert.Equal(30, lc.kills);
        // Upgrade 14 adds ammo on kills, but after 30 kills no slot is past its maximum and at
        // least one has reached it.
        Assert.All(Enumerable.Range(0, 4), i => Assert.InRange(Guns.ammo[i], max[i] - 1, max[i]));
        Assert.Contains(Enumerable.Range(0, 4), i => Guns.ammo[i] == max[i]);
    }

    [Fact]
    public void UtilitiesRepairShieldAndBoostTheNextShot()
    {
        Play.Begin();
        Equip(3, 0, 11, 19);
        PlayerPrefs.SetInt("HavingUpgrade7", 1);
        PlayerPrefs.SetInt("CurrentHealth", 11);
        Play.Run("load Scene1", "frames 1");
        StopWaves();
        Cannon(100, 600);
        // Health 11 is repaired to 12, and slot 3 then drops to 11 after the shield and to 6 after
        // the boost.
        Assert.Equal(new[] { 12, 14 }, new[] { Ship.currentHealth, Guns.ammo[3] });
        Play.Run("press btnWeapon3");
        Assert.Equal(11, Guns.ammo[3]);
        Assert.Equal(1, Guns.shieldAmount);
        Assert.NotNull(GameObject.Find("PlayerShield"));
        Play.Run("press btnWeapon4", "press btnWeapon2");
        Assert.Equal(6, Guns.ammo[3]);
        // The two Bullet clones weapon 0 fires after the boost each carry 8 damage.
        Assert.All(Engine.ActiveObjects().Where(go => go.name == "Bullet(Clone)"), go => Assert.Equal(8, go.GetComponent<Bullet>().damage));
        Assert.Equal(2, Count("Bullet(Clone)"));
    }

    [Fact]
    public void BurstWeaponsFireThreeShotsApart()
    {
        Play.Begin();
        Equip(0, 5);
        Play.Run("load Scene1");
        StopWaves();
        Ship.currentHealth = 1000;
        Cannon(100, 600);
        Play.Run("press btnWeapon2", "frames 6");
        Assert.Equal(2, Count("Rocket2(Clone)"));
        Play.Run("frames 14");
        // 2 rockets after 6 frames and 6 after 20 show three bursts spread apart, costing 6 of
        // slot 1's 60.
        Assert.Equal(6, Count("Rocket2(Clone)"));
        Assert.Equal(60 - 6, Guns.ammo[1]);
    }
}
