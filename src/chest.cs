using UnityEngine;

public class chest : MonoBehaviour {
    /// <summary>
    /// Unity creates MonoBehaviours itself, so setup belongs in Start or Awake rather than here.
    /// </summary>
    public chest()
    {
        
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void DestroyChest()
    {
        
    }
}
