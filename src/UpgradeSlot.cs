/*
 * Marks one of three upgrade slots as chosen. Each slot reads its number from its object name. The
 * static chosenSlot is shared by all slots and read by UpgradeSelectController. SetActive arrives
 * by message from the click raycast and moves the "UpgradeChoose" arrow over this slot.
 */
using UnityEngine;

public class UpgradeSlot : MonoBehaviour
{
    public static int chosenSlot = 0;
    public static int page;
    public int uppgradeId;
    int slotId;

    // Use this for initialization
    void Start()
    {
        SetSlotID();

        // Every slot's Start resets the choice, so a freshly loaded scene starts on slot 1.
        chosenSlot = 1;
    }

    // Update is called once per frame
    void Update()
    {
    }

    void SetSlotID()
    {
        // Any other name leaves slotId at 0, and clicking that slot would set chosenSlot to 0.
        switch (this.gameObject.name)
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

    void SetActive()
    {
        GameObject arrow = GameObject.Find("UpgradeChoose");
        // z of -1 draws the arrow in front of the slot.
        arrow.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -1.0f);
        chosenSlot = slotId;
    }
}
