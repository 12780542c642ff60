/*
 * Sets up and ends each level scene. Awake loads shared assets, reads saved progress from
 * PlayerPrefs, rebuilds the player's ship and styles the background by stage; Update watches for
 * player death or Escape; EndLevel saves progress before the chest scene. Progress lives in
 * PlayerPrefs keys shared with other scenes, and quitting the app clears upgrades and the level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    public GameObject ship;
    public GameObject explosion;
    public Material enemyHitMat;
    public Material enemyNormMat;

    private float deltaTime = 0.0f;
    public bool restarting = false;

    //boss
    public bool bossAlive = false;
    public GameObject bossHealthbar;

    //data
    public int level = 0;
    public int loop = 0;
    public bool[] playerUpgrades;
    public int kills = 0;

    void Awake()
    {
        enemyHitMat = Resources.Load<Material>("Materials/EnemyFlash");
        enemyNormMat = Resources.Load<Material>("Materials/EnemyDefault");

        explosion = Resources.Load<GameObject>("Weapons/Type 2/explosion");

        bossHealthbar = GameObject.Find("BossHealthBar");
        // GameObject.Find only finds active objects, so the bar is looked up before being hidden.
        bossHealthbar.SetActive(false);

        level = PlayerPrefs.GetInt("Level", 0);
        // Levels come in loops of four; level 6 gives loop 1, and 6 - 4 = 2 selects the grey,
        // smoky stage below. Stage 0 keeps the default background.
        loop = level / 4;
        playerUpgrades = new bool[18];
        // Upgrades must be loaded first: CreatePlayerShip adds 6 max health when upgrade 0 is
        // owned.
        LoadPlayerUpgrades();
        CreatePlayerShip();

        kills = PlayerPrefs.GetInt("Kills", 0);

        if (PlayerPrefs.GetInt("Level") - (4 * loop) == 1)
            Camera.main.backgroundColor = new Color32(42, 24, 0, 1);
        if (PlayerPrefs.GetInt("Level") - (4 * loop) == 2)
        {
            Camera.main.backgroundColor = new Color32(175, 175, 175, 1);
            GameObject.Find("ParticleGenerator").GetComponent<ParticleSystem>().GetComponent<Renderer>().material = Resources.Load<Material>("Materials/SmokeBlack");
            ParticleSystem.MainModule particleMain = GameObject.Find("ParticleGenerator").GetComponent<ParticleSystem>().main;
            particleMain.startSize = 20;
            particleMain.startSpeed = -100;
        }
        if (PlayerPrefs.GetInt("Level") - (4 * loop) == 3)
            Camera.main.backgroundColor = new Color32(198, 163, 131, 1);
        if (PlayerPrefs.GetInt("Level") != 0)
            GameObject.Find("AdController").GetComponent<AdController>().ShowAd();
        Debug.Log("loop:" + loop);
    }

    void Update()
    {
        // Exponential moving average of frame time, moving 10% toward each new frame's value.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<ShipControl>().currentHealth <= 0)
        {
            // Death resets the player's level and experience but keeps the kill count for the
            // score scene.
            PlayerPrefs.SetInt("PlayerLevel", 1);
            PlayerPrefs.SetInt("CurrentExp", 0);
            PlayerPrefs.SetInt("Kills", kills);
            SceneManager.LoadScene("ScoreScene");
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    void LoadPlayerUpgrades()
    {
        for (int i = 0; i < 18; i++)
        {
            // -1 marks an upgrade as not owned, whether the key was never set or was cleared on
            // quit; any other stored value counts as owned.
            int hasUpgrade = PlayerPrefs.GetInt("HavingUpgrade" + i, -1);
            if (hasUpgrade != -1)
                playerUpgrades[i] = true;
        }
    }

    public void EndLevel()
    {
        // Everything the next level's Awake and CreatePlayerShip read back is saved before loading
        // the chest scene.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        PlayerPrefs.SetInt("Kills", kills);
        PlayerPrefs.SetInt("CurrentExp", GameObject.FindGameObjectWithTag("Player").GetComponent<ShipControl>().currentXp);
        PlayerPrefs.SetInt("LeveledTimes", GameObject.FindGameObjectWithTag("Player").GetComponent<ShipControl>().leveledUp);
        PlayerPrefs.SetInt("CurrentHealth", GameObject.FindGameObjectWithTag("Player").GetComponent<ShipControl>().currentHealth);

        for (int i = 0; i < 4; i++)
        {
            PlayerPrefs.SetInt("Ammo" + i, GameObject.FindGameObjectWithTag("Player").GetComponent<ShipShooting>().ammo[i]);
        }
        SceneManager.LoadScene("ChestScene");
    }

    void CreatePlayerShip()
    {
        ShipController sc = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShipController>();
        Vector3 position = new Vector3(240, 270, 0);
        Quaternion rotation = Quaternion.Euler(0, 0, 0);
        ship = Instantiate((GameObject)Resources.Load("Ships/shipBase"), position, rotation);
        ShipControl playerShip = ship.GetComponent<ShipControl>();

        playerShip.maxHealth = sc.ships[PlayerPrefs.GetInt("Ship")].health;
        if (playerUpgrades[0])
            playerShip.maxHealth += 6;
        // Without a saved CurrentHealth the ship starts at full health.
        playerShip.currentHealth = PlayerPrefs.GetInt("CurrentHealth", playerShip.maxHealth);
        ship.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Ships/Ship" + PlayerPrefs.GetInt("Ship", 0).ToString());
        ship.name = "Player";
    }

    void OnApplicationQuit()
    {
        for (int i = 0; i < 18; i++)
        {
            PlayerPrefs.SetInt("HavingUpgrade" + i, -1);
        }
        PlayerPrefs.SetInt("PlayerLevel", 1);
        PlayerPrefs.SetInt("Level", 0);
    }
}
