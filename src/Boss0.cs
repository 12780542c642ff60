/*
 * Runs one boss enemy frame by frame: it descends until y is 700, then sways sideways and fires
 * timed bullets downward while player weapons wear its health down. Counters such as shootDelay,
 * moveTimer, damageTimer and frozenTimer count Update calls, not seconds. Collision callbacks only
 * lower health; Health, called from Update, is what turns zero health into death.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss0 : MonoBehaviour
{
    public int health;
    public int maxHealth;
    private float speed;
    private int currentStep = 0;
    private int idleSteps = 0;

    private int damageTimer = 0;
    private bool doneMoving = false;
    private bool idleRight;
    int moveTimer = 30;
    int shootDelay;
    int frozenTimer;

    int damage;
    GameObject projectile;

    EnemyController ecScript;
    public bool dropped = false;
    public bool dead = false;
    public bool frozen = false;

    void Start()
    {
        maxHealth = 100;
        health = maxHealth;
        ecScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<EnemyController>();
        speed = ecScript.enemies[0].speed;
        currentStep = 0;
        // First shot comes 360 to 599 frames after spawning, since Random.Range with ints excludes
        // the max.
        shootDelay = Random.Range(360, 600);
        InitEnemyType();
    }

    void Update()
    {
        // A dead boss stands still and holds fire.
        if (dead) return;

        //first enter
        if (transform.position.y > 700)
        {
            gameObject.transform.Translate(0, -1, 0);
        }
        else
        {
            Idle();
        }

        // Runs before firing, so a boss whose health reached zero this frame is already dead at
        // the !dead check below and does not shoot.
        Health();

        // A frozen boss keeps its countdown where it is, so the shot is postponed, not skipped.
        if (!frozen && !dead)
        {
            if (shootDelay <= 0)
            {
                Fire(damage, 300, 3);
                shootDelay = Random.Range(120, 360);
            }
            else
            {
                shootDelay--;
            }
        }
        // Tint is reapplied every frame: cyan during the 180 frames set by a freezing hit, white
        // otherwise, which also clears frozen.
        if (frozenTimer > 0)
        {
            frozenTimer--;
            GetComponent<Renderer>().material.color = Color.cyan;
        }
        else
        {
            frozen = false;
            GetComponent<Renderer>().material.color = Color.white;
        }
    }

    void InitEnemyType()
    {
        damage = ecScript.enemies[0].damage;
        projectile = Resources.Load<GameObject>("Enemies/Enemy0/enemy0bullet");
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!dead)
        {
            // Bullets are destroyed on impact but explosions are not, so one explosion can damage
            // several targets.
            if (collision.gameObject.tag == "Projectile")
            {
                StartCoroutine(FlashWhite());
                Bullet bullet = collision.gameObject.GetComponent<Bullet>();
                health -= bullet.damage;
                Destroy(collision.gameObject);
            }
            else if (collision.gameObject.tag == "Explosion")
            {
                StartCoroutine(FlashWhite());
                Explosion explosion = collision.gameObject.GetComponent<Explosion>();
                health -= explosion.damage;
            }
        }
    }

    IEnumerator FlashWhite()
    {
        GetComponent<Renderer>().material = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().enemyHitMat;
        yield return new WaitForSeconds(0.1f);
        GetComponent<Renderer>().material = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().enemyNormMat;
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (!dead)
        {
            // Contact hits repeat every physics step, so the 10-frame damageTimer shared by all
            // three weapon types allows one such hit per 10 frames.
            if (collision.gameObject.tag == "Laser" && damageTimer == 0)
            {
                StartCoroutine(FlashWhite());
                Laser laser = collision.gameObject.GetComponent<Laser>();
                health -= laser.damage;
                damageTimer = 10;
            }
            if (collision.gameObject.tag == "Energy Projectile" && damageTimer == 0)
            {
                StartCoroutine(FlashWhite());
                EnergyBullet energyBullet = collision.gameObject.GetComponent<EnergyBullet>();
                health -= energyBullet.damage;
                damageTimer = 10;
            }
            if (collision.gameObject.tag == "Freezing Projectile" && damageTimer == 0)
            {
                StartCoroutine(FlashWhite());
                FreezingBullet freezingBullet = collision.gameObject.GetComponent<FreezingBullet>();
                health -= freezingBullet.damage;
                frozen = true;
                frozenTimer = 180;
                damageTimer = 10;
            }
        }
    }

    void Health()
    {
        if (health <= 0)
        {
            Dead();
        }

        if (damageTimer != 0)
        {
            damageTimer--;
        }
    }

    /// <summary>
    /// Set to 4 then decremented in the same call, moveTimer yields a 1-unit step every 4 frames
    /// after a 30-frame start; four steps left, then four right, keep the boss within 4 units of
    /// its entry x.
    /// </summary>
    void Idle()
    {
        if (moveTimer == 0 && idleRight)
        {
            transform.Translate(1, 0, 0);
            moveTimer = 4;
            idleSteps++;
        }
        else if (moveTimer == 0 && !idleRight)
        {
            transform.Translate(-1, 0, 0);
            moveTimer = 4;
            idleSteps++;
        }
        if (idleSteps == 4)
        {
            idleRight = !idleRight;
            idleSteps = 0;
        }

        moveTimer--;
    }

    /// <summary>
    /// Spawns the bullet at the boss, sends it along its local down axis at _speed units per
    /// second, and destroys it after _life seconds.
    /// </summary>
    void Fire(int _damage, int _speed, float _life)
    {
        var bullet = Instantiate(projectile, gameObject.transform.position, gameObject.transform.rotation);
        bullet.GetComponent<Rigidbody2D>().velocity = bullet.transform.up * -_speed;
        bullet.GetComponent<EnemyBullet>().damage = _damage;
        Destroy(bullet, _life);
    }

    private void Dead()
    {
        dead = true;
        // Making the collider a trigger stops further physical collisions with the dead boss.
        GetComponent<BoxCollider2D>().isTrigger = true;

        if (!dropped)
        {
            if (Random.Range(0, 100) <= 15)
            {
                Quaternion rotation = new Quaternion(0, 0, 0, 0);
            }
            dropped = true;
        }
    }

    private void Destroy()
    {
        Destroy(gameObject);
    }
}
