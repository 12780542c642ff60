using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A script used to controll different weapon slots in menu
/// </summary>
public class Slot : MonoBehaviour
{
    // Identifies which weapon from shop is chosen
    public static int chosenSlot = 0, chosenUsedSlot = 0;
    /// <summary>
    /// Catalogue index formed from the selected column and the selected row; every Slot instance
    /// holds the same value.
    /// </summary>
    public int weaponId;
    private int slotId;
    /// <summary>
    /// Set by WeaponSelectController each frame; clicks on a locked slot are ignored.
    /// </summary>
    public bool locked;

    #region initialization

    // Is called at the beginning of the game
    void Start()
    {
        // Every Slot resets the shared selection to 1 and 1 in its Start, so after scene load the
        // first weapon is the one selected.
        SetSlotID();
        chosenSlot = 1;
        chosenUsedSlot = 1;
        WeaponId();
    }
    #endregion

    // Is called every frame
    void Update()
    {
        WeaponId();
    }

    /// <summary>
    /// Sets object ID based on its name
    /// </summary>
    void SetSlotID()
    {
        // Names without the u suffix map to 1 to 5, the five weapon rows; slot1u to slot4u map to
        // 6 to 9, the four equip slots. Any other name leaves slotId at zero.
        switch (gameObject.name)
        {
            case "slot1":
                slotId = 1;
                break;
            case "slot2":
                slotId = 2;
                break;
            case "slot3":
                slotId = 3;
                break;
            case "slot4":
                slotId = 4;
                break;
            case "slot5":
                slotId = 5;
                break;
            case "slot1u":
                slotId = 6;
                break;
            case "slot2u":
                slotId = 7;
                break;
            case "slot3u":
                slotId = 8;
                break;
            case "slot4u":
                slotId = 9;
                break;
        }
    }

    /// <summary>
    /// Sets object as active one and sets chosen weapon and weapon set
    /// </summary>
    void SetActive()
    {
        // Ids from 1 to 5 choose a row; larger ids choose an equip slot.
        if (slotId <= 5)
        {
            GameObject border = GameObject.Find("WeaponChoose");
            border.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                -1);
            chosenSlot = slotId;
            WeaponId();
        }
        else
        {
            GameObject border = GameObject.Find("WeaponUsedChoose");
            border.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y,
                -1);
            // Maps ids 6 to 9 onto equip slots 1 to 4.
            chosenUsedSlot = slotId-5;
            WeaponId();
            // Choosing another equip slot moves the row marker back to the first row, so the row
            // selection always starts at 1.
            GameObject border2 = GameObject.Find("WeaponChoose");
            GameObject firstSlot = GameObject.Find("slot1");
            border2.transform.position = new Vector3(firstSlot.transform.position.x, firstSlot.transform.position.y,
                -1);
            chosenSlot = 1;
        }
    }
    
    void WeaponId()
    {
        // Four weapons per row, one for each equip slot. For example row 3 with equip slot 2 gives
        // 2 - 1 + (3 - 1) * 4 = 9.
        weaponId = chosenUsedSlot - 1 + (chosenSlot - 1) * 4;
    }
}
