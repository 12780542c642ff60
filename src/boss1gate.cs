/*
 * Slides the boss gate down 5 units per frame until its y reaches 440. Once no Enemy-tagged
 * objects remain, it pauses the GUI and switches to the opening animation; SpawnGreatCannon then
 * places the cannon as a child of the gate, marks it, and unpauses. Until greatCannonSpawned is
 * set, the opening controller is reassigned every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class boss1gate : MonoBehaviour
{
    bool greatCannonSpawned = false;
    GuiControl guiScript;

    // Use this for initialization
    void Start ()
    {
        guiScript = GameObject.Find("Canvas").GetComponent<GuiControl>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (transform.position.y > 440)
        {
            transform.Translate(0, -5, 0);
        }
        if(GameObject.FindGameObjectsWithTag("Enemy").Length == 0 && !greatCannonSpawned)
        {
            guiScript.pause = true;
            GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Enemies/Boss1/boss1gateopen_ac");
        }
    }

    void SpawnGreatCannon()
    {
        greatCannonSpawned = true;
        Vector3 position = new Vector3(240, 692 ,0);
        var greatCannon = Instantiate(Resources.Load<GameObject>("Enemies/Boss1/boss1greatcannon"), position, transform.rotation);
        greatCannon.GetComponent<Enemy>().greatCannon = true;
        greatCannon.transform.parent = gameObject.transform;
        greatCannon.GetComponent<Animator>().runtimeAnimatorController = null;
        guiScript.pause = false;
    }
}
