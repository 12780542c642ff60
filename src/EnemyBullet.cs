/*
 * Carries an enemy projectile's damage, set per prefab in the inspector.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {

	public int damage;
}
