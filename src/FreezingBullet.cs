using UnityEngine;

/// <summary>
/// Holds data only; damage and type are read by other components.
/// </summary>
public class FreezingBullet : MonoBehaviour
{
    //Damage that is dealt to enemies
    public int damage;
    //Type of weapon
    public int type;
}
