/*
 * Runs the ship selection screen. Three slots show one page of ships from the ShipController on
 * the same object, using the static ShipSlot.page and ShipSlot.chosenSlot. Each frame Update
 * handles clicks, refreshes the slot icons and the description, and copies the chosen slot's icon
 * onto an enlarged preview. Accept saves the ship index under "Ship" and loads WeaponSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShipSelectController : MonoBehaviour
{
    public Button btnLeft;
    public Button btnBack;
    public Button btnAccept;
    public Button btnRight;
    GameObject ship;

    void Start()
    {
        btnLeft.GetComponent<Button>().onClick.AddListener(PageLeft);
        btnBack.GetComponent<Button>().onClick.AddListener(Back);
        btnAccept.GetComponent<Button>().onClick.AddListener(Accept);
        btnRight.GetComponent<Button>().onClick.AddListener(PageRight);

        CreateShipGraphic();
    }

    void Update()
    {
        SlotClicked();
        SelectShip();
        ChangeShipGraphic();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Menu");
        }
    }

    void SelectShip()
    {
        ShipController shipController = this.gameObject.GetComponent<ShipController>();
        // Page p shows ships 3p to 3p+2, so page 1 shows 3, 4 and 5; with only pages 0 and 1,
        // ships 6–8 are never shown.
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("slot" + (i + 1)).GetComponent<ShipSlot>().transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = shipController.ships[i + (3 * ShipSlot.page)].icon;
            // chosenSlot must be 1–3, or the index leaves the page.
            GameObject.Find("ShipDescription").GetComponentInChildren<Text>().text = shipController.ships[ShipSlot.chosenSlot - 1 + (3 * ShipSlot.page)].description;
            GameObject.Find("slot" + (i + 1)).GetComponent<ShipSlot>().transform.GetChild(0).GetComponent<SpriteRenderer>().transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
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
                    // Calls SetActive on the hit object and its parents, which is how a slot marks
                    // itself chosen.
                    hitInfo.collider.gameObject.SendMessageUpwards("SetActive");
                }
            }
        }
    }
    void PageLeft()
    {
        // The two pages wrap, so going left from 0 gives 1.
        if (ShipSlot.page == 0)
        {
            ShipSlot.page = 1;
        }
        else
        {
            ShipSlot.page--;
        }
    }
    void PageRight()
    {
        if (ShipSlot.page == 1)
        {
            ShipSlot.page = 0;
        }
        else
        {
            ShipSlot.page++;
        }
    }

    void Accept()
    {
        // Slot 2 on page 1 saves 4, which ShipControl reads for stats and the dodge ability.
        PlayerPrefs.SetInt("Ship", ShipSlot.chosenSlot - 1 + (3 * ShipSlot.page));
        SceneManager.LoadScene("WeaponSelect");
    }

    void Back()
    {
        SceneManager.LoadScene("Menu");
    }

    void CreateShipGraphic()
    {
        // Created once; ChangeShipGraphic replaces its sprite every frame.
        ship = new GameObject("ShipSprite");
        ship.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Ships/Ship1/ship1");
        // Adds 2 on each axis, so a scale of 1 becomes 3.
        ship.transform.localScale += new Vector3(2, 2, 2);
        ship.transform.Translate(new Vector3(240, 550, 0));
    }

    void ChangeShipGraphic()
    {
        this.ship.GetComponent<SpriteRenderer>().sprite = GameObject.Find("slot" + ShipSlot.chosenSlot).GetComponent<ShipSlot>().transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;

    }

}
