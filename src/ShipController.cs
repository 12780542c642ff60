/*
 * Builds the list of selectable ships in Awake, so it is filled before any Start reads it, as
 * ShipControl and ShipSelectController do. Four helper arrays of nine entries are filled first
 * because each Ships constructor call reads them by index. Ships 0–4 get hand-set stats, and ships
 * 5–8 get generated names and shared defaults.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipController : MonoBehaviour {
    /// <summary>
    /// Each of these arrays holds one entry per ship index, 0–8.
    /// </summary>
    Vector3[] gunPositions = new Vector3[9];
    Vector3[] partEmitterPositions = new Vector3[9];
    Sprite[] icons = new Sprite[9];
    string[] descriptions = new string[9];
    public List<Ships> ships = new List<Ships>();

    private void Awake()
    {
        // These must run before the constructor calls below, which read the arrays.
        LoadIcons();
        SetGunPositions();
        SetDescriptions();
        SetPartEmitterPositions();

        // The argument order is name, health, speed, gun count, gun position, emitter count,
        // emitter position, icon, description.
        ships.Add(new Ships("Ship 0", 12, 6, 2, gunPositions[0],1, partEmitterPositions[0], icons[0], descriptions[0]));
        ships.Add(new Ships("Ship 1", 10, 10, 2, gunPositions[0],2, partEmitterPositions[1], icons[1], descriptions[1]));
        ships.Add(new Ships("Ship 2", 10, 6, 1, gunPositions[2],2, partEmitterPositions[2], icons[2], descriptions[2]));
        ships.Add(new Ships("Ship 3", 6, 6, 2, gunPositions[3],3, partEmitterPositions[3], icons[3], descriptions[3]));
        ships.Add(new Ships("Ship 4", 6, 6, 2, gunPositions[4],1, partEmitterPositions[4], icons[4], descriptions[4]));

        // SetDescriptions fills only indices 0–4, so these ships get null descriptions.
        for(int i = 5;i<9;i++)
        {
            ships.Add(new Ships("ship" + i.ToString(), 10, 6, 2, gunPositions[i],1, partEmitterPositions[3], icons[i], descriptions[i]));
        }

    }

    void Start()
    {

    }

    void Update()
    {

    }

    void SetGunPositions()
    {
        // Every slot gets the default first, and then ships 2–4 are overridden.
        for(int i = 0;i<9;i++)
        {
            gunPositions[i] = new Vector3(25, 15, 0);
        }
        gunPositions[2] = new Vector3(0, 20, 0);
        gunPositions[3] = new Vector3(18, 15, 0);
        gunPositions[4] = new Vector3(18, -15, 0);

    }
    void SetPartEmitterPositions()
    {
        for(int i = 0;i<9;i++)
        {
            // The default is directly below the ship's centre, and ships 2–4 are overridden after.
            partEmitterPositions[i] = new Vector3(0, -26, 0);
        }
        partEmitterPositions[2] = new Vector3(21, -30, 0);
        partEmitterPositions[3] = new Vector3(20, -10, 0);
        partEmitterPositions[4] = new Vector3(0, -10, 0);

    }


    void LoadIcons()
    {
        for (int i = 0; i < 9; i++)
        {
            // Loads "Ships/Ship0" through "Ships/Ship8"; a missing asset leaves a null icon.
            icons[i] = Resources.Load<Sprite>("Ships/Ship" + i.ToString());
        }
    }

   void SetDescriptions()
    {
        descriptions[0] = "- 2 cannons" + "\n" + "- 12 health" + "\n" + "- More max ammo";
        descriptions[1] = "- 2 cannons" + "\n" + "- 10 health" + "\n" + "- higher movement speed";
        descriptions[2] = "- 1 cannon" + "\n" + "- 10 health" + "\n" + "- high fire rate";
        descriptions[3] = "- 2 cannons" + "\n" + "- 6 health" + "\n" + "- deals double damage to bosses";
        descriptions[4] = "- 2 cannons" + "\n" + "- 6 health" + "\n" + "- can dodge enemy bullets";

    }



}

/// <summary>
/// Holds the stats of one selectable ship; ShipControl uses speed as movement per frame.
/// </summary>
public class Ships
{
    public string name;
    public int health;
    public int speed;
    public int gunNumber;
    public Vector3 gunPosition;
    public int partEmitterNumber;
    public Vector3 partEmitterPosition;
    public Sprite icon;
    public string description;

    public Ships(string _name, int _health, int _speed, int _gunNumber, Vector3 _gunPosition, int _partEmitterNumber, Vector3 _partEmitterPosition, Sprite _icon, string _description)
    {
        name = _name;
        health = _health;
        speed = _speed;
        gunNumber = _gunNumber;
        partEmitterPosition = _partEmitterPosition;
        partEmitterNumber = _partEmitterNumber;
        gunPosition = _gunPosition;
        icon = _icon;
        description = _description;
    }
}
