using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A script for loading and storing information about weapons.
/// </summary>
public class WeaponController : MonoBehaviour
{
    // String that stores all names of the weapons
    string[] names = new string[20];
    // Array of ints for storing damage of each weapon
    int[] damages = new int[20];
    // Array of weapon prefabs
    GameObject[] prefab = new GameObject[20];
    // Array of weapon icons
    Sprite[] icons = new Sprite[20];
    // String that stores all weapon descriptions
    string[] descriptions = new string[20];
    
    //List of weapons
    public List<Weapons> weapons = new List<Weapons>();

    #region initialization

    //Loads everything and adds weapons to a list
    private void Awake()
    {
        // SetNames and SetDamage must run before SetDescriptions, which reads names and damages.
        SetNames();
        SetDamage();
        LoadPrefabs();
        LoadIcons();
        SetDescriptions();

        // Arguments are name, type, slot, damage, speed, life, ammo, shot delay, second delay,
        // dispersion, keyword, prefab, icon and description.
        weapons.Add(new Weapons(names[0], 0, 0, damages[0], 600, 1F, 1, 30, 0, 5, string.Empty ,prefab[0], icons[0], descriptions[0])); //Small cannon
        weapons.Add(new Weapons(names[1], 1, 1, damages[1], 300, 2F, 1, 50, 0, 5, string.Empty, prefab[1], icons[1], descriptions[1])); //Rocket Launcher
        // The shorter constructor leaves speed, life, secondDelay and dispersion at zero. Its
        // arguments are name, type, slot, damage, ammo, shot delay and keyword.
        weapons.Add(new Weapons(names[2], 2, 2, damages[2], 2, 1, "laser", prefab[2], icons[2], descriptions[2])); //Laser Generator
        weapons.Add(new Weapons(names[3], 3, 3, damages[3], 2, 90, "repair", prefab[3], icons[3], descriptions[3])); //Repair
        weapons.Add(new Weapons(names[4], 0, 0, damages[4], 800, 1F, 1, 50, 0, 10, "double", prefab[4], icons[4], descriptions[4])); //Double cannon
        weapons.Add(new Weapons(names[5], 1, 1, damages[5], 400, 2F, 1, 120, 6, 10, string.Empty, prefab[5], icons[5], descriptions[5])); //Auto rocket launcher
        weapons.Add(new Weapons(names[6], 2, 2, damages[6], 200, 3F, 3, 120, 0, 0, string.Empty, prefab[6], icons[6], descriptions[6])); //Energy ball launcher
        weapons.Add(new Weapons(names[7], 3, 3, damages[7], 3, 180, "ammo", prefab[7], icons[7], descriptions[7])); //Ammo generator
        weapons.Add(new Weapons(names[8], 0, 0, damages[8], 600, 1F, 1, 15, 0, 8, string.Empty, prefab[8], icons[8], descriptions[8])); //Automatic cannon
        weapons.Add(new Weapons(names[9], 1, 1, damages[9], 300, 2F, 2, 90, 0, 5, "homing", prefab[9], icons[9], descriptions[9])); //Homing rocket launcher
        weapons.Add(new Weapons(names[10], 2, 2, damages[10], 200, 3F,2, 180, 10, 30, "triple",  prefab[10], icons[10], descriptions[10])); //Multiple energy cannon
        weapons.Add(new Weapons(names[11], 3, 3, damages[11], 5, 300, "shield", prefab[11], icons[11], descriptions[11])); //Shielding
        weapons.Add(new Weapons(names[12], 0, 0, damages[12], 800, 1F, 3, 90, 0, 2, string.Empty, prefab[12], icons[12], descriptions[12])); //Cannon
        weapons.Add(new Weapons(names[13], 1, 1, damages[13], 300, 2F, 4, 120, 0, 2, string.Empty, prefab[13], icons[13], descriptions[13])); //Destroying rocket launcher
        weapons.Add(new Weapons(names[14], 2, 2, damages[14], 4, 2, "laser", prefab[14], icons[14], descriptions[14])); //Seeking laser
        weapons.Add(new Weapons(names[15], 3, 3, damages[15], 200, 2F, 1, 300, 0, 0, "freezing", prefab[15], icons[15], descriptions[15])); //Freezing launcher
        weapons.Add(new Weapons(names[16], 0, 0, damages[16], 600, 1F, 3, 40, 0, 5, "penta", prefab[16], icons[16], descriptions[16])); //Multi cannon
        weapons.Add(new Weapons(names[17], 1, 1, damages[17], 300, 2F, 4, 300, 0, 2, "nuke", prefab[17], icons[17], descriptions[17])); //Nuke Launcher
        weapons.Add(new Weapons(names[18], 2, 2, damages[18], 200, 3F, 5, 120, 0, 0, "multi", prefab[18], icons[18], descriptions[18])); //Pure energy launcher
        weapons.Add(new Weapons(names[19], 3, 3, damages[19], 5, 120, "boost", prefab[19], icons[19], descriptions[19])); //Weapon booster
    }
    
    /// <summary>
    /// Sets damages of each weapons
    /// </summary>
    void SetDamage()
    {
        // List order must match the catalogue indices. The index modulo 4 equals the weapon's type
        // and slot, and that equals the equip slot it can go into.
        damages[0] = 2; //Small cannon
        damages[1] = 4; //Rocket Launcher
        damages[2] = 1; //Laser Generator
        damages[3] = 0; //Repair
        damages[4] = 2; //Double cannon
        damages[5] = 4; //Auto rocket launcher
        damages[6] = 4; //Energy ball launcher
        damages[7] = 0; //Ammo generator
        damages[8] = 1; //Automatic cannon
        damages[9] = 3; //Homing rocket launcher
        damages[10]= 2; //Multiple energy cannon
        damages[11] = 0; //Shielding
        damages[12] = 5; //Cannon
        damages[13] = 8; //Destroying rocket launcher
        damages[14] = 1; //Seeking laser
        damages[15] = 1; //Freezing launcher
        damages[16] = 1; //Multi cannon
        damages[17] = 6; //Nuke Launcher
        damages[18] = 4; //Pure energy launcher
        damages[19] = 0; //Weapon booster
    }
    
    /// <summary>
    /// Loads weapon prefabs from resources
    /// </summary>
    void LoadPrefabs()
    {
        // Some indices such as 3, 7, 11 and 19 get no prefab, so their prefab field stays null.
        prefab[0] = (GameObject)Resources.Load("Weapons/" + "Type 1" + "/" + "Bullet");
        prefab[1] = (GameObject)Resources.Load("Weapons/" + "Type 2" + "/" + "Rocket");
        prefab[2] = (GameObject)Resources.Load("Weapons/" + "Type 3" + "/" + "Laser");
        prefab[4] = (GameObject)Resources.Load("Weapons/" + "Type 1" + "/" + "Bullet");
        prefab[5] = (GameObject)Resources.Load("Weapons/" + "Type 2" + "/" + "Rocket2");
        prefab[6] = (GameObject)Resources.Load("Weapons/" + "Type 3" + "/" + "EnergyBullet");
        prefab[8] = (GameObject)Resources.Load("Weapons/" + "Type 1" + "/" + "Bullet");
        prefab[9] = (GameObject)Resources.Load("Weapons/" + "Type 2" + "/" + "Rocket3");
        prefab[10] = (GameObject)Resources.Load("Weapons/" + "Type 3" + "/" + "EnergyBulletSmall");
        prefab[12] = (GameObject)Resources.Load("Weapons/" + "Type 1" + "/" + "BulletBig");
        prefab[13] = (GameObject)Resources.Load("Weapons/" + "Type 2" + "/" + "Rocket4");
        prefab[14] = (GameObject)Resources.Load("Weapons/" + "Type 3" + "/" + "Laser");
        prefab[15] = (GameObject)Resources.Load("Weapons/" + "Type 4" + "/" + "FreezingBullet");
        prefab[16] = (GameObject)Resources.Load("Weapons/" + "Type 1" + "/" + "Bullet");
        prefab[17] = (GameObject)Resources.Load("Weapons/" + "Type 2" + "/" + "Rocket5");
        prefab[18] = (GameObject)Resources.Load("Weapons/" + "Type 3" + "/" + "EnergyBullet");
    }

    /// <summary>
    /// Loads weapon icons from resources
    /// </summary>
    void LoadIcons()
    {
        for (int i = 0; i < 20; i++)
        {
            // Icons are found by index as Gui/Icons/Icon0 to Icon19; if a sprite is missing,
            // Resources.Load returns null.
            icons[i] = Resources.Load<Sprite>("Gui/Icons/" + "Icon" + i);
        }
    }

    /// <summary>
    /// Sets weapon names
    /// </summary>
    void SetNames()
    {
        names[0] = "Small Cannon";
        names[1] = "Rocket Launcher";
        names[2] = "Laser Generator";
        names[3] = "Repair";
        names[4] = "Double Cannon";
        names[5] = "Auto rocket launcher";
        names[6] = "Energy ball launcher";
        names[7] = "Ammo generator";
        names[8] = "Automatic cannon";
        names[9] = "Homing Rocket Launcher";
        names[10] = "Multiple energy cannon";
        names[11] = "Shielding";
        names[12] = "Cannon";
        names[13] = "Destroying rocket launcher";
        names[14] = "Seeking laser";
        names[15] = "Freezing launcher";
        names[16] = "Multi cannon";
        names[17] = "Nuke launcher";
        names[18] = "Pure energy launcher";
        names[19] = "Weapon booster";
    }

    /// <summary>
    /// Sets weapon descriptions
    /// </summary>
    void SetDescriptions()
    {
        // Uses Unity rich text colour tags, which Text shows only with rich text enabled. The
        // damage number comes from damages, so a change to SetDamage updates the text as well.
        descriptions[0] = "<color=#00ff00ff>" + names[0] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[0] + "</color>" + " damage.";
        descriptions[1] = "<color=#00ff00ff>" + names[1] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[1] + "</color>" + " aoe damage.";
        descriptions[2] = "<color=#00ff00ff>" + names[2] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[2] + "</color>" + " damage per tick.";
        descriptions[3] = "<color=#00ff00ff>" + names[3] + "</color>" + "\n\n" + "Repairs your " + "<color=#005784ff>" + "ship" + "</color>" + " over time.";
        descriptions[4] = "<color=#00ff00ff>" + names[4] + "</color>" + "\n\n" + "Deals 2x" + "<color=#ff0000ff>" + damages[4] + "</color>" + " damage.";
        descriptions[5] = "<color=#00ff00ff>" + names[5] + "</color>" + "\n\n" + "Deals 3x" + "<color=#ff0000ff>" + damages[5] + "</color>" + " damage.";
        descriptions[6] = "<color=#00ff00ff>" + names[6] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[6] + "</color>" + " damage per tick.";
        descriptions[7] = "<color=#00ff00ff>" + names[7] + "</color>" + "\n\n" + "Regenerates " + "<color=#005784ff>" + "ammo" + "</color>" + " over time.";
        descriptions[8] = "<color=#00ff00ff>" + names[8] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[8] + "</color>" + " damage" + "\n" + "quick reload.";
        descriptions[9] = "<color=#00ff00ff>" + names[9] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[9] + "</color>" + " damage." + "\n" + "follows enemies.";
        descriptions[10] = "<color=#00ff00ff>" + names[10] + "</color>" + "\n\n" + "Deals 3x" + "<color=#ff0000ff>" + damages[10] + "</color>" + " damage per tick.";
        descriptions[11] = "<color=#00ff00ff>" + names[11] + "</color>" + "\n\n" + "Generates shield that absorbs enemy projectiles.";
        descriptions[12] = "<color=#00ff00ff>" + names[12] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[12] + "</color>" + " damage.";
        descriptions[13] = "<color=#00ff00ff>" + names[13] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[13] + "</color>" + " damage " + "\n" + "Bigger Explosion";
        descriptions[14] = "<color=#00ff00ff>" + names[14] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[14] + "</color>" + " damage " + "\n" + "targets closest enemy.";
        descriptions[15] = "<color=#00ff00ff>" + names[15] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[15] + "</color>" + " damage " + "\n" + "enemies stop shooting.";
        descriptions[16] = "<color=#00ff00ff>" + names[16] + "</color>" + "\n\n" + "Deals 5x" + "<color=#ff0000ff>" + damages[16] + "</color>" + " damage.";
        descriptions[17] = "<color=#00ff00ff>" + names[17] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[17] + "</color>" + " damage " + "\n" + "Creates multiple explosions.";
        descriptions[18] = "<color=#00ff00ff>" + names[18] + "</color>" + "\n\n" + "Deals " + "<color=#ff0000ff>" + damages[18] + "</color>" + " damage " + "\n" + "hitting enemies creates more energy bullets.";
        descriptions[19] = "<color=#00ff00ff>" + names[19] + "</color>" + "\n\n" + "Doubles damage of the next shot.";
    }
    #endregion
}

/// <summary>
/// A class for storing weapon data.
/// </summary>
public class Weapons
{
    //Name of the weapon
    public string name;
    //Weapon's type
    public int type;
    //Weapon's slot
    public int slot;
    //Damage generated by weapon
    public int damage;
    //Speed of the bullet that weapon shoots
    public int speed;
    //Life of the bullet that weapon shoots
    public float life;
    //Ammo that the weapon requires
    public int ammo;
    //The delay between shots
    public int shootDelay;
    //The delay between sub-shots
    public int secondDelay;
    //The dispersion of the bullet thanks to the weapon
    public int dispersion;
    //The unique keyword that makes weapon work differently
    public string keyword;
    //Weapon prefab
    public GameObject prefab;
    //Weapon icon
    public Sprite icon;
    //Weapon description
    public string description;

    //Constructor
    public Weapons(string _name, int _type, int _slot, int _damage, int _speed, float _life, int _ammo, int _shotDelay, int _secondDelay, int _dispersion, string _keyword, GameObject _prefab, Sprite _icon, string _description)
    {
        // The order of assignment does not matter; every field is copied directly.
        name = _name;
        type = _type;
        slot = _slot;
        damage = _damage;
        shootDelay = _shotDelay;
        speed = _speed;
        life = _life;
        prefab = _prefab;
        icon = _icon;
        description = _description;
        ammo = _ammo;
        secondDelay = _secondDelay;
        dispersion = _dispersion;
        keyword = _keyword;

    }

    //Constructor with same arguments but some skipped
    public Weapons(string _name, int _type, int _slot, int _damage, int _ammo, int _shotDelay, string _keyword, GameObject _prefab, Sprite _icon, string _description)
    {
        // Fields not given here keep their default value of zero.
        name = _name;
        type = _type;
        slot = _slot;
        damage = _damage;
        shootDelay = _shotDelay;
        prefab = _prefab;
        icon = _icon;
        description = _description;
        ammo = _ammo;
        keyword = _keyword;
    }
}
