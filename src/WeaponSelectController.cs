/*
 * Runs the weapon-selection menu and shares its selection with Slot through the static
 * Slot.chosenSlot and Slot.chosenUsedSlot. Start hooks up the two buttons, draws the saved ship,
 * then reads unlock flags and equipped weapons from PlayerPrefs. Each frame a left click on an
 * unlocked slot collider calls that Slot's SetActive, and the five shop slots are then redrawn for
 * the current equipped-slot column. Every weapon index is chosenUsedSlot - 1 + (chosenSlot - 1) *
 * 4 into the weapons list of a WeaponController that must sit on this same GameObject. Equip
 * stores that index under "WeaponInSlotN", and Play saves it before the level loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponSelectController : MonoBehaviour
{
    //Create a ship and load sprite of currently selected ship
    GameObject ship;
    /// <summary>
    /// Sprite of the saved ship, loaded once by LoadShip.
    /// </summary>
    Sprite sprite;

    public Button btnPlay;
    public Button btnSelect;

    bool done;

    /// <summary>
    /// Weapon-list index equipped in each of the four used slots; array position 0 is "slot1u" and
    /// key "WeaponInSlot1".
    /// </summary>
    int[] weaponsInChosenSlots = new int[4];
    /// <summary>
    /// One flag per weapon index 0 to 19, true only when the matching PlayerPrefs key holds 1.
    /// </summary>
    bool[] unlockedWeapons = new bool[20];
    
    #region initialization
    /// <summary>
    /// WeaponController builds its weapons list in Awake, which Unity runs before any Start, so the
    /// icons read by LoadEquippedWeapons already exist here.
    /// </summary>
    private void Start()
    {
        btnPlay.GetComponent<Button>().onClick.AddListener(Play);
        btnSelect.GetComponent<Button>().onClick.AddListener(Equip);

        LoadShip();
        LoadUnlockedWeapons();
        LoadEquippedWeapons();
    }
    
    #endregion
    
    // Is called every frame
    void Update()
    {
        // The click is handled before the redraw, so a selection made this frame shows up in the
        // same frame's icons and description.
        SlotClicked();
        SelectWeapon();

        if (Input.GetKeyDown(KeyCode.X))
        {
            SceneManager.LoadScene("UpgradeScene");
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    #region buttons
    /// <summary>
    /// Saves data and loads level scene
    /// </summary>
    private void Play()
    {
        // Flushes the SetInt calls made by Equip to storage before the scene changes.
        PlayerPrefs.Save();
        SceneManager.LoadScene("Scene1");
    }
    

    private void GoToUpgrades()
    {
        SceneManager.LoadScene("UpgradeScene");
    }

    /// <summary>
    /// Equips the weapon as chosen one
    /// </summary>
    private void Equip()
    {
        // Equips the weapon at the shared index, e.g. chosenUsedSlot 2 and chosenSlot 3 give 1 + 2
        // * 4 = 9. A locked weapon is skipped with no change and no message. The four cases differ
        // only in the object name, the PlayerPrefs key and the array position.
        WeaponController weaponController = gameObject.GetComponent<WeaponController>();
        switch (Slot.chosenUsedSlot)
        {
            case 1:
                if (unlockedWeapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4])
                {
                    GameObject.Find("slot1u").GetComponent<Slot>().transform.GetChild(0)
                        .GetComponent<SpriteRenderer>().GetComponent<SpriteRenderer>().sprite =
                        weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].icon;
                    PlayerPrefs.SetInt("WeaponInSlot1",
                        Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4);
                    weaponsInChosenSlots[0] = Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4;
                }

                break;
            case 2:
                if (unlockedWeapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4])
                {
                    GameObject.Find("slot2u").GetComponent<Slot>().transform.GetChild(0)
                        .GetComponent<SpriteRenderer>().GetComponent<SpriteRenderer>().sprite =
                        weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].icon;
                    PlayerPrefs.SetInt("WeaponInSlot2",
                        Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4);
                    weaponsInChosenSlots[1] = Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4;
                }

                break;
            case 3:
                if (unlockedWeapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4])
                {
                    GameObject.Find("slot3u").GetComponent<Slot>().transform.GetChild(0)
                        .GetComponent<SpriteRenderer>().GetComponent<SpriteRenderer>().sprite =
                        weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].icon;
                    PlayerPrefs.SetInt("WeaponInSlot3",
                        Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4);
                    weaponsInChosenSlots[2] = Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4;
                }

                break;
            case 4:
                if (unlockedWeapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4])
                {
                    GameObject.Find("slot4u").GetComponent<Slot>().transform.GetChild(0)
                        .GetComponent<SpriteRenderer>().GetComponent<SpriteRenderer>().sprite =
                        weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].icon;
                    PlayerPrefs.SetInt("WeaponInSlot4",
                        Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4);
                    weaponsInChosenSlots[3] = Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4;
                }

                break;

        }
    }

    #endregion
    

    /// <summary>
    /// Shows the description of the selected weapon
    /// </summary>
    private void SlotClicked()
    {
        // Only a left-button press starts a pick; Physics2D.Raycast returns a hit whose collider
        // is null when nothing is under the cursor.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            Debug.DrawLine(ray.origin, hit.point);
            if (hit.collider != null)
            {
                // The collider must be tagged "Slot" and carry a Slot component. Locked slots are
                // ignored, and SelectWeapon sets that flag only on "slot1" to "slot5".
                if (hit.collider.tag == "Slot" && !hit.collider.GetComponent<Slot>().locked)
                {
                    // SendMessageUpwards reaches Slot.SetActive even though it is private, and it
                    // also calls any SetActive on parent objects.
                    hit.collider.gameObject.SendMessageUpwards("SetActive");
                }
            }
        }
    }

    /// <summary>
    /// Matches weapon to its owned slot and selects it if it's unlocked
    /// </summary>
    private void SelectWeapon()
    {
        // Rebuilds the shop each frame. Row i shows weapon i * 4 + (chosenUsedSlot - 1), so each
        // equipped slot has its own five choices; used slot 3 offers indices 2, 6, 10, 14 and 18.
        // If chosenUsedSlot is outside 1 to 4, nothing is redrawn.
        WeaponController weaponController = gameObject.GetComponent<WeaponController>();

        for (int i = 0; i < 5; i++)
        {
            switch (Slot.chosenUsedSlot)
            {
                case 1:
                    if (unlockedWeapons[i * 4])
                    {
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = weaponController.weapons[i * 4].icon;
                        // The description always shows the selected weapon, not row i's weapon. It
                        // is rewritten only while some row is unlocked, so it can keep older text
                        // when a column is fully locked.
                        GameObject.Find("WeaponDescription").GetComponentInChildren<Text>().text =
                            weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].description;
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = false;
                    }
                    else
                    {
                        // Locked rows get the shared locked icon and locked = true, which
                        // SlotClicked checks so they can't be picked.
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Gui/Icons/" + "IconLocked");
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = true;
                    }

                    break;
                case 2:
                    if (unlockedWeapons[i * 4+1])
                    {
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = weaponController.weapons[i * 4+1].icon;
                        GameObject.Find("WeaponDescription").GetComponentInChildren<Text>().text =
                            weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].description;
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = false;
                    }
                    else
                    {
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Gui/Icons/" + "IconLocked");
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = true;
                    }

                    break;
                case 3:
                    if (unlockedWeapons[i * 4+2])
                    {
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = weaponController.weapons[i * 4+2].icon;
                        GameObject.Find("WeaponDescription").GetComponentInChildren<Text>().text =
                            weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].description;
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = false;
                    }
                    else
                    {
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Gui/Icons/" + "IconLocked");
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = true;
                    }

                    break;
                case 4:
                    if (unlockedWeapons[i * 4 + 3])
                    {
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = weaponController.weapons[i * 4 + 3].icon;
                        GameObject.Find("WeaponDescription").GetComponentInChildren<Text>().text =
                            weaponController.weapons[Slot.chosenUsedSlot - 1 + (Slot.chosenSlot - 1) * 4].description;
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = false;
                    }
                    else
                    {
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().transform.GetChild(0)
                            .GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Gui/Icons/" + "IconLocked");
                        GameObject.Find("slot" + (i + 1)).GetComponent<Slot>().locked = true;
                    }

                    break;
            }
        }
    }
    
    /// <summary>
    /// Loads equipped weapons from PlayerPrefs
    /// </summary>
    private void LoadEquippedWeapons()
    {
        WeaponController weaponController = gameObject.GetComponent<WeaponController>();
        
        for (int i = 0; i < 4; i++)
        {
            // GetInt gives 0 for a missing key, so an equipped slot with no saved value shows
            // weapon 0's icon.
            weaponsInChosenSlots[i] = PlayerPrefs.GetInt("WeaponInSlot" + (i + 1));
            // Needs objects named "slot1u" to "slot4u" whose first child has a SpriteRenderer; a
            // missing one stops the loop with a null reference.
            GameObject.Find("slot" + (i + 1) + "u").GetComponent<Slot>().transform.GetChild(0)
                .GetComponent<SpriteRenderer>().GetComponent<SpriteRenderer>().sprite =
                weaponController.weapons[weaponsInChosenSlots[i]].icon;
        }
    }

    /// <summary>
    /// Loads unlocked weapons from PlayerPrefs
    /// </summary>
    private void LoadUnlockedWeapons()
    {
        for (int i = 0; i < 20; i++)
        {
            // A missing key reads as 0, and so does any value other than 1, so both count as
            // locked.
            if (PlayerPrefs.GetInt("WeaponUnlocked" + (i)) == 1)
            {
                unlockedWeapons[i] = true;
            }
            else
            {
                unlockedWeapons[i] = false;
            }
        }
    }


    /// <summary>
    /// Create and adjust the ship
    /// </summary>
    private void LoadShip()
    {
        ship = new GameObject("ShipSprite");
        // Builds "Ships/Ship" plus the saved "Ship" number, which is 0 when unset; a missing
        // resource leaves the renderer with no sprite.
        sprite = Resources.Load<Sprite>("Ships/" + "Ship" + PlayerPrefs.GetInt("Ship"));
        ship.AddComponent<SpriteRenderer>().sprite = sprite;
        // Adds 2 to each axis, so the default scale of 1 becomes 3.
        ship.transform.localScale += new Vector3(2, 2, 2);
        // The new object starts at the origin with no rotation, so this places it at (240, 670,
        // 0).
        ship.transform.Translate(new Vector3(240, 670, 0));
    }
}
