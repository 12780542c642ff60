/*
 * Runs one falling pickup: it picks a random type on spawn, shows the matching sprite, moves down
 * 6 units per frame and disappears after 300 frames unless the player touches it first. Touching
 * it tops up one of four ammo counts or the player's health, capped at the maximum.
 */
using UnityEngine;

public class Drop : MonoBehaviour
{
    public int amount;
    public int time;
    public int type;

    int[] chances;

    // Use this for initialization
    void Start ()
    {
        time = 300;
        type = GenerateType();
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Drops/ammo" + type + "drop");
    }
	
	// Update is called once per frame
	void Update ()
    {
        gameObject.transform.Translate(0, -6, 0);
        time--;
        if (time == 0)
            Destroy(gameObject);
    }

    int GenerateType()
    {
        chances = new int[5] { 40, 20, 20, 5, 15 };
        // Random.Range with ints gives 0 to 99; the cumulative limits are 40, 60, 80 and 85, so 0
        // to 40 gives type 0 and 86 to 99 type 4. For example 70 is above 60 and at most 80,
        // giving type 2.
        float value = Random.Range(0, 100);
        if (value <= chances[0])
            type = 0;
        else if (value > chances[0] && value <= chances[1] + chances[0])
            type = 1;
        else if (value > chances[0] + chances[1] && value <= chances[2] + chances[1] + chances[0])
            type = 2;
        else if (value > chances[0] + chances[1] + chances[2] && value <= chances[3] + chances[2] + chances[1] + chances[0])
            type = 3;
        else if (value > chances[0] + chances[1] + chances[2] + chances[3])
            type = 4;
        Debug.Log("type:" + type);
        return type;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            switch (type)
            {
                case 0:
                    amount = 100; //Laser
                    break;
                case 1: 
                    amount = 10; //Acid
                    break;
                case 2:
                    amount = 15; //Energy
                    break;
                case 3:
                    amount = 2; //Freeze
                    break;
                case 4:
                    amount = 2; //Health
                    break;
            }
            if(type < 4)
            {
                // Types 0 to 3 index the ammo arrays directly. A sum that reaches the max is
                // clamped: ammo 95 with max 100 plus 100 laser ammo becomes 100.
                if (collision.collider.GetComponent<ShipShooting>().ammo[type] + amount < collision.collider.GetComponent<ShipShooting>().ammoMax[type])
                    collision.collider.GetComponent<ShipShooting>().ammo[type] += amount;
                else collision.collider.GetComponent<ShipShooting>().ammo[type] = collision.collider.GetComponent<ShipShooting>().ammoMax[type];
            }
            else
            {
                // Type 4 heals by 2, clamped to maxHealth the same way.
                if (collision.collider.GetComponent<ShipControl>().currentHealth + amount < collision.collider.GetComponent<ShipControl>().maxHealth)
                    collision.collider.GetComponent<ShipControl>().currentHealth += amount;
                else collision.collider.GetComponent<ShipControl>().currentHealth = collision.collider.GetComponent<ShipControl>().maxHealth;
            }
            GameObject.FindObjectOfType<AudioManager>().Play("Pickup");
            Destroy(gameObject);
        }
    }
}
