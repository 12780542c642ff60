using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A script used to controll different ships in menu
/// </summary>
public class ShipSlot : MonoBehaviour
{
    // Identifies which ship from shop is chosen
    public static int chosenSlot = 0, page;
    /// <summary>
    /// Index into the weapon or ship catalogue, recomputed every frame from slotId and the shared
    /// page, so values set in the Inspector are overwritten.
    /// </summary>
    public int shipId;
    private int slotId;

    #region initialization

    // Is called at the beginning of the game
    private void Start()
    {
        // slotId must be set before ShipId runs, otherwise the id is computed from zero and gives
        // -1 + 3 * page.
        SetSlotID();
        chosenSlot = 1;
        ShipId();
    }

    #endregion
    
    // Is called every frame
    private void Update()
    {
        // Recomputed each frame so that a change to the static page shows up here without any
        // notification.
        ShipId();
    }

    /// <summary>
    /// Sets object ID based on its name
    /// </summary>
    private void SetSlotID()
    {
        // Any name other than slot1 to slot3 leaves slotId at zero.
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
        }
    }
    
    /// <summary>
    /// Sets object as active one and sets the ship
    /// </summary>
    private void SetActive()
    {
        // Throws a NullReferenceException if no object named ShipChoose exists in the scene.
        GameObject border = GameObject.Find("ShipChoose");
        border.transform.position = new Vector3(gameObject.transform.position.x,
            gameObject.transform.position.y, -1);
        chosenSlot = slotId;
        ShipId();
    }

    /// <summary>
    /// Three ships per page. For example slot 2 on page 1 gives 2 - 1 + 3 * 1 = 4.
    /// </summary>
    private void ShipId()
    {
        shipId = slotId - 1 + 3 * page;
    }
}
