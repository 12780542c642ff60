using UnityEngine;

/// <summary>
/// Shares its name with UnityEngine.Collision. Files using UnityEngine must say which one they
/// mean.
/// </summary>
public class Collision : MonoBehaviour {
    public Collision()
    {
        
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
