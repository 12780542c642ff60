/*
 * Drives one enemy, boss, cannon or boss-spawned alien in a shooter whose timers count Update
 * frames rather than seconds. On its first Update it reads the saved level and the EnemyController
 * tables to set health, damage, speed, fire delay and graphics. After that, each frame it moves,
 * checks health and counts down to the next shot or volley. Common enemies walk a waypoint pattern
 * and then sway sideways, while bosses slide down to y 630 and sway around x 240. Physics
 * collision callbacks lower currentHealth; Health turns that into Dead, which hands out kill
 * rewards once and swaps in the dead animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The type flags decide every branch. An instance with none of boss1, boss2, boss3, cannon or
/// greatCannon set is handled as a common enemy and reads the even row of the enemy table.
/// </summary>
public class Enemy : MonoBehaviour {

	//health
	public int currentHealth;
	public int maxHealth;

	/// <summary>
	/// Index into ecScript.patterns. It is read only by LoadPattern, so only common enemies use it.
	/// </summary>
	public int pattern;

	//speed for each enemy of each level, loaded in start based on enemy type of current level
	private float speed;

	/// <summary>
	/// Index into steps and angles. FollowPattern advances it each time the current waypoint is
	/// reached.
	/// </summary>
	private int currentStep;

	private ShipControl scScript;
	private ShipShooting ssScript;

	private LevelController lc;

	/// <summary>
	/// Frames left before a Laser, Energy Projectile or Freezing Projectile contact can hurt again.
	/// OnCollisionStay2D sets it to 10 and Health lowers it by one per Update.
	/// </summary>
	private int damageTimer;


	/// <summary>
	/// Frames until a common enemy's next sway step. Starting at 30 holds the first step back 30
	/// frames after the pattern ends; later steps reset it to 4.
	/// </summary>
	private int moveTimer = 30;
	/// <summary>
	/// Sway steps taken in the current direction. It returns to 0 when it reaches idleRange and the
	/// direction flips.
	/// </summary>
	private int idleSteps;
	/// <summary>
	/// Waypoints copied by LoadPattern, with lastPosition appended as the final entry.
	/// </summary>
	private Vector3[] steps;
	private Vector3 targetPosition;
	/// <summary>
	/// Read only once, in LoadPattern during the first Update, so a value assigned later does not
	/// change the path.
	/// </summary>
	public Vector3 lastPosition;
	/// <summary>
	/// Euler rotation for each waypoint, kept parallel to steps and applied while heading to that
	/// step.
	/// </summary>
	private Vector3[] angles;
	/// <summary>
	/// Set when the final waypoint is reached. From then on Update calls Idle instead of
	/// FollowPattern.
	/// </summary>
	private bool doneMoving;
	/// <summary>
	/// Sway direction. It starts false, so a common enemy's first sway step goes toward negative x.
	/// </summary>
	private bool idleRight;
	/// <summary>
	/// Frames until the next shot or volley. Update fires when it is at or below 0 and then reloads
	/// it.
	/// </summary>
	private int shootDelay;
	/// <summary>
	/// Frames the enemy stays frozen. Each freezing hit sets it to 180.
	/// </summary>
	private int frozenTimer;
    /// <summary>
    /// Frames until boss2 spawns its next alien. Start sets it to 500, and it returns to 500 after
    /// each spawn.
    /// </summary>
    private int boss2Delay;

    /// <summary>
    /// Damage given to every bullet or death explosion this enemy creates, already scaled by
    /// Power(2, lc.loop).
    /// </summary>
    private int damage;

	public GameObject drop;
	public GameObject dr;

	private EnemyController ecScript;

	/// <summary>
	/// Set after Dead hands out kill rewards; Dead skips the reward block while it is true.
	/// </summary>
	public bool dropped;

	/// <summary>
	/// Set by Dead. Update returns early and both collision handlers ignore hits once it is true.
	/// </summary>
	public bool dead;

	/// <summary>
	/// While true, Update skips shooting and boss2's alien spawning, but movement still runs.
	/// </summary>
	public bool frozen;

	//what anims to load for shooting/dead, assigned on start based on enemy type of current level
	GameObject projectile;
	RuntimeAnimatorController deadAnim;
	RuntimeAnimatorController anim;

	//enemy types based on level
	public bool boss1, boss2, boss3, cannon, greatCannon, enemy2, enemy3;
    /// <summary>
    /// Read from PlayerPrefs. level - 4 * lc.loop picks the table rows: row offset*2 for common
    /// enemies and offset*2+1 for bosses and cannons. For example, level 6 with loop 1 gives offset
    /// 2, so rows 4 and 5.
    /// </summary>
    private int level;

    /// <summary>
    /// Ensures CreateEnemyBasedOnLevel runs only on the first Update.
    /// </summary>
    private bool created;
    /// <summary>
    /// True for aliens spawned by boss2. Such enemies skip pattern movement, go straight to Idle
    /// and give no kill rewards.
    /// </summary>
    private bool fromBoss2;
    private GameObject alienPrefab;


	/// <summary>
	/// Unity runs Start before the first Update, so lc and ecScript are cached here before
	/// CreateEnemyBasedOnLevel reads them.
	/// </summary>
	void Start () {
		//components
		scScript = GameObject.Find("Player").GetComponent<ShipControl>();
		ssScript = GameObject.Find("Player").GetComponent<ShipShooting>();
		lc = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>();

        ecScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<EnemyController>();

		//start
		damageTimer = 0;
		currentStep = 0;

        if (boss2)
        {
            alienPrefab = Resources.Load<GameObject>("Enemies/Enemy2/enemy2");
            boss2Delay = 500;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Setup happens here rather than in Start. Everything later in this Update (damage,
        // projectile, steps, shootDelay) depends on the values it loads.
        if (!created)
        {
            CreateEnemyBasedOnLevel();
            created = true;
        }
        // A dying enemy stands still and holds fire until its dead animation removes it.
        if (dead) return;

        // Bosses on level offsets 0, 2 and 3 slide down 3 units per frame until y is at or below
        // 630, the height at which Idle starts swaying them. Cannons are excluded, and greatCannon
        // is not part of the flag test.
        if (level - (4*lc.loop) == 0 || level - (4 * lc.loop) == 2 || level - (4 * lc.loop) == 3)
        {
            if (boss1 || boss2 || boss3)
            {
                if (!cannon)
                {
                    if (gameObject.transform.position.y > 630f)
                    {
                        gameObject.transform.Translate(0, -3, 0);
                    }

                }
            }
        }
		//do movement
		if(!doneMoving && !boss1 && !boss2 && !boss3 && !cannon && !greatCannon && !fromBoss2)
		{
			// Only common enemies that are still walking follow the pattern. Bosses, cannons and
			// boss2 aliens go straight to Idle.
			FollowPattern();
		}else
		{
			Idle();
		}

		// Health runs before shooting, so an enemy killed this frame already has dead set and the
		// test below stops it from firing.
		Health();

		if(!frozen && !dead)
		{
			// Checked in flag order: cannon fires ShotSeriesBoss1 pairs, enemy2 fires a burst of
			// three, enemy3 aims at the player, and boss2 and boss3 fire their own series.
			// Everything else, including boss1 and greatCannon, calls Fire with speed 300 and a 3
			// second life.
			if (shootDelay <= 0)
			{
                if (cannon)
                {
                    StartCoroutine(ShotSeriesBoss1());
                }
                else if (enemy2)
                {
                    StartCoroutine(ShotSeries());
                }else if (enemy3)
                {
                    FireTowardsPlayer(damage, 300, 3);
                }else if (boss2)
                {
                    StartCoroutine(ShotSeriesBoss2());
                }else if (boss3)
                {
                    StartCoroutine(ShotSeriesBoss3());
                }else
                {
                    Fire(damage, 300, 3);
                }

                // Integer Random.Range excludes its upper bound, so a shotDelay of 200 reloads to
                // 200 plus -20..19, that is 180 to 219 frames. The extra 100 frames from upgrade 9
                // are added only to the first delay set in CreateEnemyBasedOnLevel, not to these
                // reloads.
                if (boss1 || boss2 || boss3 || cannon)
                {
                    //randomly add variation for the time between shots for boss and cannon
                    shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
                }else if (greatCannon)
                {
                    //so that the bullets dont overlap
                    shootDelay = 100;
                }else
                {
                    //randomly add variation for the time between shots for common enemy
                    shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay / 10));
                }
			}else
			{
				shootDelay--;
			}

            // The alien appears 60 units above boss2 and 1 unit nearer in z. It is marked
            // fromBoss2 so it idles in place and gives no rewards. Because the countdown sits
            // inside the !frozen block, freezing the boss pauses spawning.
            if (boss2)
            {
                if (boss2Delay <= 0)
                {
                    Vector3 spawnPos = new Vector3(transform.position.x, transform.position.y + 60f, transform.position.z - 1f);
                    Quaternion spawnRot = new Quaternion(0f, 0f, 0f, 0f);

                    GameObject alien = Instantiate(alienPrefab, spawnPos, spawnRot);
                    alien.GetComponent<Enemy>().fromBoss2 = true;

                    boss2Delay = 500;
                }
                else
                {
                    boss2Delay--;
                }
            }
		}

		// Frozen enemies are tinted cyan while frozenTimer runs. This is the only place frozen
		// becomes false, and the tint is reset to white on every unfrozen frame.
		if(frozenTimer > 0)
		{
			frozenTimer--;
			GetComponent<Renderer>().material.color = Color.cyan;
		}else
		{
			frozen = false;
			GetComponent<Renderer>().material.color = Color.white;
		}
	}

    //load what type of enemy is next in the level, from top to bottom
    private void CreateEnemyBasedOnLevel()
    {
        // Defaults to level 0 when the key has never been saved.
        level = PlayerPrefs.GetInt("Level", 0);

        //load information based on which type of enemy is going to spawn
        if (boss1)
        {
            //longer time between shots if upgrade 9 is active
            if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[8])
            {
                // With upgrade 9 the first delay gets 100 extra frames. For example, shotDelay 300
                // becomes 400 plus -30..29 frames.
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay  + 100 + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }
            else
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }

            speed = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].speed;

            //enable boss health bar at bottom of screen if boss exists
            lc.bossAlive = true;
            lc.bossHealthbar.SetActive(true);

            //(pow(2,pow) is to increase difficulty as player completes more loops
            maxHealth = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].health * Power(2, lc.loop);
            // For example, loop 0 keeps the table values, while loop 2 multiplies both health and
            // damage by 4.
            damage = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].damage * Power(2, lc.loop);
            projectile = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].projectile;
            deadAnim = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].deadAnim;
            anim = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].anim;
            // Only boss1 and greatCannon swap their Animator controller during setup.
            GetComponent<Animator>().runtimeAnimatorController = anim;

            Debug.Log("boss1");

        }else if (boss2)
        {
            //longer time between shots if upgrade 9 is active
            if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[8])
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + 100 + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }
            else
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }

            speed = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].speed;

            //enable boss health bar at bottom of screen if boss exists
            lc.bossAlive = true;
            lc.bossHealthbar.SetActive(true);

            //(pow(2,pow) is to increase difficulty as player completes more loops
            maxHealth = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].health * Power(2, lc.loop);
            damage = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].damage * Power(2, lc.loop);
            projectile = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].projectile;
            deadAnim = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].deadAnim;
            //anim not set because unchanged
            Debug.Log("boss2");

        }else if (boss3)
        {
            //longer time between shots if upgrade 9 is active
            if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[8])
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + 100 + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }
            else
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }

            speed = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].speed;

            //enable boss health bar at bottom of screen if boss exists
            lc.bossAlive = true;
            lc.bossHealthbar.SetActive(true);

            //(pow(2,pow) is to increase difficulty as player completes more loops
            maxHealth = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].health * Power(2, lc.loop);
            damage = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].damage * Power(2, lc.loop);
            projectile = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].projectile;
            deadAnim = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].deadAnim;
            //anim not set because unchanged
            Debug.Log("boss3");


        }else if (cannon)
        {
            //longer time between shots if upgrade 9 is active
            if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[8])
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + 100 + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }
            else
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].shotDelay / 10));
            }

            speed = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].speed;

            //enable boss health bar at bottom of screen if boss exists
            lc.bossAlive = true;
            lc.bossHealthbar.SetActive(true);

            //(pow(2,pow) is to increase difficulty as player completes more loops
            maxHealth = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].health * Power(2, lc.loop);
            damage = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].damage * Power(2, lc.loop);

            projectile = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].projectile;
            deadAnim = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].deadAnim;
            //anim not changed
            Debug.Log("cannon");


        }else if (greatCannon){
            //longer time between shots if upgrade 9 is active
            if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[8])
            {
                shootDelay = 120;
            }
            else
            {
                shootDelay = 80;
            }

            // Speed 0, together with Idle doing nothing for greatCannon and the descent test
            // leaving it out, keeps the great cannon in place.
            speed = 0f;

            //enable boss health bar at bottom of screen if boss exists
            lc.bossAlive = true;
            lc.bossHealthbar.SetActive(true);
            // Fixed base values instead of table rows, so loop 1 gives 200 health and 10 damage.
            maxHealth = 100 * Power(2, lc.loop);
            damage = 5 * Power(2, lc.loop);

            projectile = Resources.Load<GameObject>("Enemies/Boss1/boss1bulletbig");
            deadAnim = Resources.Load<RuntimeAnimatorController>("Enemies/Boss1/boss1greadcannondead_ac");
            anim = ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].anim;
            GetComponent<Animator>().runtimeAnimatorController = anim;
            Debug.Log("greatcannon");


        }else if(!boss1 && !boss2 && !boss3 && !cannon && !greatCannon){
            //longer time between shots if upgrade 9 is active
            if (GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[8])
            {
                // Common enemies read the even row, one below the boss row of the same level
                // offset.
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay + 100 + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay / 10));

            }else
            {
                shootDelay = ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay + Random.Range(-(ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay / 10), (ecScript.enemies[(level - (4 * lc.loop)) * 2].shotDelay / 10));
            }

			speed = ecScript.enemies[(level - (4 * lc.loop)) * 2].speed;

			//load steps for pattern if any enemy from the enemy controller
			LoadPattern();

            maxHealth = ecScript.enemies[(level - (4 * lc.loop)) * 2].health * Power(2,lc.loop);
            damage = ecScript.enemies[(level - (4 * lc.loop)) * 2].damage * Power(2, lc.loop);
            projectile = ecScript.enemies[(level - (4 * lc.loop)) * 2].projectile;
            deadAnim = ecScript.enemies[(level - (4 * lc.loop)) * 2].deadAnim;
            anim = ecScript.enemies[(level - (4 * lc.loop)) * 2].anim;
            Debug.Log("else");
        }

        // Set after the branch, so every type starts at its full, loop-scaled health.
        currentHealth = maxHealth;
    }

    //power function because mathf.pow only works with floats and math.pow only works with doubles
    int Power(int x, int pow)
    {
        // Uses repeated multiplication, so Power(2, 3) is 8. A negative pow also returns 1 because
        // the loop never runs, and in C#'s default unchecked context Power(2, 31) wraps past
        // int.MaxValue.
        int ret = 1;
        if(pow == 0)
        {
            return ret;
        }else
        {
            for (int i = 0; i < pow; i++)
            {
                ret *= x;
            }

            return ret;
        }
    }

	/// <summary>
	/// Handles one-shot hits from the Projectile and Explosion tags. Bosses and cannons take double
	/// damage when the hitter's bossDoubleDamage is set, so a 5 damage bullet takes 10. Only
	/// projectiles are destroyed on contact; the explosion object is left in place.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision){
		if(!dead)
		{
			if(collision.gameObject.tag == "Projectile")
			{
				StartCoroutine(FlashWhite());
				FindObjectOfType<AudioManager>().Play("Hit");
				Bullet bullet = collision.gameObject.GetComponent<Bullet>();

				if(boss1 || boss2 || boss3 || cannon || greatCannon)
				{
					if(bullet.bossDoubleDamage)
					{
						currentHealth -= bullet.damage*2;
						Debug.Log("DMG: " + bullet.damage*2);
					}else
					{
						currentHealth -= bullet.damage;
						Debug.Log("DMG: " + bullet.damage);
					}
				}else
				{
					currentHealth -= bullet.damage;
					Debug.Log("DMG: " + bullet.damage);
				}
				Destroy(collision.gameObject);
			}else if(collision.gameObject.tag == "Explosion")
			{
				StartCoroutine(FlashWhite());
				FindObjectOfType<AudioManager>().Play("Hit");
				Explosion ex = collision.gameObject.GetComponent<Explosion>();

				if(boss1 || boss2 || boss3 || cannon || greatCannon)
				{
					if(ex.bossDoubleDamage)
					{
						currentHealth -= ex.damage*2;
						Debug.Log("DMG: " + ex.damage*2);
					}else
					{
						currentHealth -= ex.damage;
						Debug.Log("DMG: " + ex.damage);
					}
				}else
				{
					currentHealth -= ex.damage;
					Debug.Log("DMG: " + ex.damage);
				}
			}
		}
	}

	//enemy shot series
	IEnumerator ShotSeriesBoss1()
	{
		// Fires three pairs from x ±10, 0.1 s apart, at 300 units/s along -transform.up, each
		// bullet lasting 3 s. Update uses this series for cannons.
		for(int i = 0; i < 3; i++)
		{
			Vector3 pos1 = new Vector3(gameObject.transform.position.x-10, gameObject.transform.position.y-1, gameObject.transform.position.z-1);
			Vector3 pos2 = new Vector3(gameObject.transform.position.x+10, gameObject.transform.position.y-1, gameObject.transform.position.z-1);

			GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);
			GameObject bullet2 = Instantiate(projectile, pos2, gameObject.transform.rotation);

			bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up * -300;
			bullet2.GetComponent<Rigidbody2D>().velocity = bullet2.transform.up * -300;
			bullet1.GetComponent<EnemyBullet>().damage = damage;
			bullet2.GetComponent<EnemyBullet>().damage = damage;
			Destroy(bullet1, 3);
			Destroy(bullet2, 3);

			yield return new WaitForSeconds(0.1f);
		}
	}

    /// <summary>
    /// Fires ten pairs from x ±18 at 200 units/s with a 6 s life, so one volley lasts about a
    /// second.
    /// </summary>
    IEnumerator ShotSeriesBoss2()
    {
        for (int i = 0; i < 10; i++)
        {
            Vector3 pos1 = new Vector3(gameObject.transform.position.x - 18, gameObject.transform.position.y, gameObject.transform.position.z - 1);
            Vector3 pos2 = new Vector3(gameObject.transform.position.x + 18, gameObject.transform.position.y, gameObject.transform.position.z - 1);

            GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);
            GameObject bullet2 = Instantiate(projectile, pos2, gameObject.transform.rotation);

            bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up * -200;
            bullet2.GetComponent<Rigidbody2D>().velocity = bullet2.transform.up * -200;
            bullet1.GetComponent<EnemyBullet>().damage = damage;
            bullet2.GetComponent<EnemyBullet>().damage = damage;
            Destroy(bullet1, 6);
            Destroy(bullet2, 6);

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Fires four volleys 0.1 s apart, each a row of 12 bullets 120 below the boss. The right side
    /// runs from x+20 to x+120 in steps of 20, and the left side from x-22 to x-132 in steps of 22.
    /// </summary>
    IEnumerator ShotSeriesBoss3()
    {
        for (int j = 0; j < 4; j++)
        {
            for (int i = 1; i <= 6; i++)
            {
                Vector3 pos1 = new Vector3(gameObject.transform.position.x + (20 * i), gameObject.transform.position.y - 120, gameObject.transform.position.z - 1);

                GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);

                bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up * -200;
                bullet1.GetComponent<EnemyBullet>().damage = damage;
                Destroy(bullet1, 3);

                Debug.Log("fired right");
            }

            for (int i = -1; i >= -6; i--)
            {
                Vector3 pos1 = new Vector3(gameObject.transform.position.x + (22 * i), gameObject.transform.position.y - 120, gameObject.transform.position.z - 1);

                GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);

                bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up * -200;
                bullet1.GetComponent<EnemyBullet>().damage = damage;
                Destroy(bullet1, 3);

                Debug.Log("fired Left");
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

	/// <summary>
	/// Fires three single bullets straight down, 0.1 s apart; Update uses this for enemy2.
	/// </summary>
	IEnumerator ShotSeries()
	{
		for(int i = 0; i < 3; i++)
		{
			Vector3 pos1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y-1, gameObject.transform.position.z-1);

			GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);

			bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up*-300;
			bullet1.GetComponent<EnemyBullet>().damage = damage;
			Destroy(bullet1, 3);

			yield return new WaitForSeconds(0.1f);
		}

	}

	/// <summary>
	/// Swaps to the hit material for 0.1 s and then to the normal material, both looked up on the
	/// GameController. Each overlapping hit starts its own coroutine, and each one restores the
	/// normal material when it finishes.
	/// </summary>
	IEnumerator FlashWhite()
	{
		GetComponent<Renderer>().material = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().enemyHitMat;
		yield return new WaitForSeconds(0.1f);
		GetComponent<Renderer>().material = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().enemyNormMat;
	}

	/// <summary>
	/// Handles continuous contact damage. All three checks share damageTimer, so the first match
	/// sets it to 10 and the rest are skipped in the same call, giving at most one hit per 10
	/// Update frames. Freezing hits never double against bosses.
	/// </summary>
	void OnCollisionStay2D(Collision2D collision)
	{
		if(!dead)
		{
			if(collision.gameObject.tag == "Laser"  && damageTimer == 0)
			{
				StartCoroutine(FlashWhite());
				FindObjectOfType<AudioManager>().Play("Hit");
				Laser laser = collision.gameObject.GetComponent<Laser>();

				if(boss1 || boss2 || boss3 || cannon || greatCannon)
				{
					if(laser.bossDoubleDamage)
					{
						currentHealth -= laser.damage*2;
					}else
					{
						currentHealth -= laser.damage;
					}
				}else
				{
					currentHealth -= laser.damage;
				}

				damageTimer = 10;
			}

			if(collision.gameObject.tag == "Energy Projectile" && damageTimer == 0)
			{
				StartCoroutine(FlashWhite());
				FindObjectOfType<AudioManager>().Play("Hit");
				EnergyBullet energyBullet = collision.gameObject.GetComponent<EnergyBullet>();

				if(boss1 || boss2 || boss3 || cannon || greatCannon)
				{
					if(energyBullet.bossDoubleDamage)
					{
						currentHealth -= energyBullet.damage*2;
					}else
					{
						currentHealth -= energyBullet.damage;
					}
				}else
				{
					currentHealth -= energyBullet.damage;
				}

				damageTimer = 10;
			}

			if(collision.gameObject.tag == "Freezing Projectile" && damageTimer == 0){
				StartCoroutine(FlashWhite());
				FindObjectOfType<AudioManager>().Play("Hit");
				FreezingBullet freezingBullet = collision.gameObject.GetComponent<FreezingBullet>();
				currentHealth -= freezingBullet.damage;
				// Each freezing hit restarts the 180-frame freeze rather than adding to it.
				frozen = true;
				frozenTimer = 180;
				damageTimer = 10;
			}

		}
	}


	/// <summary>
	/// Builds arrays one longer than the pattern, so lastPosition becomes the final waypoint with a
	/// zero rotation. For example, 3 pattern positions give steps[0..2] from the pattern and
	/// steps[3] = lastPosition. Angle entries past the pattern's angle array stay at the default
	/// zero vector.
	/// </summary>
	void LoadPattern()
	{
		//load enemy pattern values from enemy controller
		EnemyController ecScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<EnemyController>();

		steps = new Vector3[ecScript.patterns[pattern].movePosition.Length + 1];
		angles = new Vector3[ecScript.patterns[pattern].movePosition.Length + 1];
		for(int i = 0; i < ecScript.patterns[pattern].movePosition.Length; i++)
		{
			steps[i] = ecScript.patterns[pattern].movePosition[i];
		}
		steps[steps.Length-1] = lastPosition;

		for(int i = 0; i < ecScript.patterns[pattern].angle.Length; i++)
		{
			angles[i] = ecScript.patterns[pattern].angle[i];
		}
		angles[angles.Length-1] = new Vector3(0,0,0);
	}

	/// <summary>
	/// Moves at most speed units per frame, not scaled by frame time. MoveTowards lands exactly on
	/// the target when it is within that distance, so the comparison passes and currentStep
	/// advances on the following frame. Reaching the last step sets doneMoving.
	/// </summary>
	void FollowPattern()
	{
		targetPosition = steps[currentStep];

		transform.eulerAngles = angles[currentStep];

		if(transform.position != targetPosition)
		{
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed);
		}else
		{
			if(currentStep < steps.Length-1)
			{
				currentStep++;
			}else
			{
				doneMoving = true;
			}
		}
	}

	/// <summary>
	/// Called once per Update. Death is checked here rather than in the collision handlers, and the
	/// countdown makes the contact cooldown a count of frames.
	/// </summary>
	void Health()
	{
		if(currentHealth <= 0)
		{
			Dead();
		}

		if(damageTimer != 0)
		{
			damageTimer--;
		}
	}

	void Idle()
	{
		//idle actions, if boss, if cannon or if enemy type
		if(boss1)
		{
			// Bosses sway only once at or below y 630, bouncing between x 240 - idleRange and 240
			// + idleRange at idleSpeed per frame. For example, idleRange 100 bounces between 140
			// and 340. On the frame a bound is passed the direction flips without moving.
			if(gameObject.transform.position.y <= 630)
			{
				if(idleRight)
				{
					if(gameObject.transform.position.x < 240 + ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleRange){
						transform.Translate(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleSpeed, 0, 0);
					}else
					{
						idleRight = false;
					}

				}else{
					if(gameObject.transform.position.x > 240 - ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleRange){
						transform.Translate(-ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleSpeed, 0, 0);
					}else
					{
						idleRight = true;
					}
				}
			}

		}else if (boss2)
		{
			if(gameObject.transform.position.y <= 630)
			{
				if(idleRight)
				{
					if(gameObject.transform.position.x < 240 + ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleRange){
						transform.Translate(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleSpeed, 0, 0);
					}else
					{
						idleRight = false;
					}

				}else{
					if(gameObject.transform.position.x > 240 - ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleRange){
						transform.Translate(-ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleSpeed, 0, 0);
					}else
					{
						idleRight = true;
					}
				}
			}

		}else if (boss3)
		{
			if(gameObject.transform.position.y <= 630)
			{
				if(idleRight)
				{
					if(gameObject.transform.position.x < 240 + ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleRange){
						transform.Translate(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleSpeed, 0, 0);
					}else
					{
						idleRight = false;
					}

				}else{
					if(gameObject.transform.position.x > 240 - ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleRange){
						transform.Translate(-ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].idleSpeed, 0, 0);
					}else
					{
						idleRight = true;
					}
				}
			}

		}else if (cannon){
			//no idle movement for cannon and greatcannon
		}else if (greatCannon){
			//no idle movement for cannon and greatcannon
		}else{
			//idle movement for enemy
			//enemy and steps not floats, make more accurate movement via transform.translate by moving every 4 frames
			if(moveTimer == 0 && idleRight)
			{
				// A step happens when moveTimer hits 0; it is set to 4 and the decrement below
				// makes it 3, so there is one step every 4 frames. For example, idleSpeed 2 and
				// idleRange 10 sway 20 units each way over 40 frames.
				transform.Translate(ecScript.enemies[(level - (4 * lc.loop)) * 2].idleSpeed, 0, 0);
				moveTimer = 4;
				idleSteps++;
			}else if(moveTimer == 0 && !idleRight){
				transform.Translate(-ecScript.enemies[(level - (4 * lc.loop)) * 2].idleSpeed, 0, 0);
				moveTimer = 4;
				idleSteps++;
			}

			//turn around after the number of steps given by the idlerange
			if(idleSteps == ecScript.enemies[(level - (4 * lc.loop)) * 2].idleRange)
			{
				idleRight = !idleRight;
				idleSteps = 0;
			}
			moveTimer--;
		}
	}

	/// <summary>
	/// Takes the direction from this enemy to the player, expresses it in the player's local axes
	/// and normalizes it, so the bullet flies at _speed whatever the distance. The same normalized
	/// vector is also passed as Euler angles for the spawn rotation.
	/// </summary>
	void FireTowardsPlayer(int _damage, int _speed, float _life)
	{
		//aim towards player
		Vector3 target = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
		target = GameObject.FindGameObjectWithTag("Player").transform.InverseTransformDirection(target);
		target.Normalize();

		Vector3 pos1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z-1);

		GameObject bullet = Instantiate(projectile, pos1, Quaternion.Euler(target));
		bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(target.x*_speed, target.y*_speed);
		bullet.GetComponent<EnemyBullet>().damage = _damage;
		Destroy(bullet, _life);
	}

	/// <summary>
	/// Fires straight down along -transform.up. boss1 and greatCannon read twoGuns from the boss
	/// row and every other type from the common row. Two guns fire from x ±16; a single gun fires
	/// from 10 units below the centre.
	/// </summary>
	void Fire(int _damage, int _speed, float _life)
	{
		if(boss1 || greatCannon)
		{
			if(ecScript.enemies[(level - (4 * lc.loop)) * 2 + 1].twoGuns)
			{
				//two gun values from enemy controller
				Vector3 pos1 = new Vector3(gameObject.transform.position.x-16, gameObject.transform.position.y-1, gameObject.transform.position.z-1);
				Vector3 pos2 = new Vector3(gameObject.transform.position.x+16, gameObject.transform.position.y-1, gameObject.transform.position.z-1);
				GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);
				GameObject bullet2 = Instantiate(projectile, pos2, gameObject.transform.rotation);
				bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up*-_speed;
				bullet2.GetComponent<Rigidbody2D>().velocity = bullet2.transform.up*-_speed;
				bullet1.GetComponent<EnemyBullet>().damage = _damage;
				bullet2.GetComponent<EnemyBullet>().damage = _damage;
				Destroy(bullet1, _life);
				Destroy(bullet2, _life);
			}else
			{
				//one gun values from enemy controller
				Vector3 pos1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y-10, gameObject.transform.position.z-1);
				GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);
				bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up*-_speed;
				bullet1.GetComponent<EnemyBullet>().damage = _damage;
				Destroy(bullet1, _life);
			}
		}else
		{
			if(ecScript.enemies[(level - (4 * lc.loop)) * 2].twoGuns)
			{
				//two gun values from enemy controller
				Vector3 pos1 = new Vector3(gameObject.transform.position.x-16, gameObject.transform.position.y, gameObject.transform.position.z-1);
				Vector3 pos2 = new Vector3(gameObject.transform.position.x+16, gameObject.transform.position.y, gameObject.transform.position.z-1);
				GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);
				GameObject bullet2 = Instantiate(projectile, pos2, gameObject.transform.rotation);
				bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up*-_speed;
				bullet2.GetComponent<Rigidbody2D>().velocity = bullet2.transform.up*-_speed;
				bullet1.GetComponent<EnemyBullet>().damage = _damage;
				bullet2.GetComponent<EnemyBullet>().damage = _damage;
				Destroy(bullet1, _life);
				Destroy(bullet2, _life);
			}else
			{
				//one gun values from enemy controller
				Vector3 pos1 = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y-10, gameObject.transform.position.z-1);
				GameObject bullet1 = Instantiate(projectile, pos1, gameObject.transform.rotation);
				bullet1.GetComponent<Rigidbody2D>().velocity = bullet1.transform.up*-_speed;
				bullet1.GetComponent<EnemyBullet>().damage = _damage;
				Destroy(bullet1, _life);
			}
		}
	}

	void GenerateAmmo()
	{
		//base values
		int[] probs = { 45, 25, 25, 5 };

		//value between 0 and 100
		float rand = Random.Range(0,100);

		//ammo to winn
		int ammoIndex = -1;
		int ammoWinn = 0;

		// Random.Range with int arguments returns 0..99, so the bands are 0-45 for type 0 (46%),
		// 46-70 for type 1 (25%), 71-95 for type 2 (25%) and 96-99 for type 3 (4%).
		if(rand <= probs[0])
		{
			ammoIndex = 0;
		}
		else if(rand > probs[0] && rand <= probs[1] + probs[0])
		{
			ammoIndex = 1;
		}else if(rand > probs[0] + probs[1] && rand <= probs[2] + probs[1] + probs[0])
		{
			ammoIndex = 2;
		}else if(rand > probs[0] + probs[1] + probs[2]) //else from base probabilities
		{
			ammoIndex = 3;
		}

		//amount of ammo for the chosen type
		switch(ammoIndex)
		{
		case 0:ammoWinn = 50;
			break;
		case 1:ammoWinn = 5;
			break;
		case 2:ammoWinn = 8;
			break;
		case 3:ammoWinn = 1;
			break;
		}

		//add ammo
		if(ssScript.ammo[ammoIndex] + ammoWinn < ssScript.ammoMax[ammoIndex])
		{
			ssScript.ammo[ammoIndex] += ammoWinn;
		}else //not overfill
		{
			// The amount is added only while the sum stays under ammoMax; otherwise the slot is
			// set to ammoMax. For example, 40 of 80 plus 50 gives 80.
			ssScript.ammo[ammoIndex] = ssScript.ammoMax[ammoIndex];
		}
	}

	/// <summary>
	/// Runs from Health on the frame health reaches 0 or below. Making the BoxCollider2D a trigger
	/// stops OnCollision callbacks, so the dying enemy takes no more hits and blocks nothing.
	/// </summary>
	void Dead()
	{
		dead = true;
		GetComponent<Animator>().runtimeAnimatorController = deadAnim;

		GetComponent<BoxCollider2D>().isTrigger = true;

		if(!dropped && !fromBoss2)
		{
			//kills for stats
			lc.kills++;
			
			//give xp after kill, but only below player level 10
			if(scScript.playerLevel < 10)
                scScript.currentXp += (1 + level);

            //upgrade 3, gives sometimes 1 hp after a kill
            if (lc.playerUpgrades[2] && Random.Range(0, 100) <= 15 && scScript.currentHealth < scScript.maxHealth)
            {
                // Random.Range(0, 100) <= 15 accepts 16 of the 100 values, a 16% chance; the ammo
                // roll below uses the same odds.
                scScript.currentHealth += 1;
            }

            //upgrade 15, gives sometimes ammo after a kill
            if (lc.playerUpgrades[14] && Random.Range(0, 100) <= 15)
            {
                GenerateAmmo();
            }

            int probDrop;
            //upgrade 4
            if (lc.playerUpgrades[3])
            {
                probDrop = 35;
            }
            else //base probability
            {
                probDrop = 25;
            }

            // Because <= includes the bound, the drop chance is 26 of 100 values by default and 36
            // with upgrade 4.
            if (Random.Range(0, 100) <= probDrop)
            {
                Quaternion spawnRot = new Quaternion(0f, 0f, 0f, 0f);
                dr = Instantiate(drop, gameObject.transform.position, spawnRot);
            }

            if (lc.playerUpgrades[12])
            {
                //upgrade 13, explosion at enemy death
                GameObject explosion = Instantiate(Resources.Load<GameObject>("Weapons/Type 2/explosion"), gameObject.transform.position, gameObject.transform.rotation);
                // The explosion carries this enemy's loop-scaled damage.
                explosion.GetComponent<Explosion>().damage = damage;
                
            }

            dropped = true;
                
		}
	}

	void Destroy()
	{
		// This parameterless method is separate from Object.Destroy. It ends the level for boss1,
		// boss2, boss3 and greatCannon before removing the object, while a cannon or common enemy
		// is simply removed.
		if(boss1 || greatCannon || boss2 || boss3)
		{
			lc.EndLevel();
		}
		Destroy(gameObject);
	}
}
