/*
 * Moves the player ship sideways, tracks experience and level-ups, and applies damage from enemy
 * projectiles and enemies. Start reads the saved level, experience and ship index from PlayerPrefs
 * and takes the base speed from ShipController on the object tagged GameController, so that object
 * must exist before this runs. Each frame Update runs mouse movement, then keyboard movement, then
 * the level check. Collisions read the shield count on this object's ShipShooting and can spend a
 * one-time restore granted by upgrade 13.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShipControl : MonoBehaviour
{
    float speed;
    public int maxHealth;
    public int currentHealth;
    public int maxXp;
    public int currentXp;
    public int playerLevel;
    float screenWidth;
    float screenHeight;
    bool restored = false;
    bool dodgeAbility = false;

    public int leveledUp;

    // Use this for initialization
    void Start()
    {
        screenWidth = Camera.main.pixelWidth;
        screenHeight = Camera.main.pixelHeight;
        playerLevel = PlayerPrefs.GetInt("PlayerLevel", 1);
        // The first threshold scales with level: level 3 needs 45 xp.
        maxXp = 15 * playerLevel;
        currentXp = PlayerPrefs.GetInt("CurrentExp", 0);
        // The saved "Ship" value, 0 when unset, indexes ShipController.ships.
        speed = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShipController>().ships[PlayerPrefs.GetInt("Ship")].speed;

        if(GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[11])
        {
            speed += 4;
        }

        // Ship 4 gets a 25% chance to ignore a projectile hit.
        if(PlayerPrefs.GetInt("Ship") == 4)
        {
            dodgeAbility = true;
        }
    }

    void Update()
    {
        ClickMove();

        KeyboardMove();
        LevelUp();
    }

    void ClickMove()
    {
        if (Input.GetMouseButton(0))
        {
            // The left half of the screen moves left and the right half moves right; the bounds
            // are checked before the step, so one step can pass 32 or 448 by up to speed.
            if (this.gameObject.transform.position.x > 32 && Input.mousePosition.x < screenWidth / 2)
            {
                // There is no deltaTime, so speed is in world units per frame.
                this.gameObject.transform.Translate(-speed, 0, 0);
            }
            else if (this.gameObject.transform.position.x < (512 - 64) && Input.mousePosition.x > screenWidth / 2)
            {
                this.gameObject.transform.Translate(speed, 0, 0);
            }
        }
    }

    void KeyboardMove()
    {
        // When A and D are both held, A wins.
        if (this.gameObject.transform.position.x > 32 && Input.GetKey(KeyCode.A))
        {
            this.gameObject.transform.Translate(-speed, 0, 0);
        }
        else if (this.gameObject.transform.position.x < (512 - 64) && Input.GetKey(KeyCode.D))
        {
            this.gameObject.transform.Translate(speed, 0, 0);
        }
    }

    void FixedUpdate()
    {
    }

    void LevelUp()
    {
        // At most one level is gained per frame; leftover xp carries over, so a large gain levels
        // up over several frames.
        if (currentXp >= maxXp)
        {
            currentXp = currentXp - maxXp;
            // The threshold grows by half with integer division: 45 becomes 67.
            maxXp = maxXp + maxXp / 2;
            playerLevel++;
            // This is a running count for other code to read; it is not reset here.
            leveledUp++;
            PlayerPrefs.SetInt("PlayerLevel", playerLevel);
        }
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "EnemyProjectile")
        {
            if (this.gameObject.GetComponent<ShipShooting>().shieldAmount == 0)
            {
                EnemyBullet bullet = collision.gameObject.GetComponent<EnemyBullet>();

                // On a dodge the projectile is neither destroyed nor deals damage.
                if(dodgeAbility && Random.Range(0, 100) < 25)
                {
                }
                else
                {
                    currentHealth -= bullet.damage;
                    Destroy(collision.gameObject);
                }

                // Runs at most once per object, since restored is never cleared: health drops to 1
                // and a shield is attached.
                if (currentHealth <= 0 && !restored && GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[13])
                {
                    currentHealth = 1;
                    this.gameObject.GetComponent<ShipShooting>().shieldAmount = 1;
                    GameObject shield = Instantiate(Resources.Load<GameObject>("Weapons/Type 4/PlayerShield"));
                    shield.transform.parent = this.gameObject.transform;
                    // The shield branch below finds it by this name.
                    shield.name = "PlayerShield";
                    restored = true;
                }
            }
            else //if shield is up
            {
                GameObject.Find("PlayerShield").GetComponent<PlayerShield>().Destroy();
                this.gameObject.GetComponent<ShipShooting>().shieldAmount = 0;
            }
        }
        if (collision.gameObject.tag == "Enemy")
        {
            // Ramming an enemy destroys it and costs 4 health.
            Destroy(collision.gameObject);
            currentHealth -= UnityEngine.Random.Range(4, 4);

        }
    }
}
