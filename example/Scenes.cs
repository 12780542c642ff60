/*
 * Builds in code every scene and prefab that the game's scripts need. Register runs only once. It
 * first builds the prefabs through Engine.AddPrefab, so that Resources.Load finds them by path,
 * and then records a builder for each scene name for Engine.LoadScene to run later. The helpers
 * Make, Box, Art, Ui, Button, Text and Bar each create an object or add one component. Each scene
 * builder combines them, wiring buttons, bars and slots into the fields of that scene's controller
 * scripts. Animator controllers are registered with timed events that play the part of animation
 * endings.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs of the game, each with just the objects, tags, components and fields
/// that the scripts look up. Art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by the first Register call, so a second call returns before building a second set of
    /// prefabs.
    /// </summary>
    static bool registered;

    public static void Register()
    {
        if (registered) return;
        registered = true;
        RegisterPrefabs();
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("ShipSelect", ShipSelect);
        Engine.AddScene("WeaponSelect", WeaponSelect);
        Engine.AddScene("Scene1", Scene1);
        Engine.AddScene("ChestScene", ChestScene);
        Engine.AddScene("UpgradeScene", UpgradeScene);
        Engine.AddScene("ScoreScene", ScoreScene);
    }

    /// <summary>
    /// Every object starts at z 0 with the given tag; outside AddPrefab it joins the scene being
    /// built.
    /// </summary>
    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static void Art(GameObject go, string path)
    {
        // Unless something is already registered under the path, this Engine gives a blank sprite
        // named by the path, and show prints that name after "sprite".
        go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(path);
    }

    static GameObject Ui(string name, float x, float y)
    {
        GameObject go = Make(name, x, y);
        // Adding a RectTransform swaps out the object's Transform; Engine.AddComponent carries its
        // position, rotation, scale, parent and children over.
        go.AddComponent<RectTransform>();
        return go;
    }

    static Button Button(string name, float x, float y)
    {
        GameObject go = Ui(name, x, y);
        // The Image comes first, so a button also shows a fill value in the show output.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static Text Text(string name, float x, float y)
    {
        return Ui(name, x, y).AddComponent<Text>();
    }

    static Image Bar(string name, float x, float y)
    {
        return Ui(name, x, y).AddComponent<Image>();
    }

    static void Camera()
    {
        GameObject go = Make("Main Camera", 240, 400, "MainCamera");
        // Make puts every object at z 0, so the camera is moved back to -10 afterwards.
        go.transform.position = new Vector3(240, 400, -10);
        go.AddComponent<Camera>();
    }

    // A tappable slot: tag Slot, its script, a collider, and child 0 showing the icon.
    static GameObject Slot<T>(string name, float x, float y) where T : Component
    {
        GameObject slot = Make(name, x, y, "Slot");
        slot.AddComponent<T>();
        Box(slot, 64, 64);
        // The icon is made at the slot's own position and is the slot's only child, which makes it
        // child 0.
        GameObject icon = Make(name + "Icon", x, y);
        icon.AddComponent<SpriteRenderer>();
        icon.transform.parent = slot.transform;
        return slot;
    }

    // An object whose child holds the description text.
    static void Description(string name, float x, float y)
    {
        GameObject holder = Make(name, x, y);
        // The Text becomes the holder's only child, at the same point.
        Text(name + "Text", x, y).transform.parent = holder.transform;
    }

    static void Menu()
    {
        Camera();
        Make("AdController", 0, 0).AddComponent<AdController>();
    }

    static void ShipSelect()
    {
        Camera();
        GameObject controller = Make("ShipSelect", 0, 0);
        controller.AddComponent<ShipController>();
        ShipSelectController select = controller.AddComponent<ShipSelectController>();
        select.btnLeft = Button("btnLeft", 60, 150);
        select.btnBack = Button("btnBack", 180, 60);
        select.btnAccept = Button("btnAccept", 300, 60);
        select.btnRight = Button("btnRight", 420, 150);
        // Three slots in a row at y 300: slot1 at x 100, slot2 at 240 and slot3 at 380.
        for (int i = 0; i < 3; i++) Slot<ShipSlot>("slot" + (i + 1), 100 + 140 * i, 300);
        Description("ShipDescription", 240, 200);
        // ShipChoose starts on slot1's position.
        Make("ShipChoose", 100, 300);
    }

    static void WeaponSelect()
    {
        Camera();
        GameObject controller = Make("WeaponSelect", 0, 0);
        controller.AddComponent<WeaponController>();
        WeaponSelectController select = controller.AddComponent<WeaponSelectController>();
        select.btnPlay = Button("btnPlay", 400, 40);
        select.btnSelect = Button("btnSelect", 240, 40);
        // Five weapon slots in a column at x 80, from slot1 at y 540 down to slot5 at y 220.
        for (int i = 0; i < 5; i++) Slot<Slot>("slot" + (i + 1), 80, 540 - 80 * i);
        // Four more slots, slot1u to slot4u, in a row at y 130 and x 90, 190, 290 and 390.
        for (int i = 0; i < 4; i++) Slot<Slot>("slot" + (i + 1) + "u", 90 + 100 * i, 130);
        Description("WeaponDescription", 300, 400);
        // Each marker starts on the first slot of its group: WeaponChoose on slot1 and
        // WeaponUsedChoose on slot1u.
        Make("WeaponChoose", 80, 540);
        Make("WeaponUsedChoose", 90, 130);
    }

    static void Scene1()
    {
        Camera();
        // The GameController tag is how Rocket finds LevelController, so the tag and the
        // LevelController must stay on this object.
        GameObject controller = Make("GameController", 0, 0, "GameController");
        controller.AddComponent<ShipController>();
        controller.AddComponent<WeaponController>();
        controller.AddComponent<EnemyController>();
        controller.AddComponent<LevelController>();
        controller.AddComponent<EnemySpawner>();
        GuiControl gui = Make("Canvas", 240, 400).AddComponent<GuiControl>();
        gui.healthBar = Bar("HealthBar", 120, 780);
        gui.xpBar = Bar("XpBar", 360, 780);
        gui.ammoBars = new Image[4];
        // Four pairs, one per weapon, at x 60, 180, 300 and 420: cooldown bars at y 80 and ammo
        // bars at y 20.
        for (int i = 0; i < 4; i++)
        {
            gui.weaponCD[i] = Bar("WeaponCD" + (i + 1), 60 + 120 * i, 80);
            gui.ammoBars[i] = Bar("AmmoBar" + (i + 1), 60 + 120 * i, 20);
        }
        gui.btnWeapon1 = Button("btnWeapon1", 60, 50);
        gui.btnWeapon2 = Button("btnWeapon2", 180, 50);
        gui.btnWeapon3 = Button("btnWeapon3", 300, 50);
        gui.btnWeapon4 = Button("btnWeapon4", 420, 50);
        gui.weaponSelected = Bar("ImgWeaponSelected", 0, 50);
        // These texts and the boss bar go into no field here.
        Text("Health", 120, 760);
        Text("Level", 360, 760);
        Text("lvltxt", 40, 740);
        Text("killstxt", 440, 740);
        Text("WaveNumber", 240, 400);
        Text("BossHealth", 240, 110);
        Bar("BossHealthBar", 240, 120);
        GameObject particles = Make("ParticleGenerator", 240, 800);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<Renderer>();
        AudioManager audio = Make("AudioManager", 0, 0).AddComponent<AudioManager>();
        // AudioManager.Play looks sounds up by these names, and each clip comes from Sounds/ plus
        // the name, such as Sounds/Hit.
        audio.sounds = new[] { Sound("Hit"), Sound("Pickup") };
    }

    static Sound Sound(string name)
    {
        return new Sound { name = name, clip = Resources.Load<AudioClip>("Sounds/" + name), volume = 1, pitch = 1 };
    }

    static void ChestScene()
    {
        Camera();
        GameObject chest = Make("Chest", 240, 400);
        ChestController controller = chest.AddComponent<ChestController>();
        // The Chest object carries ChestController, chest, an Animator and the Loot/chest art; the
        // DestroyChest event of Loot/chest_ac goes to whichever object's Animator uses that
        // controller.
        chest.AddComponent<chest>();
        chest.AddComponent<Animator>();
        Art(chest, "Loot/chest");
        controller.btnOpen = Button("btnOpen", 240, 150);
        controller.btnAccept = Button("btnAccept", 240, 60);
        Text("Text", 240, 600).text = "Open the chest";
    }

    static void UpgradeScene()
    {
        Camera();
        UpgradeSelectController select = Make("UpgradeSelect", 0, 0).AddComponent<UpgradeSelectController>();
        select.btnAccept = Button("btnAccept", 240, 60);
        // Three upgrade slots at y 500 and x 100, 240 and 380; UpgradeChoose starts on the first.
        for (int i = 0; i < 3; i++) Slot<UpgradeSlot>("slot" + (i + 1), 100 + 140 * i, 500);
        Description("UpgradeDescription", 240, 300);
        Make("UpgradeChoose", 100, 500);
    }

    static void ScoreScene()
    {
        Camera();
        ScoreController score = Make("Score", 0, 0).AddComponent<ScoreController>();
        score.btnMenu = Button("btnMenu", 120, 60);
        score.btnLeaderboards = Button("btnLeaderboards", 360, 60);
        Text("Text", 240, 500);
    }

    static void RegisterPrefabs()
    {
        Engine.AddPrefab("Ships/shipBase", () =>
        {
            // Laser uses the Player tag to find the ship each frame.
            GameObject ship = Make("shipBase", 0, 0, "Player");
            ship.AddComponent<ShipControl>();
            ship.AddComponent<ShipShooting>();
            Art(ship, "Ships/Ship0");
            ship.AddComponent<Rigidbody2D>();
            Box(ship, 48, 48);
            return ship;
        });
        Engine.AddPrefab("Ships/Bullet SpawnL", () => Make("Bullet SpawnL", 0, 0));
        Engine.AddPrefab("Ships/Bullet SpawnR", () => Make("Bullet SpawnR", 0, 0));
        foreach (string emitter in new[] { "Ship0PE", "Ship1PE", "Ship2PE", "Ship4PE", "Ship5PE", "Ship6PE", "Ship7PE", "Ship8PE", "Ship3PEa", "Ship3PEb" })
        {
            // Each pass of foreach has its own emitter variable, so every prefab builder keeps its
            // own name: Ships/Ship3PEa makes Ship3PEa.
            Engine.AddPrefab("Ships/" + emitter, () => Emitter(emitter));
        }

        // Shot returns the registered prefab itself, so the script added here is cloned along with
        // it.
        Shot("Weapons/Type 1/Bullet", "Projectile", 8, 16).AddComponent<Bullet>();
        Shot("Weapons/Type 1/BulletBig", "Projectile", 12, 24).AddComponent<Bullet>();
        foreach (string rocket in new[] { "Rocket", "Rocket2", "Rocket3", "Rocket4", "Rocket5" })
        {
            Shot("Weapons/Type 2/" + rocket, "Untagged", 8, 16).AddComponent<Rocket>();
        }
        Engine.AddPrefab("Weapons/Type 2/explosion", () =>
        {
            GameObject explosion = Make("explosion", 0, 0, "Explosion");
            explosion.AddComponent<Explosion>();
            Art(explosion, "Weapons/Type 2/explosion");
            Box(explosion, 64, 64);
            return explosion;
        });
        Engine.AddPrefab("Weapons/Type 3/Laser", () =>
        {
            GameObject laser = Make("Laser", 0, 0, "Laser");
            laser.AddComponent<Laser>();
            laser.AddComponent<LineRenderer>().materials = new[] { Resources.Load<Material>("Materials/LaserGreen") };
            // 8 by 616 is the size of the straight beam: Laser.Update draws it from 16 below the
            // ship to 600 above, and 600 - (-16) = 616.
            Box(laser, 8, 616);
            return laser;
        });
        Shot("Weapons/Type 3/EnergyBullet", "Energy Projectile", 16, 16).AddComponent<EnergyBullet>();
        Shot("Weapons/Type 3/EnergyBulletSmall", "Energy Projectile", 8, 8).AddComponent<EnergyBullet>();
        // The Freezing launcher's damage: Fire sets none for its type.
        Shot("Weapons/Type 4/FreezingBullet", "Freezing Projectile", 8, 8).AddComponent<FreezingBullet>().damage = 1;
        Engine.AddPrefab("Weapons/Type 4/PlayerShield", () =>
        {
            // The shield starts 60 to the right of its origin.
            GameObject shield = Make("PlayerShield", 60, 0);
            shield.AddComponent<PlayerShield>();
            shield.AddComponent<ParticleSystem>();
            return shield;
        });

        foreach (string path in new[] { "Enemies/Enemy0/enemy0bullet", "Enemies/Boss0/boss0bullet", "Enemies/Enemy1/enemy1bullet", "Enemies/Boss1/boss1bullet", "Enemies/Boss1/boss1bulletbig" })
        {
            Shot(path, "EnemyProjectile", 8, 16).AddComponent<EnemyBullet>();
        }

        // With a null path the drop prefab is built but not registered, so Resources.Load cannot
        // find it; each enemy gets it through its drop field instead.
        GameObject drop = Engine.AddPrefab(null, () =>
        {
            GameObject made = Make("drop", 0, 0);
            made.AddComponent<Drop>();
            made.AddComponent<SpriteRenderer>();
            Box(made, 24, 24);
            return made;
        });
        for (int i = 0; i < 4; i++)
        {
            // Makes Enemy0 to Enemy3, such as Enemies/Enemy2/enemy2 with enemy2 set true. Alien
            // returns the prefab's Enemy, so these flags are set on the prefab itself.
            Enemy enemy = Alien("Enemies/Enemy" + i + "/enemy" + i, drop, 48, 48);
            enemy.enemy2 = i == 2;
            enemy.enemy3 = i == 3;
        }
        foreach (int i in new[] { 0, 2, 3 })
        {
            // Bosses 0, 2 and 3 are plain enemies with a 96 by 64 box, while Boss1 is built below
            // as a gate and a great cannon.
            Alien("Enemies/Boss" + i + "/boss" + i, drop, 96, 64);
        }
        Engine.AddPrefab("Enemies/Boss1/boss1gate", () =>
        {
            GameObject gate = Make("boss1gate", 0, 0);
            gate.AddComponent<boss1gate>();
            gate.AddComponent<Animator>();
            Art(gate, "Enemies/Boss1/boss1gate");
            foreach (float side in new[] { -120f, 120f })
            {
                // Because they are built inside the gate's builder, the two cannons are prefab
                // parts too and never join the scene; their art paths are Enemies/left and
                // Enemies/right.
                GameObject cannon = AlienObject(side < 0 ? "left" : "right", drop, 48, 48);
                cannon.GetComponent<Enemy>().cannon = true;
                // The gate sits at the origin, so these positions put the cannons 120 to each side
                // of it and 40 below it.
                cannon.transform.position = new Vector3(side, -40, 0);
                cannon.transform.parent = gate.transform;
            }
            return gate;
        });
        Engine.AddPrefab("Enemies/Boss1/boss1greatcannon", () =>
        {
            GameObject cannon = Make("boss1greatcannon", 0, 0, "Enemy");
            // Unlike AlienObject, the great cannon gets no Rigidbody2D.
            cannon.AddComponent<Enemy>().drop = drop;
            cannon.AddComponent<Animator>();
            Art(cannon, "Enemies/Boss1/boss1greatcannon");
            Box(cannon, 96, 96);
            return cannon;
        });
        Engine.AddPrefab("Loot/loot", () =>
        {
            GameObject loot = Make("loot", 0, 0);
            loot.AddComponent<Loot>();
            loot.AddComponent<SpriteRenderer>();
            return loot;
        });

        // Each dead animation ends by sending Destroy; the opening gate sends SpawnGreatCannon, the opening chest DestroyChest.
        foreach (string path in new[] { "Enemy0/enemy0dead_ac", "Enemy1/enemy1dead_ac", "Enemy2/enemy2dead_ac", "Enemy3/enemy3dead_ac",
            "Boss0/boss0dead_ac", "Boss1/boss1dead_ac", "Boss2/boss2dead_ac", "Boss3/boss3dead_ac", "Boss1/boss1greadcannondead_ac" })
        {
            // The 0.5 means half a second after the controller is set on an Animator, measured by
            // Animator.SendEvents.
            Engine.AddController("Enemies/" + path, (0.5f, "Destroy"));
        }
        // The events of the gate and the chest come one second after their controllers are set.
        Engine.AddController("Enemies/Boss1/boss1gateopen_ac", (1f, "SpawnGreatCannon"));
        Engine.AddController("Loot/chest_ac", (1f, "DestroyChest"));
    }

    static GameObject Emitter(string name)
    {
        GameObject emitter = Make(name, 0, 0);
        emitter.AddComponent<ParticleSystem>();
        return emitter;
    }

    static GameObject Shot(string path, string tag, float width, float height)
    {
        return Engine.AddPrefab(path, () =>
        {
            // The object is named by the last segment of its path, so Weapons/Type 1/BulletBig
            // gives BulletBig, while the art keeps the full path.
            GameObject shot = Make(path.Substring(path.LastIndexOf('/') + 1), 0, 0, tag);
            Art(shot, path);
            shot.AddComponent<Rigidbody2D>();
            Box(shot, width, height);
            return shot;
        });
    }

    static Enemy Alien(string path, GameObject drop, float width, float height)
    {
        // Returns the prefab's Enemy component, so callers set fields on the prefab, and
        // Engine.Clone copies those public fields to each clone.
        return Engine.AddPrefab(path, () => AlienObject(path.Substring(path.LastIndexOf('/') + 1), drop, width, height)).GetComponent<Enemy>();
    }

    static GameObject AlienObject(string name, GameObject drop, float width, float height)
    {
        GameObject alien = Make(name, 0, 0, "Enemy");
        alien.AddComponent<Enemy>().drop = drop;
        alien.AddComponent<Animator>();
        // The art path uses the bare name, so enemy0 loads Enemies/enemy0 and not its prefab path
        // Enemies/Enemy0/enemy0.
        Art(alien, "Enemies/" + name);
        Box(alien, width, height);
        alien.AddComponent<Rigidbody2D>();
        return alien;
    }
}
