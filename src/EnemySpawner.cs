/*
 * Drives one level's waves frame by frame. Phase 0 shows a banner for 120 frames. Phase 1 spawns
 * enemies on a 30-frame interval, giving each a pattern index and a formation slot, until counter
 * reaches enemiesToSpawn. Once no Enemy-tagged object remains, NewWave resets the counters and
 * returns to phase 0 for waves 2 and 3, and after wave 3 the level's boss is spawned once. The
 * testing flag bypasses all of this and spawns one gate boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemySpawner : MonoBehaviour {
	public GameObject alienPrefab;
	GameObject[] bosses;
	int timer, waitTimer;
	int counter;
	public int wave = 1;
	int enemiesToSpawn, numberOfEnemies, wavePattern, phaseZeroTimer, formation;
	public int level;
	bool waveSpawned, bossSpawned;
	public bool testing;
	public bool testBoss;
	int phase;
	GameObject text;
	LevelController lc;

	// Use this for initialization
	void Start () {
		lc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController>();
		waitTimer = 20;
		// Random.Range with ints excludes the maximum, so formation is 0 or 1 and wavePattern is 0
		// to 4, matching the five patterns EnemyController builds.
		formation = Random.Range (0, 2);
		wavePattern = Random.Range(0, 5);
		phase = 0;
		phaseZeroTimer = 120;
		text = GameObject.Find ("WaveNumber");
		bosses = new GameObject[4];
		bosses [0] = Resources.Load<GameObject> ("Enemies/Boss0/boss0");
		bosses [1] = Resources.Load<GameObject> ("Enemies/Boss1/boss1gate");
		bosses [2] = Resources.Load<GameObject> ("Enemies/Boss2/boss2");
		bosses [3] = Resources.Load<GameObject> ("Enemies/Boss3/boss3");

		level = PlayerPrefs.GetInt ("Level", 0);
		enemiesToSpawn = 6 * wave;
		// The level wraps every four levels through lc.loop: for example, level 5 with loop 1
		// gives index 1 and loads Enemies/Enemy1/enemy1.
		alienPrefab = Resources.Load<GameObject> ("Enemies/Enemy" + (level - 4 * lc.loop) + "/enemy" + (level - 4 * lc.loop));

	}



	// Update is called once per frame
	void Update () {
		if (!testing) {
			if (phase == 0) {
				phaseZeroTimer--;
				if (phaseZeroTimer <= 0) {
					phase = 1;
				}
				if (wave <= 3) {
					text.GetComponent<Text> ().text = "Wave " + wave;
				} else {
					text.GetComponent<Text> ().text = "Boss";
				}
			} else if (phase == 1) {
				text.GetComponent<Text> ().text = string.Empty;
				// Both timers must allow a spawn: the first one waits until timer reaches 30, and
				// by then waitTimer, which starts at 20, has expired.
				if (timer >= 30 && counter < enemiesToSpawn && waitTimer <= 0) {
					CreateEnemy ();
					timer = 0;
				} else if(counter == enemiesToSpawn) {
					waveSpawned = true;
				}

				timer++;
				waitTimer--;

				numberOfEnemies = GameObject.FindGameObjectsWithTag ("Enemy").Length;
				// numberOfEnemies counts live tagged enemies each frame, so the next step happens
				// only after every spawned enemy is gone. Waves 1 and 2 lead to NewWave, and wave
				// 3 leads to the boss.
				if (numberOfEnemies == 0 && waitTimer <= 0 && waveSpawned && wave < 3) {
					NewWave ();
				} else if (numberOfEnemies == 0 && waitTimer <= 0 && waveSpawned && !bossSpawned) {
					SpawnBoss ();
				}
			
			}
		} else {
			Vector3 spawn = new Vector3 (240f, 600f);
			if(!testBoss){
				Instantiate(Resources.Load<GameObject> ("Enemies/Boss1/boss1gate"), spawn, transform.rotation);
				testBoss = true;

			}
		}
	}

	void NewWave(){
		waveSpawned = false;
		wave++;
		counter = 0;
		waitTimer = 20;
		wavePattern = Random.Range (0, 5);

		phase = 0;
		phaseZeroTimer = 120;
		// Formation 0 spawns 6, 12, then 18 enemies, filling one to three rows of six. Formation 1
		// spawns 6, 10, then 16, filling its narrowing rows.
		if (formation == 0) {
			enemiesToSpawn = 6 * wave;
		} else {
			switch (wave) {
			case 2:
				enemiesToSpawn = 10;
				break;
			case 3:
				enemiesToSpawn = 16;
				break;
			}
		}
	}

	void SpawnBoss(){
		bossSpawned = true;
		Vector3 spawn = new Vector3 (240f, 1000f, 5);
		// The boss index uses the same wraparound as the enemy prefab and must fall between 0 and
		// 3 for the bosses array.
		GameObject boss = Instantiate (bosses[level - 4 * lc.loop], spawn, gameObject.transform.rotation);
		if (level - 4 * lc.loop == 0) {
			boss.GetComponent<Enemy> ().boss1 = true;
		}
		if (level - 4 * lc.loop == 2) {
			boss.GetComponent<Enemy> ().boss2 = true;
		}
		if (level - 4 * lc.loop == 3) {
			boss.GetComponent<Enemy> ().boss3 = true;
		}
		boss.name = "boss" + level;
	}

	void CreateEnemy(){
		Vector3 spawn = GameObject.FindGameObjectWithTag ("GameController").GetComponent<EnemyController> ().patterns [wavePattern].spawnLocation;
		Quaternion rotation = new Quaternion (0f, 0f, 0f, 0f);
		GameObject enemy = Instantiate (alienPrefab, spawn, rotation);
		enemy.GetComponent<Enemy> ().pattern = wavePattern;

		if (formation == 0) {
			if (counter < 6) {
				// Slots are 77 units apart starting at x 45, so counter values 0 to 5 give x 45 to
				// 430 on the y 700 row.
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (45 + 13 * counter + 64 * counter, 700, 0);
			} else if (counter < 12) {
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (45 + 13 * (counter - 6) + 64 * (counter - 6), 620, 0);
			} else {
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (45 + 13 * (counter - 12) + 64 * (counter - 12), 540, 0);
			}
			counter++;
		} else if (formation == 1) {
			if (counter < 6) {
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (45 + 13 * counter + 64 * counter, 700, 0);
			} else if (counter < 10) {
				// The lower rows start one or two slot widths in (x 122 and 199), so the four-wide
				// and two-wide rows are centred under the six-wide top row at x 237.5.
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (122 + 13 * (counter - 6) + 64 * (counter - 6), 620, 0);
			} else if (counter < 14) {
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (122 + 13 * (counter - 10) + 64 * (counter - 10), 540, 0);
			} else if (counter < 16) {
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (199 + 13 * (counter - 14) + 64 * (counter - 14), 460, 0);
			} else if (counter < 18) {
				enemy.GetComponent<Enemy> ().lastPosition = new Vector3 (199 + 13 * (counter - 16) + 64 * (counter - 16), 380, 0);
			}
			counter++;
		}



	}
}
