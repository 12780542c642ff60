using UnityEngine;

/// <summary>
/// Hurts every enemy it touches once, and removes itself shortly after it appears.
/// </summary>
public class Explosion : MonoBehaviour
{
    public int damage;
    public bool bossDoubleDamage;

    void Start()
    {
        Destroy(gameObject, 0.3f);
    }
}
