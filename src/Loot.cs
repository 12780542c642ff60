using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A drop that unlocks a random still-locked weapon as soon as it spawns.
/// </summary>
public class Loot : MonoBehaviour
{
    string type;
    int element;
    List<int> lockedWeapons = new List<int>();
    int levelPenalty;

    // Use this for initialization
    void Start()
    {
        // Below level 4 the roll leaves out the highest locked ids, 4 per missing level. At level
        // 1 the penalty is 3, so 12 are excluded.
        if (PlayerPrefs.GetInt("Level") < 4)
        {
            levelPenalty = 4 - PlayerPrefs.GetInt("Level");
        }
        else
        {
            levelPenalty = 0;
        }
        LoadUnlockedWeapons();
        // With every weapon unlocked there is nothing to give. If penalty*4 is at least the locked
        // count, only the lowest locked id is left in the roll.
        if (lockedWeapons.Count == 0) return;
        element = Random.Range(0, Mathf.Max(1, lockedWeapons.Count - (levelPenalty * 4)));
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Gui/Icons/Icon" + lockedWeapons[element]);
        PlayerPrefs.SetInt("WeaponUnlocked" + lockedWeapons[element], 1);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void LoadUnlockedWeapons()
    {
        int stored;
        // A weapon counts as locked only while its key is missing.
        for (int i = 0; i < 20; i++)
        {
            stored = PlayerPrefs.GetInt("WeaponUnlocked" + i, -1);
            if (stored == -1)
            {
                lockedWeapons.Add(i);
            }
        }
    }
}
[System.Serializable]
public class MainGameController
{
    public int[] WeaponsUnlocked = new int[20];
}
