/*
 * Builds the enemy catalogue and the movement patterns once, in Awake. The loader methods fill
 * fixed ten-slot arrays from Resources paths, and each catalogue entry then takes its projectile,
 * sprite, alive animator and dead animator from those slots by index. CreatePatterns adds five
 * EnemyPattern objects. Each pattern is a list of waypoints with matching rotation angles plus a
 * spawn point, and EnemySpawner picks one by index from 0 to 4.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyController : MonoBehaviour {
	public Vector3[] positions;
	public Vector3[] angles;

	Sprite[] sprites = new Sprite[10];
	public List<Enemies> enemies = new List<Enemies>();
	public List<EnemyPattern> patterns = new List<EnemyPattern>();
	public GameObject[] projectiles = new GameObject[10];
	RuntimeAnimatorController[] animations = new RuntimeAnimatorController[10];
	RuntimeAnimatorController[] deadAnimations = new RuntimeAnimatorController[10];

	/// <summary>
	/// Sprites, projectiles and animators must load before the list below reads them.
	/// </summary>
	void Awake(){
		LoadSprites ();
		CreatePatterns ();
		LoadProjectiles ();
		LoadAnimations ();
		LoadDeadAnimations ();

		// Several entries reuse slots: boss 1 takes sprite and animator slot 1 with dead animator
		// slot 2, enemy 4 and boss 4 repeat slots 0 and 1, and enemy 2 through enemy 4 all fire
		// projectile slot 0. No entry reads sprite slot 3, 8 or 9, which stay null.
		enemies.Add(new Enemies("enemy 0", 6, 10, 1, 1, 400, 0, projectiles[0], false, 4, sprites[0], animations[0], deadAnimations[0]));
		enemies.Add(new Enemies("boss 0", 200, 16, 3, 3, 100, 0, projectiles[1], false, 140, sprites[1], animations[1], deadAnimations[1]));
		enemies.Add(new Enemies("enemy 1", 10, 10, 1, 2, 380, 0, projectiles[2], true, 4, sprites[2], animations[2], deadAnimations[2]));
		enemies.Add(new Enemies("boss 1", 100, 0, 0, 1, 140, 0, projectiles[3], false, 140, sprites[1], animations[1], deadAnimations[2]));
		enemies.Add(new Enemies("enemy 2", 14, 6, 1, 3, 360, 0, projectiles[0], false, 4, sprites[4], animations[4], deadAnimations[4]));
		enemies.Add(new Enemies("boss 2", 300, 16, 2, 1, 180, 0, projectiles[0], true, 140, sprites[5], animations[5], deadAnimations[5]));
		enemies.Add(new Enemies("enemy 3", 20, 15, 1, 2, 300, 0, projectiles[0], false, 4, sprites[6], animations[6], deadAnimations[6]));
		enemies.Add(new Enemies("boss 3", 400, 16, 3, 6, 160, 0, projectiles[0], false, 200, sprites[7], animations[7], deadAnimations[7]));
		enemies.Add(new Enemies("enemy 4", 30, 6, 1, 2, 300, 0, projectiles[0], false, 4, sprites[0], animations[0], deadAnimations[0]));
		enemies.Add(new Enemies("boss 4", 500, 16, 3, 2, 60, 0, projectiles[1], false, 140, sprites[1], animations[1], deadAnimations[1]));

	}
	/// <summary>
	/// Slots 8 and 9 load the same controllers as slots 0 and 1.
	/// </summary>
	void LoadAnimations(){
		animations [0] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy0/enemy0_ac");
		animations [1] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss0/boss0_ac");
		animations [2] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy1/enemy1_ac");
		animations [3] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss1/boss1_ac");
		animations [4] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy2/enemy2_ac");
		animations [5] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss2/boss2_ac");
		animations [6] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy3/enemy3_ac");
		animations [7] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss3/boss3_ac");
		animations [8] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy0/enemy0_ac");
		animations [9] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss0/boss0_ac");
	}
	/// <summary>
	/// Slots 0, 8 and 9 all load enemy0's dead controller.
	/// </summary>
	void LoadDeadAnimations(){
		deadAnimations [0] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy0/enemy0dead_ac");
		deadAnimations [1] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss0/boss0dead_ac");
		deadAnimations [2] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy1/enemy1dead_ac");
		deadAnimations [3] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss1/boss1dead_ac");
		deadAnimations [4] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy2/enemy2dead_ac");
		deadAnimations [5] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss2/boss2dead_ac");
		deadAnimations [6] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy3/enemy3dead_ac");
		deadAnimations [7] = Resources.Load<RuntimeAnimatorController> ("Enemies/Boss3/boss3dead_ac");
		deadAnimations [8] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy0/enemy0dead_ac");
		deadAnimations [9] = Resources.Load<RuntimeAnimatorController> ("Enemies/Enemy0/enemy0dead_ac");
	}
	/// <summary>
	/// Slots 3, 8 and 9 stay null.
	/// </summary>
	void LoadSprites(){
		sprites [0] = Resources.Load<Sprite> ("Enemies/Enemy0/enemy0");
		sprites [1] = Resources.Load<Sprite> ("Enemies/Boss0/boss0");
		sprites [2] = Resources.Load<Sprite> ("Enemies/Enemy1/enemy1");
		sprites [4] = Resources.Load<Sprite> ("Enemies/Enemy2/enemy2");
		sprites [5] = Resources.Load<Sprite> ("Enemies/Boss2/boss2");
		sprites [6] = Resources.Load<Sprite> ("Enemies/Enemy3/enemy3");
		sprites [7] = Resources.Load<Sprite> ("Enemies/Boss3/boss3");
	}
	/// <summary>
	/// Only slots 0 to 3 are assigned here, replacing whatever they held before Awake; slots 4 to 9
	/// keep their earlier values.
	/// </summary>
	void LoadProjectiles(){
		projectiles [0] = Resources.Load<GameObject> ("Enemies/Enemy0/enemy0bullet");
		projectiles [1] = Resources.Load<GameObject> ("Enemies/Boss0/boss0bullet");
		projectiles [2] = Resources.Load<GameObject> ("Enemies/Enemy1/enemy1bullet");
		projectiles[3] = Resources.Load<GameObject> ("Enemies/Boss1/boss1bullet");
	}

	/// <summary>
	/// positions and angles serve as scratch fields. A fresh array is allocated before each pattern
	/// because EnemyPattern keeps the array reference it is given, so refilling the old array would
	/// change the pattern already added. After this method they hold pattern 4's arrays.
	/// </summary>
	void CreatePatterns(){
		positions = new Vector3[3];
		angles = new Vector3[3];
		//Pattern 0
		positions [0] = new Vector3 (100f, 400f, 0f);
		positions [1] = new Vector3 (380f, 400f, 0f);
		positions [2] = new Vector3 (380f, 700f, 0f);
		angles [0] = new Vector3 (0f, 0f, 0f);
		angles [1] = new Vector3 (0f, 0f, 90f);
		angles [2] = new Vector3 (0f, 0f, 180f);
		patterns.Add (new EnemyPattern (positions, angles, new Vector3 (100f, 800f, 0f)));
		//Pattern 1
		positions = new Vector3[3];
		angles = new Vector3[3];
		// Pattern 1 mirrors pattern 0: the 100 and 380 columns swap, and the middle angle is -90
		// instead of 90.
		positions [0] = new Vector3 (380f, 400f, 0f);
		positions [1] = new Vector3 (100f, 400f, 0f);
		positions [2] = new Vector3 (100f, 700f, 0f);
		angles [0] = new Vector3 (0f, 0f, 0f);
		angles [1] = new Vector3 (0f, 0f, -90f);
		angles [2] = new Vector3 (0f, 0f, 180f);
		patterns.Add (new EnemyPattern (positions, angles, new Vector3 (380f, 800f, 0f)));
		//Pattern 2
		positions = new Vector3[1];
		angles = new Vector3[1];
		// Pattern 2 has a single waypoint 100 units below its spawn point at x 240.
		positions [0] = new Vector3 (240f, 800f, 0f);
		angles [0] = new Vector3 (0f, 0f, 0f);
		patterns.Add (new EnemyPattern (positions, angles, new Vector3 (240f, 900f, 0f)));
		//Pattern 3
		positions = new Vector3[1];
		angles = new Vector3[1];
		// Patterns 3 and 4 spawn exactly on their only waypoint, at x -100 and x 580 respectively.
		positions [0] = new Vector3 (-100f, 700f, 0f);
		angles [0] = new Vector3 (0f, 0f, 0f);
		patterns.Add (new EnemyPattern (positions, angles, new Vector3 (-100f, 700f, 0f)));
		//Pattern 4
		positions = new Vector3[1];
		angles = new Vector3[1];
		positions [0] = new Vector3 (580f, 700f, 0f);
		angles [0] = new Vector3 (0f, 0f, 0f);
		patterns.Add (new EnemyPattern (positions, angles, new Vector3 (580f, 700f, 0f)));
	}
}
