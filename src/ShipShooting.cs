/*
 * Runs the player ship's weapons once per frame. Start builds the gun spawn points and PE objects
 * for the ship chosen in PlayerPrefs, loads ammo and reads the upgrade flags. The first Update
 * then copies each slot's fire delay from the WeaponController. After that, every Update calls
 * Shoot, which advances the current slot's frame countdown in TimerUpdate. By the slot weapon's
 * keyword, Shoot then fires projectiles through one of two Fire overloads, keeps a laser beam
 * alive, or spends utility ammo on repair, ammo, shield or boost. The ammo array, indexed by
 * weapon type, is the budget all of these draw from.
 */
using UnityEngine;

public class ShipShooting : MonoBehaviour {

    /// <summary>
    /// Slot index 0 to 3; every weapon lookup reads the entry at PlayerPrefs key
    /// WeaponInSlot(currentWeapon + 1), and TimersInit resets it to 0.
    /// </summary>
    public int currentWeapon; //for future use

    /// <summary>
    /// Per-slot reload values and live countdowns, both sized 4 in Start and filled by TimersInit;
    /// TimerUpdate may rebuild the reload values every frame.
    /// </summary>
    public int[] bulletTimerMax;
    public int[] bulletTimer;

    /// <summary>
    /// Indexed by weapon type: 0 rail, 1 rockets, 2 laser, 3 utility, as labelled in LoadAmmo. Fire
    /// spends ammo[_type], while Repair, GenerateAmmo, CreateShield and ActivateBoost spend index
    /// 3.
    /// </summary>
    public int[] ammo; //MAX 999 (because of string UI)

    /// <summary>
    /// Used as the starting default in LoadAmmo and as the clamp in GenerateAmmo; spending and the
    /// hpForAmmo refill do not check against it.
    /// </summary>
    public int[] ammoMax;

    /// <summary>
    /// Set to 1 or 2 from the ship definition in InitGuns and left at 0 for any other count, in
    /// which case Shoot's gun switch matches no case and no projectile is fired.
    /// </summary>
    private int gunNumber;

    /// <summary>
    /// Created in InitGuns as children of the ship; with one gun only the left point is made, and
    /// it sits on the centre line.
    /// </summary>
    public Transform bulletSpawnL;
    public Transform bulletSpawnR;

    /// <summary>
    /// Damage multiplier for the next Fire call only: 1 normally, 2 or 4 after ActivateBoost.
    /// </summary>
    private int boost;
    /// <summary>
    /// Flat bonuses set to 0 or 1 from player upgrades in Start: bonusDamage is added to every
    /// projectile and to the laser, basicWeaponBonus only to type 0 bullets, and
    /// energyAmmoReduction is subtracted from the per-shot cost of type 2 weapons.
    /// </summary>
    private int bonusDamage;
    private int basicWeaponBonus;
    private int energyAmmoReduction;

    private WeaponController wcScript;

    /// <summary>
    /// Makes Update run TimersInit on its first frame only.
    /// </summary>
    private bool timerInitDone;

    /// <summary>
    /// Flags set from player upgrades in Start or from the chosen ship in InitShipBonus; each stays
    /// false otherwise.
    /// </summary>
    private bool utilityTriggerTwice;
    private bool noDispersion;
    private bool extraBullet;
    private bool hpForAmmo;
    private bool bossDoubleDamage;
    private bool lowerCooldown;

    /// <summary>
    /// Burst state for weapons with a nonzero secondDelay: shotsLeft counts the shots remaining in
    /// the burst and secondTimer the frames until the next one.
    /// </summary>
    private int secondTimer;
    public int shieldAmount;
    private int secondTimerMax;
    private int shotsLeft;

    /// <summary>
    /// One-element arrays because LineRenderer.materials takes an array; filled from Resources in
    /// Start.
    /// </summary>
    private Material[] lasBlue = new Material[1];
    private Material[] lasGreen = new Material[1];

    /// <summary>
    /// Frame countdown for laser ammo drain; with a max of 60, UseLaser charges ammo once every 60
    /// calls.
    /// </summary>
    public int laserAmmoTimer;
    public int laserAmmoTimerMax;

    public GameObject laser;

    void Start () {
        // Cached WeaponController; TimersInit, Shoot, CreateLaser and UseLaser index its weapons
        // list by the PlayerPrefs slot values.
        wcScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<WeaponController> ();
        // Sizes the slot arrays so TimersInit can fill them on the first Update.
        bulletTimer = new int[4];
        bulletTimerMax = new int[4];
        laserAmmoTimerMax = 60; //60 = UPS
        laserAmmoTimer = laserAmmoTimerMax;

        // InitGuns must set gunNumber and the spawn points before Fire can run, and LoadAmmo must
        // fill ammo before anything spends it.
        InitGuns ();
        LoadAmmo ();
        InitPE ();
        InitShipBonus ();

        //boosts
        shieldAmount = 0;

        //laser visual effect
        lasBlue[0] = Resources.Load<Material> ("Materials/LaserBlue");
        lasGreen[0] = Resources.Load<Material> ("Materials/LaserGreen");

        // Reset before the upgrade checks so each bonus is 0 unless its flag is set.
        boost = 1;
        bonusDamage = 0;
        basicWeaponBonus = 0;
        energyAmmoReduction = 0;
        // Each fixed playerUpgrades index below switches on one bonus or flag.
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[1]) {

            bonusDamage = 1;
        }
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[4]) {

            basicWeaponBonus = 1;
        }
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[6]) {

            energyAmmoReduction = 1;
        }
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[7]) {

            utilityTriggerTwice = true;
        }
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[10]) {

            noDispersion = true;
        }
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[16]) {

            extraBullet = true;
        }
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[17]) {

            hpForAmmo = true;
        }
    }

    void Update () {
        // TimersInit is deferred to the first Update rather than Start, and it must run before
        // Shoot because TimerUpdate reads the countdowns it sets.
        if (!timerInitDone) {

            TimersInit ();
            timerInitDone = true;
        }
        Shoot ();
        // Logs on every frame while the ship 2 cooldown bonus is active.
        if (lowerCooldown) {
            Debug.Log ("lower cooldown");
        }
    }

    /// <summary>
    /// Costs 3 utility ammo and does nothing below that. The instance is named PlayerShield because
    /// Shoot looks it up by that name and will not make another while one exists.
    /// </summary>
    public void CreateShield () {
        if (ammo[3] >= 3) {
            ammo[3] -= 3;

            shieldAmount = 1;
            GameObject shield = Instantiate (Resources.Load<GameObject> ("Weapons/Type 4/PlayerShield"));
            // Parenting makes the shield follow the ship.
            shield.transform.parent = gameObject.transform;
            shield.name = "PlayerShield";
        }
    }
    /// <summary>
    /// Ship index 2 gets the shorter fire delays in TimerUpdate, and ship 3 marks every projectile
    /// and the laser for boss double damage.
    /// </summary>
    void InitShipBonus () {
        if (PlayerPrefs.GetInt ("Ship") == 2) {

            lowerCooldown = true;
        }
        if (PlayerPrefs.GetInt ("Ship") == 3) {

            bossDoubleDamage = true;
        }
    }
    /// <summary>
    /// Copies each slot's shootDelay into bulletTimerMax. Starting every countdown at 1 means the
    /// first TimerUpdate lowers it to 0, so the first eligible frame fires at once.
    /// </summary>
    void TimersInit () {
        currentWeapon = 0;
        for (int num = 0; num < 4; num++) {
            bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay;
        }
        for (int num = 0; num < 4; num++) {
            bulletTimer[num] = 1;
        }
    }

    /// <summary>
    /// Two-gun volley: one projectile per spread step at each spawn point, so the cost is twice the
    /// weapon's ammo value. Example: a weapon with ammo 2 and keyword triple takes 4 from
    /// ammo[_type] and spawns 3 pairs. If ammo is short, nothing spawns; with hpForAmmo, 1 health
    /// is traded for a refill of that type instead.
    /// </summary>
    void Fire (int _damage, int _speed, float _life, int _type, int _ammo, int _disper, string _keyword,
        GameObject _bulletPrefab, bool twoGuns) {

        int bulletNumber;

        // Spread count from the keyword: 5 for freezing and penta, 3 for triple, 2 for double, 1
        // otherwise.
        if (_keyword == "freezing" || _keyword == "penta") {
            bulletNumber = 5;
        } else if (_keyword == "triple") {
            bulletNumber = 3;
        } else if (_keyword == "double") {
            bulletNumber = 2;
        } else {
            bulletNumber = 1;
        }

        // Random.Range with ints excludes the upper bound, so the values 0 to 25 pass: 26 of 100
        // outcomes add one more projectile.
        if (extraBullet && Random.Range (0, 100) <= 25) {
            bulletNumber++;
        }
        // Energy weapons cost energyAmmoReduction less per gun; a base cost of 1 becomes 0, so
        // such shots pass the ammo check and spend nothing.
        if (energyAmmoReduction > 0 && _type == 2) {
            _ammo -= energyAmmoReduction;
        }
        // The check includes equality, so a volley can spend the last ammo exactly down to 0.
        if (_ammo * 2 <= ammo[_type]) {
            ammo[_type] -= _ammo * 2;

            for (int i = bulletNumber; i > 0; i--) {

                if (noDispersion) {
                    _disper = 0;
                }
                Quaternion myRotation;

                // Fixed fan for freezing and penta: i runs from 5 down to 1, giving angles of 20,
                // 10, 0, -10 and -20 degrees; an extra sixth projectile gets 30.
                if (_keyword == "freezing" || _keyword == "penta") {

                    myRotation = Quaternion.Euler (0f, 0f, ((i - 3) * 10));
                } else {

                    // Integer random angle from -_disper to _disper - 1; with _disper at 0, every
                    // projectile goes straight.
                    myRotation = Quaternion.Euler (0f, 0f, Random.Range (-_disper, _disper));
                }

                GameObject tempBullet1 = Instantiate (_bulletPrefab, bulletSpawnL.position, myRotation);
                // The right spawn point is used unconditionally here, so this overload needs
                // bulletSpawnR, which InitGuns creates only for two-gun ships.
                GameObject tempBullet2 = Instantiate (_bulletPrefab, bulletSpawnR.position, myRotation);

                // Homing projectiles get no launch velocity here.
                if (_keyword != "homing") {

                    tempBullet1.GetComponent<Rigidbody2D> ().velocity = tempBullet1.transform.up * _speed;
                    // The right copy is given velocity only when gunNumber is 2, which is the only
                    // case in which Shoot calls this overload.
                    if (gunNumber == 2) {
                        tempBullet2.GetComponent<Rigidbody2D> ().velocity = tempBullet2.transform.up * _speed;
                    }
                }

                //Assigning damage and other stuff
                switch (_type) {
                    // A _type of 3 matches no case, so those projectiles keep whatever damage the
                    // prefab carries.
                    case (0):
                        // Rail damage also adds basicWeaponBonus: base 3 with boost 2, bonusDamage
                        // 1 and basicWeaponBonus 1 gives 3 * 2 + 1 + 1 = 8.
                        tempBullet1.GetComponent<Bullet> ().damage = _damage * boost + bonusDamage + basicWeaponBonus;
                        tempBullet2.GetComponent<Bullet> ().damage = _damage * boost + bonusDamage + basicWeaponBonus;
                        if (bossDoubleDamage) {
                            tempBullet1.GetComponent<Bullet> ().bossDoubleDamage = true;
                            tempBullet2.GetComponent<Bullet> ().bossDoubleDamage = true;
                        }
                        break;
                    case (1):
                        // Rockets and energy shots get boost and bonusDamage but not
                        // basicWeaponBonus.
                        tempBullet1.GetComponent<Rocket> ().damage = _damage * boost + bonusDamage;
                        tempBullet2.GetComponent<Rocket> ().damage = _damage * boost + bonusDamage;
                        if (bossDoubleDamage) {
                            tempBullet1.GetComponent<Rocket> ().bossDoubleDamage = true;
                            tempBullet2.GetComponent<Rocket> ().bossDoubleDamage = true;
                        }
                        if (_keyword == "homing") {
                            tempBullet1.GetComponent<Rocket> ().homing = true;
                            tempBullet2.GetComponent<Rocket> ().homing = true;
                        } else if (_keyword == "nuke") {
                            tempBullet1.GetComponent<Rocket> ().nuke = true;
                            tempBullet2.GetComponent<Rocket> ().nuke = true;
                        }
                        break;
                    case (2):
                        tempBullet1.GetComponent<EnergyBullet> ().damage = _damage * boost + bonusDamage;
                        tempBullet2.GetComponent<EnergyBullet> ().damage = _damage * boost + bonusDamage;
                        if (bossDoubleDamage) {
                            tempBullet1.GetComponent<EnergyBullet> ().bossDoubleDamage = true;
                            tempBullet2.GetComponent<EnergyBullet> ().bossDoubleDamage = true;
                        }
                        tempBullet1.GetComponent<EnergyBullet> ().type = _type;
                        tempBullet2.GetComponent<EnergyBullet> ().type = _type;
                        if (_keyword == "multi") {
                            tempBullet1.GetComponent<EnergyBullet> ().multi = true;
                            tempBullet2.GetComponent<EnergyBullet> ().multi = true;
                        }
                        break;
                }
                // Schedules both copies for removal after _life seconds.
                Destroy (tempBullet1, _life);
                Destroy (tempBullet2, _life);
            }
        } else if (hpForAmmo) {
            // Out-of-ammo trade: 1 health for 100 rail, 10 rockets, 15 energy or 2 utility ammo,
            // added without clamping to ammoMax; no projectile is fired on this call.
            int ammoRestoration = 0;
            GetComponent<ShipControl> ().currentHealth -= 1;
            switch (_type) {
                case (0):
                    ammoRestoration = 100;
                    break;
                case (1):
                    ammoRestoration = 10;
                    break;
                case (2):
                    ammoRestoration = 15;
                    break;
                case (3):
                    ammoRestoration = 2;
                    break;
            }
            ammo[_type] += ammoRestoration;
        }
        // Runs on every call, fired or not, so a boost set by ActivateBoost lasts for exactly one
        // Fire call.
        boost = 1;
    }

    /// <summary>
    /// Single-gun version: spawns only at bulletSpawnL and charges the weapon's ammo once per
    /// volley. The spread, extra-bullet, cost and out-of-ammo rules match the two-gun overload. It
    /// also writes the weapon type into each Bullet, Rocket or EnergyBullet component.
    /// </summary>
    void Fire (int _damage, int _speed, float _life, int _type, int _ammo, int _disper, string _keyword,
        GameObject _bulletPrefab) {

        // Dispersion is cleared once before the loop here; the result matches clearing it per
        // projectile.
        if (noDispersion) {
            _disper = 0;
        }
        int bulletNumber;

        if (_keyword == "freezing" || _keyword == "penta") {
            bulletNumber = 5;
        } else if (_keyword == "triple") {
            bulletNumber = 3;
        } else if (_keyword == "double") {
            bulletNumber = 2;
        } else {
            bulletNumber = 1;
        }
        if (extraBullet && Random.Range (0, 100) <= 25) {
            bulletNumber++;
        }
        if (energyAmmoReduction > 0 && _type == 2) {
            _ammo -= energyAmmoReduction;
        }
        // Example: a cost of 1 with 1 ammo left lets the shot through and leaves 0; the next call
        // then fails the check.
        if (_ammo <= ammo[_type]) {
            ammo[_type] -= _ammo;

            for (int i = bulletNumber; i > 0; i--) {

                Quaternion myRotation;

                if (_keyword == "freezing" || _keyword == "penta") {

                    myRotation = Quaternion.Euler (0f, 0f, ((i - 3) * 10));
                } else {

                    myRotation = Quaternion.Euler (0f, 0f, Random.Range (-_disper, _disper));
                }

                GameObject tempBullet1 = Instantiate (_bulletPrefab, bulletSpawnL.position, myRotation);

                if (_keyword != "homing") {
                    // Launch speed is applied along the projectile's rotated up axis, so the
                    // spread angle sets its direction.
                    tempBullet1.GetComponent<Rigidbody2D> ().velocity = tempBullet1.transform.up * _speed;
                }

                //Assigning damage and other stuff
                switch (_type) {
                    case (0):
                        tempBullet1.GetComponent<Bullet> ().damage = _damage * boost + bonusDamage + basicWeaponBonus;
                        if (bossDoubleDamage) {
                            tempBullet1.GetComponent<Bullet> ().bossDoubleDamage = true;
                        }
                        tempBullet1.GetComponent<Bullet> ().type = _type;
                        break;
                    case (1):
                        tempBullet1.GetComponent<Rocket> ().damage = _damage * boost + bonusDamage;
                        if (bossDoubleDamage) {
                            tempBullet1.GetComponent<Rocket> ().bossDoubleDamage = true;
                        }
                        tempBullet1.GetComponent<Rocket> ().type = _type;
                        if (_keyword == "homing") {
                            tempBullet1.GetComponent<Rocket> ().homing = true;
                        } else if (_keyword == "nuke") {
                            tempBullet1.GetComponent<Rocket> ().nuke = true;
                        }
                        break;
                    case (2):
                        tempBullet1.GetComponent<EnergyBullet> ().damage = _damage * boost + bonusDamage;
                        if (bossDoubleDamage) {
                            tempBullet1.GetComponent<EnergyBullet> ().bossDoubleDamage = true;
                        }
                        tempBullet1.GetComponent<EnergyBullet> ().type = _type;
                        if (_keyword == "multi") {
                            tempBullet1.GetComponent<EnergyBullet> ().multi = true;
                        }
                        break;
                }
                Destroy (tempBullet1, _life);
            }
        } else if (hpForAmmo) {
            int ammoRestoration = 0;
            GetComponent<ShipControl> ().currentHealth -= 1;
            switch (_type) {
                case (0):
                    ammoRestoration = 100;
                    break;
                case (1):
                    ammoRestoration = 10;
                    break;
                case (2):
                    ammoRestoration = 15;
                    break;
                case (3):
                    ammoRestoration = 2;
                    break;
            }
            ammo[_type] += ammoRestoration;
        }
        boost = 1;
    }
    /// <summary>
    /// Spawns at most one beam. It returns without change while any object tagged Laser exists or
    /// laser ammo is 0, so UseLaser can call it every frame. The prefab always comes from
    /// weapons[2], whatever weapon is in the slot.
    /// </summary>
    public void CreateLaser () {

        if (GameObject.FindGameObjectWithTag ("Laser") == null && ammo[2] > 0) {

            GameObject tempLaser = Instantiate (wcScript.weapons[2].prefab, gameObject.transform.position, gameObject.transform.rotation);
            // Laser damage ignores boost and basicWeaponBonus: it is 1 plus bonusDamage.
            tempLaser.GetComponent<Laser> ().damage = 1 + bonusDamage;
            if (bossDoubleDamage) {
                tempLaser.GetComponent<Laser> ().bossDoubleDamage = true;
            }

            // A slot weapon whose shootDelay is exactly 2 makes the beam homing and blue.
            if (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].shootDelay == 2) {
                tempLaser.GetComponent<Laser> ().homing = true;
                tempLaser.GetComponent<LineRenderer> ().materials = lasBlue;
            }
            // The beam runs from 16 units below the ship to 600 above, offset 10 along z, measured
            // from the ship's position when the beam is created.
            Vector3 start = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y - 16f, gameObject.transform.position.z + 10f);
            Vector3 end = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y + 600f, gameObject.transform.position.z + 10f);

            tempLaser.GetComponent<LineRenderer> ().SetPosition (0, start);
            tempLaser.GetComponent<LineRenderer> ().SetPosition (1, end);
        }

    }

    /// <summary>
    /// Called every frame from Shoot while a laser weapon is selected, ammo[2] is positive and
    /// enemies exist. Every 60th call it charges the weapon's ammo minus energyAmmoReduction, then
    /// keeps the beam only if enough ammo remains for another charge. Example: a cost of 5 with the
    /// reduction gives 4 per charge; 50 ammo drops to 2 after 12 charges, and 2 &lt; 4 destroys the
    /// beam.
    /// </summary>
    void UseLaser () {
        laserAmmoTimer--;

        if (laserAmmoTimer == 0) {
            laserAmmoTimer = laserAmmoTimerMax;
            ammo[2] -= (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].ammo - energyAmmoReduction);
        }

        // Checked on every call, not only after a charge, so ammo spent elsewhere can also end the
        // beam.
        if (ammo[2] < wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].ammo - energyAmmoReduction) {

            DestroyLaser ();
        } else {

            CreateLaser ();
        }
    }

    /// <summary>
    /// Spends 1 utility ammo for 1 health, or 2 with utilityTriggerTwice, clamping to
    /// ShipControl.maxHealth after each step; with 0 utility it does nothing. Health already at max
    /// still costs the ammo.
    /// </summary>
    void Repair () {
        if (ammo[3] > 0) {

            ammo[3]--;
            GetComponent<ShipControl> ().currentHealth++;
            if (GetComponent<ShipControl> ().currentHealth > GetComponent<ShipControl> ().maxHealth) {
                GetComponent<ShipControl> ().currentHealth = GetComponent<ShipControl> ().maxHealth;
            }
            if (utilityTriggerTwice) {
                GetComponent<ShipControl> ().currentHealth++;
                if (GetComponent<ShipControl> ().currentHealth > GetComponent<ShipControl> ().maxHealth) {
                    GetComponent<ShipControl> ().currentHealth = GetComponent<ShipControl> ().maxHealth;
                }
            }
        }

    }

    /// <summary>
    /// Spends 1 utility ammo to refill one random type among 0, 1 and 2; the int Random.Range
    /// excludes 3, so utility ammo is never generated.
    /// </summary>
    void GenerateAmmo () {
        if (ammo[3] > 0) {

            ammo[3]--;

            int randomAmmoType = Random.Range (0, 3);
            int ammoAmountToAdd = 0;
            switch (randomAmmoType) {

                case 0:
                    ammoAmountToAdd = 100;
                    break;
                case 1:
                    ammoAmountToAdd = 10;
                    break;
                case 2:
                    ammoAmountToAdd = 15;
                    break;
            }

            // Adds the amount unless the total would reach the cap, in which case it sets the cap.
            // Example: rockets at 35 of 40 plus 10 give 40. With utilityTriggerTwice, the same
            // add-and-clamp runs a second time.
            if (ammo[randomAmmoType] + ammoAmountToAdd < ammoMax[randomAmmoType]) {
                ammo[randomAmmoType] += ammoAmountToAdd;
            } else {
                ammo[randomAmmoType] = ammoMax[randomAmmoType];
            }
            if (utilityTriggerTwice) {
                if (ammo[randomAmmoType] + ammoAmountToAdd < ammoMax[randomAmmoType]) {
                    ammo[randomAmmoType] += ammoAmountToAdd;
                } else {
                    ammo[randomAmmoType] = ammoMax[randomAmmoType];
                }
            }
        }
    }

    /// <summary>
    /// Removes the first object found with the Laser tag; CreateLaser relies on that tag to keep
    /// only one beam.
    /// </summary>
    public void DestroyLaser () {
        Destroy (GameObject.FindGameObjectWithTag ("Laser"));
    }

    /// <summary>
    /// Counts one slot down by one per frame. When it passes below 0 it reloads from
    /// bulletTimerMax, and a shot fires on the frame it reads 0. A slot with max M therefore fires
    /// every M + 1 frames, and every frame when M is below 0.
    /// </summary>
    int TimerUpdate (int currentWeapon) {
        // The parameter hides the field of the same name. Only the given slot counts down, while
        // the reload values below are rebuilt for all four slots.
        this.bulletTimer[currentWeapon]--;

        // maxHealth - (currentHealth + maxHealth - 10) reduces to 10 - currentHealth. That amount
        // comes off slot 0's delay, three times it off slot 1, and four times it off slots 2 and
        // 3. Example: health 7 cuts 3, 9 and 12 frames; health above 10 makes the term negative
        // and lengthens the delays.
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[15]) {
            for (int num = 0; num < 4; num++) {
                if (num == 0) {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - (GetComponent<ShipControl> ().maxHealth - (GetComponent<ShipControl> ().currentHealth + GetComponent<ShipControl> ().maxHealth - 10));
                } else if (num == 1) {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - (GetComponent<ShipControl> ().maxHealth - (GetComponent<ShipControl> ().currentHealth + GetComponent<ShipControl> ().maxHealth - 10)) * 3;
                } else {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - (GetComponent<ShipControl> ().maxHealth - (GetComponent<ShipControl> ().currentHealth + GetComponent<ShipControl> ().maxHealth - 10)) * 4;
                }
            }
        }

        // Ship bonus: flat cuts of 5, 15 and 20 frames. When upgrade 15 is also set, the next
        // block overwrites both earlier results.
        if (lowerCooldown) {
            for (int num = 0; num < 4; num++) {
                if (num == 0) {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - 5;
                } else if (num == 1) {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - 15;
                } else {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - 20;
                }
            }
        }

        // Combined case: the health term plus flat cuts of 5, 10 and 20 frames for slot 0, slot 1,
        // and slots 2 and 3.
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[15] && lowerCooldown) {
            for (int num = 0; num < 4; num++) {
                if (num == 0) {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - (GetComponent<ShipControl> ().maxHealth - (GetComponent<ShipControl> ().currentHealth + GetComponent<ShipControl> ().maxHealth - 10)) - 5;
                } else if (num == 1) {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - (GetComponent<ShipControl> ().maxHealth - (GetComponent<ShipControl> ().currentHealth + GetComponent<ShipControl> ().maxHealth - 10)) * 3 - 10;
                } else {
                    bulletTimerMax[num] = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (num + 1))].shootDelay - (GetComponent<ShipControl> ().maxHealth - (GetComponent<ShipControl> ().currentHealth + GetComponent<ShipControl> ().maxHealth - 10)) * 4 - 20;
                }
            }
        }
        // A rebuilt reload value affects the slot only from its next reload, not the countdown
        // already running. Mathf.Max loads a value cut to -8, for instance, as 0.
        if (this.bulletTimer[currentWeapon] <= -1) {
            this.bulletTimer[currentWeapon] = Mathf.Max (0, bulletTimerMax[currentWeapon]);
        }

        return this.bulletTimer[currentWeapon];
    }
    /// <summary>
    /// Reads the ship index from PlayerPrefs key Ship and builds spawn points from that ship's
    /// entry in ShipController. Two guns mirror gunPosition across x: the left point at (-x, y, z),
    /// the right at gunPosition itself. Parenting comes before setting localPosition, so the
    /// offsets are relative to the ship.
    /// </summary>
    void InitGuns () {
        ShipController shipController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<ShipController> ();
        if (shipController.ships[PlayerPrefs.GetInt ("Ship")].gunNumber == 1) {
            gunNumber = 1;
            bulletSpawnL = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Bullet SpawnL"));
            bulletSpawnL.transform.parent = gameObject.transform;
            bulletSpawnL.localPosition = new Vector3 (0, shipController.ships[PlayerPrefs.GetInt ("Ship")].gunPosition.y, 0);
        } else if (shipController.ships[PlayerPrefs.GetInt ("Ship")].gunNumber == 2) {
            gunNumber = 2;
            bulletSpawnL = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Bullet SpawnL"));
            bulletSpawnR = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Bullet SpawnR"));
            bulletSpawnL.transform.parent = gameObject.transform;
            bulletSpawnR.transform.parent = gameObject.transform;
            bulletSpawnL.localPosition = new Vector3 (-shipController.ships[PlayerPrefs.GetInt ("Ship")].gunPosition.x, shipController.ships[PlayerPrefs.GetInt ("Ship")].gunPosition.y, shipController.ships[PlayerPrefs.GetInt ("Ship")].gunPosition.z);
            bulletSpawnR.localPosition = shipController.ships[PlayerPrefs.GetInt ("Ship", 0)].gunPosition;
        }
    }
    /// <summary>
    /// Builds child objects from Resources prefabs named after the ship index. Count 1 places one
    /// PE on the centre line at the emitter height, and count 2 mirrors two across x like the guns.
    /// Count 3 mirrors two PEb copies and adds one PEa at the fixed offset (0, -15, 0). Any other
    /// count adds nothing.
    /// </summary>
    void InitPE () {
        ShipController shipController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<ShipController> ();
        if (shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterNumber == 1) {
            Transform PE = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Ship" + PlayerPrefs.GetInt ("Ship") + "PE"));
            PE.transform.parent = gameObject.transform;
            PE.localPosition = new Vector3 (0, shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterPosition.y, 0);
        } else if (shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterNumber == 2) {
            Transform PEL = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Ship" + PlayerPrefs.GetInt ("Ship") + "PE"));
            Transform PER = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Ship" + PlayerPrefs.GetInt ("Ship") + "PE"));
            PEL.transform.parent = gameObject.transform;
            PER.transform.parent = gameObject.transform;
            PEL.localPosition = new Vector3 (-shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterPosition.x, shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterPosition.y, shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterPosition.z);
            PER.localPosition = shipController.ships[PlayerPrefs.GetInt ("Ship", 0)].partEmitterPosition;
        } else if (shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterNumber == 3) {
            Transform PELb = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Ship" + PlayerPrefs.GetInt ("Ship") + "PEb"));
            Transform PERb = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Ship" + PlayerPrefs.GetInt ("Ship") + "PEb"));
            Transform PEa = Instantiate<Transform> (Resources.Load<Transform> ("Ships/Ship" + PlayerPrefs.GetInt ("Ship") + "PEa"));
            PELb.transform.parent = gameObject.transform;
            PERb.transform.parent = gameObject.transform;
            PEa.transform.parent = gameObject.transform;
            PELb.localPosition = new Vector3 (-shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterPosition.x, shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterPosition.y, shipController.ships[PlayerPrefs.GetInt ("Ship")].partEmitterPosition.z);
            PERb.localPosition = shipController.ships[PlayerPrefs.GetInt ("Ship", 0)].partEmitterPosition;
            PEa.localPosition = new Vector3 (0, -15, 0);
        }
    }
    /// <summary>
    /// Runs once per frame for the current slot. The countdown advances first, whatever the weapon,
    /// so timing continues even on frames when nothing fires. With secondDelay at 0, the keyword
    /// picks the action; otherwise the weapon fires in three-shot bursts.
    /// </summary>
    void Shoot () {

        // The value TimerUpdate returned, where 0 means this frame may act; inside this method it
        // hides the bulletTimer field.
        int bulletTimer = TimerUpdate (currentWeapon);
        secondTimerMax = wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].secondDelay;

        if (secondTimerMax == 0) {
            // Ordinary weapons fire only while at least one object tagged Enemy exists; the
            // utility keywords further down act regardless of enemies.
            if (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword != "laser" &&
                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword != "repair" &&
                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword != "ammo" &&
                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword != "shield" &&
                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword != "boost" &&
                GameObject.FindGameObjectsWithTag ("Enemy").Length > 0) {

                if (bulletTimer == 0) {

                    // gunNumber picks the overload: 1 uses the single-spawn Fire, 2 the paired one
                    // with the trailing true.
                    switch (gunNumber) {
                        case (1):
                            Fire (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].damage,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].speed,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].life,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].type,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].ammo,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].dispersion,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].prefab);
                            break;
                        case (2):
                            Fire (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].damage,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].speed,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].life,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].type,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].ammo,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].dispersion,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].prefab, true);
                            break;
                    }
                }
            } else if (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword == "laser"
                && ammo[2] > 0
                && GameObject.FindGameObjectsWithTag ("Enemy").Length > 0) {

                // The laser bypasses the countdown and is serviced every frame.
                UseLaser ();
            } else if (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword == "repair") {
                if (bulletTimer == 0) {
                    Repair ();
                }
            } else if (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword == "ammo") {
                if (bulletTimer == 0) {
                    GenerateAmmo ();
                }
            } else if (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword == "shield") {
                // The shield also waits until no PlayerShield object exists, so a cycle that finds
                // one does nothing.
                if (bulletTimer == 0 && GameObject.Find ("PlayerShield") == null) {
                    CreateShield ();
                }
            } else if (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword == "boost") {
                if (bulletTimer == 0) {
                    ActivateBoost ();
                }
            }
        } else {

            // Burst mode, which ignores the keyword and needs enemies. A countdown at 0 re-arms 3
            // shots. A shot fires whenever secondTimer is at or below 0 and reloads it to
            // secondDelay. Example with secondDelay 4: shots fall on frames 0, 5 and 10, as the
            // timer counts 3, 2, 1, 0 on the frames between. secondTimer keeps dropping after the
            // burst ends, so the next burst's first shot is immediate.
            if (GameObject.FindGameObjectsWithTag ("Enemy").Length > 0) {
                if (bulletTimer == 0) {
                    shotsLeft = 3;
                }
                if (shotsLeft > 0 && secondTimer <= 0) {
                    shotsLeft--;
                    secondTimer = secondTimerMax;
                    switch (gunNumber) {
                        case (1):
                            Fire (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].damage,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].speed,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].life,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].type,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].ammo,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].dispersion,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].prefab);
                            break;
                        case (2):
                            Fire (wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].damage,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].speed,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].life,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].type,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].ammo,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].dispersion,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].keyword,
                                wcScript.weapons[PlayerPrefs.GetInt ("WeaponInSlot" + (currentWeapon + 1))].prefab, true);
                            break;
                    }

                } else {
                    secondTimer--;
                }
            }
        }
    }

    /// <summary>
    /// Costs 5 utility ammo and sets the multiplier for the next Fire call: 2, or 4 with
    /// utilityTriggerTwice. Example: base damage 3 becomes 6 or 12 before the flat bonuses. Below 5
    /// ammo, nothing changes.
    /// </summary>
    void ActivateBoost () {
        if (ammo[3] >= 5) {
            ammo[3] -= 5;
            boost = 2;
            if (utilityTriggerTwice) {

                boost = 4;
            }
        }
    }

    /// <summary>
    /// Sets the caps, then loads each type's starting ammo from PlayerPrefs keys Ammo0 to Ammo3,
    /// defaulting to the cap when a key is absent; stored values are not clamped.
    /// </summary>
    void LoadAmmo () {
        ammoMax = new int[4];
        ammo = new int[4];

        ammoMax[0] = 600; // Rail
        ammoMax[1] = 40; // Rockets
        ammoMax[2] = 50; // Laser
        ammoMax[3] = 10; //Utility

        // Upgrade 9 and ship 0 each add the same amounts and stack: with both, the caps are 1000,
        // 80, 100 and 20.
        if (GameObject.FindGameObjectWithTag ("GameController").GetComponent<LevelController> ().playerUpgrades[9]) {
            ammoMax[0] += 200;
            ammoMax[1] += 20;
            ammoMax[2] += 25;
            ammoMax[3] += 5;
        }
        if (PlayerPrefs.GetInt ("Ship") == 0) {
            ammoMax[0] += 200;
            ammoMax[1] += 20;
            ammoMax[2] += 25;
            ammoMax[3] += 5;
        }

        for (int i = 0; i < 4; i++) {
            ammo[i] = PlayerPrefs.GetInt ("Ammo" + i, ammoMax[i]);
        }
    }
}
