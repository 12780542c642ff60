/*
 * Keeps the in-game HUD in step with the Player object and LevelController. Update reads health,
 * experience, and each of four weapons' cooldown and ammo from the ship scripts into image fill
 * amounts and label texts. While a boss is alive it also shows combined boss health. The four slot
 * buttons and the M, comma, period and slash keys call ChangeTo1 to ChangeTo4, which slide the
 * highlight image to the chosen button and set the ship's currentWeapon index.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiControl : MonoBehaviour {

	public GameObject player;
	public Image healthBar;
	public Image xpBar;
	public Image[] weaponCD = new Image[4];
	public Image weaponSelected;
	public Button btnWeapon1;
	public Button btnWeapon2;
	public Button btnWeapon3;
	public Button btnWeapon4;
	public Image[] ammoBars;
	bool  done;
	ShipControl shipScript ;
	ShipShooting shipShootingScript;
	public bool pause;

	// Use this for initialization
	void Start () {
		btnWeapon1.onClick.AddListener (ChangeTo1);
		btnWeapon2.onClick.AddListener (ChangeTo2);
		btnWeapon3.onClick.AddListener (ChangeTo3);
		btnWeapon4.onClick.AddListener (ChangeTo4);
		// Translating by the x difference moves the highlight so its x matches slot 1's button,
		// leaving y unchanged.
		GameObject.Find ("ImgWeaponSelected").transform.Translate (btnWeapon1.GetComponent<RectTransform>().position.x - GameObject.Find ("ImgWeaponSelected").transform.position.x, 0f, 0f);
		WeaponController wc = GameObject.FindGameObjectWithTag ("GameController").GetComponent<WeaponController> ();
		// Each button shows the icon of the weapon index saved for its slot; a missing key reads
		// as 0.
		btnWeapon1.GetComponent<Image> ().sprite = wc.weapons [PlayerPrefs.GetInt ("WeaponInSlot1")].icon;
		btnWeapon2.GetComponent<Image> ().sprite = wc.weapons [PlayerPrefs.GetInt ("WeaponInSlot2")].icon;
		btnWeapon3.GetComponent<Image> ().sprite = wc.weapons [PlayerPrefs.GetInt ("WeaponInSlot3")].icon;
		btnWeapon4.GetComponent<Image> ().sprite = wc.weapons [PlayerPrefs.GetInt ("WeaponInSlot4")].icon;
	}


	// Update is called once per frame
	void Update () {
		KeyboardChangeWeapon ();

		// The player is looked up by name only on the first frame and reused afterwards, including
		// by the ChangeTo methods.
		if (!done) {
			player = GameObject.Find ("Player");
			done = true;
		}
		shipScript = player.GetComponent<ShipControl> ();
		shipShootingScript = player.GetComponent<ShipShooting>();
		// Multiplying by 1f makes the division use floats: 30 of 40 health gives 0.75 rather than
		// integer 0.
		healthBar.fillAmount = 1f * shipScript.currentHealth / shipScript.maxHealth;
		xpBar.fillAmount = 1f * shipScript.currentXp / shipScript.maxXp;
		for (int i = 0; i < 4; i++) {
			weaponCD [i].fillAmount = 1f * shipShootingScript.bulletTimer [i] / shipShootingScript.bulletTimerMax [i];
		}
		for(int i = 0; i < 4; i++){
			ammoBars [i].fillAmount = 1f * shipShootingScript.ammo [i] / shipShootingScript.ammoMax [i];
		}
		GameObject.Find ("Health").GetComponent<Text> ().text = shipScript.currentHealth + "/" + shipScript.maxHealth;
		GameObject.Find ("Level").GetComponent<Text> ().text = shipScript.playerLevel.ToString ();
		GameObject.Find ("lvltxt").GetComponent<Text> ().text = "lvl: " + GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().level.ToString ();
		GameObject.Find ("killstxt").GetComponent<Text> ().text = "kills: " + GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().kills.ToString ();
		// Boss health labels are left untouched while pause is set.
		if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().bossAlive && !pause) {
			GameObject[] obj;
			obj = GameObject.FindGameObjectsWithTag ("Enemy");
			// A single Enemy-tagged object is shown alone; otherwise the first two found are
			// summed. For example, 100/200 and 50/200 show 150/400 with a fill of 0.375.
			if (obj.Length == 1) {
				Enemy boss = obj [0].GetComponent<Enemy> ();
				GameObject.Find ("BossHealth").GetComponent<Text> ().text = boss.currentHealth + "/" + boss.maxHealth;
				GameObject.Find ("BossHealthBar").GetComponent<Image> ().fillAmount = 1f * boss.currentHealth / boss.maxHealth;
			} else {
				GameObject.Find ("BossHealth").GetComponent<Text> ().text = (obj [0].GetComponent<Enemy> ().currentHealth + obj [1].GetComponent<Enemy> ().currentHealth).ToString () + "/" + (obj [0].GetComponent<Enemy> ().maxHealth + obj [1].GetComponent<Enemy> ().maxHealth).ToString ();
				GameObject.Find ("BossHealthBar").GetComponent<Image> ().fillAmount = (1f * obj [0].GetComponent<Enemy> ().currentHealth + obj [1].GetComponent<Enemy> ().currentHealth) / (obj [0].GetComponent<Enemy> ().maxHealth + obj [1].GetComponent<Enemy> ().maxHealth);
			}
		}
	}

	void ChangeTo1(){
		GameObject.Find ("ImgWeaponSelected").transform.Translate (btnWeapon1.GetComponent<RectTransform>().position.x - GameObject.Find ("ImgWeaponSelected").transform.position.x, 0f, 0f);
		shipShootingScript = player.GetComponent<ShipShooting> ();
		shipShootingScript.currentWeapon = 0;
		shipShootingScript.DestroyLaser ();
	}


	void ChangeTo2(){
		GameObject.Find ("ImgWeaponSelected").transform.Translate (btnWeapon2.GetComponent<RectTransform>().position.x - GameObject.Find ("ImgWeaponSelected").transform.position.x, 0f, 0f);
		shipShootingScript = player.GetComponent<ShipShooting> ();
		shipShootingScript.currentWeapon = 1;
		shipShootingScript.DestroyLaser ();
	}

	/// <summary>
	/// Unlike the other three selectors, this one does not call DestroyLaser.
	/// </summary>
	void ChangeTo3(){
		GameObject.Find ("ImgWeaponSelected").transform.Translate (btnWeapon3.GetComponent<RectTransform>().position.x - GameObject.Find ("ImgWeaponSelected").transform.position.x, 0f, 0f);
		shipShootingScript = player.GetComponent<ShipShooting> ();
		shipShootingScript.currentWeapon = 2;
	}

	void ChangeTo4(){
		GameObject.Find ("ImgWeaponSelected").transform.Translate (btnWeapon4.GetComponent<RectTransform>().position.x - GameObject.Find ("ImgWeaponSelected").transform.position.x, 0f, 0f);
		shipShootingScript = player.GetComponent<ShipShooting> ();
		shipShootingScript.currentWeapon = 3;
		shipShootingScript.DestroyLaser ();
	}

	/// <summary>
	/// GetKey is true on every frame a key is held, so the selector reruns each frame. With several
	/// keys held, the last check wins, so slash overrides the others.
	/// </summary>
	void KeyboardChangeWeapon(){
		if (Input.GetKey (KeyCode.M)) {
			ChangeTo1 ();
		}
		if (Input.GetKey (KeyCode.Comma)) {
			ChangeTo2 ();
		}
		if (Input.GetKey (KeyCode.Period)) {
			ChangeTo3 ();
		}
		if (Input.GetKey (KeyCode.Slash)) {
			ChangeTo4 ();
		}
	}
	void OnGUI(){
		GUIStyle guiStyle = new GUIStyle(); //create a new variable
		guiStyle.fontSize = 20; //change the font size
		guiStyle.normal.textColor = Color.white;
	}
}
