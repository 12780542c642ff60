/*
 * Runs the chest screen: the open button spawns a loot prefab 10 units above this object once,
 * removes the object named Text, swaps the Chest animator and enables accept, which then loads the
 * next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChestController : MonoBehaviour {

	public Button btnAccept;
	public Button btnOpen;
	bool opened;
	GameObject loot;

	// Use this for initialization
	void Start () {
		btnOpen.GetComponent<Button>().onClick.AddListener (OpenChest);
		btnAccept.GetComponent<Button>().onClick.AddListener (GoToWeapons);
		// Accept stays disabled until OpenChest runs, so the scene cannot change before the loot
		// appears.
		btnAccept.interactable = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OpenChest(){
		if (!opened) {
			opened = true;
			Vector3 lootPos = new Vector3 (transform.position.x, transform.position.y + 10, 9);

			loot = Instantiate (Resources.Load<GameObject> ("Loot/loot"), lootPos, transform.rotation);

			Destroy (GameObject.Find ("Text"));
			GameObject.Find ("Chest").GetComponent<Animator> ().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController> ("Loot/chest_ac");

			btnAccept.interactable = true;
		}
	}

	void GoToWeapons(){
		// A missing LeveledTimes key reads as 0, which sends the player to WeaponSelect.
		if (PlayerPrefs.GetInt ("LeveledTimes") > 0) {
			SceneManager.LoadScene ("UpgradeScene");
		} else {
			SceneManager.LoadScene ("WeaponSelect");
		}

	}

	void DestroyChest(){
		Destroy (GameObject.Find ("Chest"));
	}
}
