/*
 * Plain data record describing one enemy type: its stats, projectile, sprite and animator
 * controllers. The constructor copies each argument into the matching field without checks, and
 * the fields stay public afterwards. Boss0 reads speed and damage from the first entry of
 * EnemyController's enemies list.
 */
using UnityEngine;

public class Enemies {
    public string name;
    public int health;
    public int speed;
    public int idleSpeed;
    public int damage;
    public int shotDelay;
    public int shotDelay2;
    public GameObject projectile;
    public bool twoGuns;
    public int idleRange;
    public Sprite sprite;
    public RuntimeAnimatorController anim;
    public RuntimeAnimatorController deadAnim;

    public Enemies(string _name, int _health, int _speed, int _idleSpeed, int _damage, int _shotDelay, int _shotDelay2, GameObject _projectile, bool _twoGuns, int _idleRange, Sprite _sprite, RuntimeAnimatorController _anim, RuntimeAnimatorController _deadAnim)
    {
        name = _name;
        health = _health;
        speed = _speed;
        idleSpeed = _idleSpeed;
        damage = _damage;
        shotDelay = _shotDelay;
        shotDelay2 = _shotDelay2;
        projectile = _projectile;
        twoGuns = _twoGuns;
        idleRange = _idleRange;
        sprite = _sprite;
        anim = _anim;
        deadAnim = _deadAnim;
    }
}
