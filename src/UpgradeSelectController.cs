/*
 * Runs the upgrade pick screen after level-ups. Start decrements "LeveledTimes", reads the owned
 * ids 0–17 from the "HavingUpgrade"+id keys, builds the pool of unowned ids and draws three
 * offers. Each frame Update handles clicks and shows each offer's icon and the description for the
 * static UpgradeSlot.chosenSlot. Accept saves the chosen id as owned and opens another pick while
 * LeveledTimes stays positive, otherwise WeaponSelect, so each load uses up one level-up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpgradeSelectController : MonoBehaviour
{
    public Button btnAccept;

    GameObject ship;
    /// <summary>
    /// Sized in Start to the unowned count, so LoadAvailableUpgrades fills it exactly.
    /// </summary>
    int[] availableUpgrades;
    string[] descriptions = new string[18];
    Sprite[] icons = new Sprite[18];
    /// <summary>
    /// Holds the offered ids, indexed by slot number minus one.
    /// </summary>
    int[] threeUpgrades = new int[3];
    List<int> actualUpgrades = new List<int>();

    void Start()
    {
        // Runs on every load, including repeat loads from Accept, and before Accept reads the
        // value.
        PlayerPrefs.SetInt("LeveledTimes", PlayerPrefs.GetInt("LeveledTimes") - 1);
        SetDescriptions();
        LoadIcons();
        LoadActualUpgrades();
        // This is 18 minus the owned count: 5 owned gives 13 entries.
        availableUpgrades = new int[18 - actualUpgrades.Count];
        LoadAvailableUpgrades();

        btnAccept.GetComponent<Button>().onClick.AddListener(Accept);
        // With fewer than three unowned ids some slots repeat one, and with none nothing is offered.
        ChooseUpgrades();
    }

    void Update()
    {
        SlotClicked();
        SelectUpgrade();
        if (Input.GetKeyDown(KeyCode.Z))
        {
            // Z redraws the offers from the same pool.
            ChooseUpgrades();
        }
    }

    void SetDescriptions()
    {
        descriptions[0] = "<size=40><color=orange>advanced shielding</color></size> \n\n +6 max health";
        descriptions[1] = "<size=40><color=orange>weapon accelerator</color></size> \n\n all weapons deal more damage";
        descriptions[2] = "<size=40><color=orange>spare parts</color></size> \n\n kills have a chance to heal you";
        descriptions[3] = "<size=40><color=orange>lucky day</color></size> \n\n higher chance for drops";
        descriptions[4] = "<size=40><color=orange>golden barrels</color></size> \n\n Basic weapons deal more damage";
        descriptions[5] = "<size=40><color=orange>explosive mind</color></size> \n\n Bigger explosions";
        descriptions[6] = "<size=40><color=orange>energy saving</color></size> \n\n Energy weapons take less ammo";
        descriptions[7] = "<size=40><color=orange>new tools</color></size> \n\n Utility abilities trigger twice";
        descriptions[8] = "<size=40><color=orange>Alien trophy</color></size> \n\n Enemies shoot less often";
        descriptions[9] = "<size=40><color=orange>bigger clips</color></size> \n\n More max ammo";
        descriptions[10] = "<size=40><color=orange>improved aiming</color></size> \n\n Better accuracy";
        descriptions[11] = "<size=40><color=orange>Super jets</color></size> \n\n movement speed increased";
        descriptions[12] = "<size=40><color=orange>hidden bomb</color></size> \n\n Dead enemies explode";
        descriptions[13] = "<size=40><color=orange>last standing armor</color></size> \n\n Auto shield when taking fatal damage (once per level)";
        descriptions[14] = "<size=40><color=orange>spoils of war</color></size> \n\n Kills have chance to restore ammo";
        descriptions[15] = "<size=40><color=orange>panic reloading</color></size> \n\n Higher fire rate if health gets lower";
        descriptions[16] = "<size=40><color=orange>extra barrel</color></size> \n\n Weapons have chance to shoot additional bullet or rocket";
        descriptions[17] = "<size=40><color=orange>shoot what you find!</color></size> \n\n Sacrifice health to restore ammo";
    }

    void LoadActualUpgrades()
    {
        int stored;
        for (int i = 0; i < 18; i++)
        {
            // Any stored value other than -1 counts as owned; Accept writes 1.
            stored = PlayerPrefs.GetInt("HavingUpgrade" + i, -1);
            if (stored != -1)
            {
                actualUpgrades.Add(i);
            }
        }
    }

    void LoadAvailableUpgrades()
    {
        int count = 0;

        // Ids go in ascending order. The fresh array is all zeros, so the second check matches id
        // 0 and skips it. When 0 is unowned it still ends up as the untouched last entry: with
        // nothing owned, ids 1–17 fill entries 0–16 and entry 17 stays 0.
        for (int i = 0; i < 18; i++)
        {
            if (!CheckIfInActualUpgrades(i) && !CheckIfInAvailableUpgrades(i))
            {
                availableUpgrades[count] = i;
                count++;
            }
        }
    }

    bool CheckIfInActualUpgrades(int _value)
    {
        bool exist = false;
        for (int i = 0; i < actualUpgrades.Count; i++)
        {
            if (_value == actualUpgrades[i])
            {
                exist = true;
                break;
            }
        }
        return exist;
    }

    bool CheckIfInAvailableUpgrades(int _value)
    {
        bool exist = false;
        // Scans the whole array, including entries not yet filled.
        for (int i = 0; i < availableUpgrades.Length; i++)
        {
            if (_value == availableUpgrades[i])
            {
                exist = true;
                break;
            }
        }
        return exist;
    }

    void LoadIcons()
    {
        for (int i = 0; i < 18; i++)
        {
            icons[i] = Resources.Load<Sprite>("Upgrades/Icon" + i.ToString());
        }
    }

    void SelectUpgrade()
    {
        for (int i = 0; i < 3; i++)
        {
            // UpgradeSlot.Start sets chosenSlot to 1, keeping this index in 0–2.
            GameObject.Find("slot" + (i + 1).ToString()).GetComponent<UpgradeSlot>().transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = icons[threeUpgrades[i]];
            GameObject.Find("UpgradeDescription").GetComponentInChildren<Text>().text = descriptions[threeUpgrades[UpgradeSlot.chosenSlot - 1]];
        }
    }

    void ChooseUpgrades()
    {
        // The first pick is free. The later ones retry until they differ, giving three distinct
        // upgrades when the pool holds three.
        if (availableUpgrades.Length == 0) return;
        // The int Range excludes its maximum, so any entry can be drawn.
        threeUpgrades[0] = availableUpgrades[Random.Range(0, availableUpgrades.Length)];


        do
        {
            threeUpgrades[1] = availableUpgrades[Random.Range(0, availableUpgrades.Length)];
        } while (threeUpgrades[1] == threeUpgrades[0] && availableUpgrades.Length > 1);

        do
        {
            threeUpgrades[2] = availableUpgrades[Random.Range(0, availableUpgrades.Length)];
        } while ((threeUpgrades[2] == threeUpgrades[0] || threeUpgrades[2] == threeUpgrades[1]) && availableUpgrades.Length > 2);

        Debug.Log("upgrades:" + threeUpgrades[0] + "'" + threeUpgrades[1] + "'" + threeUpgrades[2]);
    }

    void SlotClicked()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hitInfo = Physics2D.Raycast(ray.origin, ray.direction);
            Debug.DrawLine(ray.origin, hitInfo.point);
            if (hitInfo.collider != null)
            {
                if (hitInfo.collider.tag == "Slot")
                {
                    hitInfo.collider.gameObject.SendMessageUpwards("SetActive");
                }
            }
        }
    }
    void Accept()
    {
        // Slot 2 saves threeUpgrades[1], for example under "HavingUpgrade7".
        PlayerPrefs.SetInt("HavingUpgrade" + threeUpgrades[UpgradeSlot.chosenSlot - 1].ToString(), 1);
        if (PlayerPrefs.GetInt("LeveledTimes") > 0)
        {
            SceneManager.LoadScene("UpgradeScene");
        }
        else
        {
            SceneManager.LoadScene("WeaponSelect");
        }
    }



    void OnApplicationQuit()
    {
        for (int i = 0; i < 18; i++)
        {
        }
    }
}
