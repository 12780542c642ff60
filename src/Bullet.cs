using UnityEngine;

/// <summary>
/// A cannon shot. Enemy reads it on a "Projectile" hit and destroys it.
/// </summary>
public class Bullet : MonoBehaviour
{
    //Damage that is dealt to enemies
    public int damage;
    //Double damage against bosses
    public bool bossDoubleDamage;
    //Type of weapon
    public int type;
}
