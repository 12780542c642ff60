using UnityEngine;

/// <summary>
/// Explodes on the first enemy it hits. Homing rockets are left at rest by ShipShooting and
/// steered here at the closest enemy.
/// </summary>
public class Rocket : MonoBehaviour
{
    public int damage;
    public bool bossDoubleDamage;
    public int type;
    public bool homing;
    public bool nuke;
    bool exploded;

    void Update()
    {
        if (homing)
        {
            GameObject target = ClosestEnemy(transform.position);
            Vector3 direction = target != null ? (target.transform.position - transform.position).normalized : transform.up;
            GetComponent<Rigidbody2D>().velocity = direction * 300;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy" && !exploded)
        {
            exploded = true;
            // A nuke scatters four more explosions around the first one.
            int explosions = nuke ? 5 : 1;
            //upgrade 6, bigger explosions
            bool bigger = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelController>().playerUpgrades[5];
            for (int i = 0; i < explosions; i++)
            {
                Vector3 offset = i == 0 ? Vector3.zero : Quaternion.Euler(0, 0, 90 * i) * new Vector3(40, 0, 0);
                GameObject explosion = Instantiate(Resources.Load<GameObject>("Weapons/Type 2/explosion"), transform.position + offset, Quaternion.identity);
                explosion.GetComponent<Explosion>().damage = damage;
                explosion.GetComponent<Explosion>().bossDoubleDamage = bossDoubleDamage;
                if (bigger)
                {
                    explosion.transform.localScale = explosion.transform.localScale * 2;
                }
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The living enemy nearest to a point, or null when there is none.
    /// </summary>
    public static GameObject ClosestEnemy(Vector3 from)
    {
        GameObject closest = null;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            if (enemy.GetComponent<Enemy>() != null && enemy.GetComponent<Enemy>().dead)
                continue;
            if (closest == null || Vector3.Distance(from, enemy.transform.position) < Vector3.Distance(from, closest.transform.position))
                closest = enemy;
        }
        return closest;
    }
}
