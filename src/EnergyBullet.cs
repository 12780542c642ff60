using UnityEngine;

/// <summary>
/// Enemies leave energy bullets in place, so one passes through them and hurts each per tick.
/// </summary>
public class EnergyBullet : MonoBehaviour
{
    public int damage;
    public bool bossDoubleDamage;
    public int type;
    public bool multi;

    void OnCollisionEnter2D(Collision2D collision)
    {
        // The first hit of a multi bullet releases two more, 30 degrees to each side.
        if (multi && collision.gameObject.tag == "Enemy")
        {
            multi = false;
            for (int angle = -30; angle <= 30; angle += 60)
            {
                GameObject energyBullet = Instantiate(gameObject, transform.position, transform.rotation);
                energyBullet.GetComponent<Rigidbody2D>().velocity = Quaternion.Euler(0, 0, angle) * (Vector3)GetComponent<Rigidbody2D>().velocity;
                Destroy(energyBullet, 1);
            }
        }
    }
}
