using UnityEngine;

/// <summary>
/// CreateLaser draws the beam once; here it keeps to the ship, and its collider to the beam.
/// </summary>
public class Laser : MonoBehaviour
{
    public int damage;
    public bool bossDoubleDamage;
    public bool homing;

    void Update()
    {
        Vector3 ship = GameObject.FindGameObjectWithTag("Player").transform.position;
        Vector3 start = new Vector3(ship.x, ship.y - 16f, ship.z + 10f);
        Vector3 end = new Vector3(ship.x, ship.y + 600f, ship.z + 10f);
        BoxCollider2D beam = GetComponent<BoxCollider2D>();
        transform.position = start;
        // The seeking laser ends on the closest enemy and hurts only that one.
        GameObject target = homing ? Rocket.ClosestEnemy(start) : null;
        if (target != null)
        {
            end = new Vector3(target.transform.position.x, target.transform.position.y, start.z);
            beam.offset = end - start;
            beam.size = new Vector2(8, 8);
        }
        else
        {
            beam.offset = new Vector2(0, (end.y - start.y) / 2);
            beam.size = new Vector2(8, end.y - start.y);
        }
        GetComponent<LineRenderer>().SetPosition(0, start);
        GetComponent<LineRenderer>().SetPosition(1, end);
    }
}
