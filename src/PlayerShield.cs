using UnityEngine;

public class PlayerShield : MonoBehaviour
{
    //The player object
    private GameObject player;
    /// <summary>
    /// Set in Start from the object tagged Player, so Start throws if no such object exists.
    /// </summary>
    private Transform center; // reference to position that will be circled around

    //Center position that shield is drawn to and around
    private Vector3 desiredPosition;
    /// <summary>
    /// Spins in the XY plane, which matches a 2D scene viewed along Z.
    /// </summary>
    private Vector3 axis = Vector3.forward;

    //Radius of the shield
    private float radius = 60f;
    //Speed with which shield expands
    private float radiusSpeed = 0.5f;
    //Speed at which shield spins
    private float rotationSpeed = 800;

    #region initialization

    //Is called at the beginning of the game
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        center = player.transform;
        // Snaps the shield onto the ring at the given radius, keeping its current angle around the
        // player.
        transform.position = (transform.position - center.position).normalized * radius + center.position; // sets position of the shield to specific radius around player
    }

    #endregion
    
    //Runs every frame
    void Update()
    {
        // Rotation is applied first, then the distance is corrected toward the radius, so the
        // orbit keeps its size as the player moves.
        transform.RotateAround(center.position, axis, rotationSpeed * Time.deltaTime);
        desiredPosition = (transform.position - center.position).normalized * radius + center.position;
        // Moves at most radiusSpeed * deltaTime per frame, so a large jump of the player is caught
        // up gradually.
        transform.position = Vector3.MoveTowards(transform.position, desiredPosition, Time.deltaTime * radiusSpeed);
    }

    //Destroys the shield
    public void Destroy()
    {
        // The particles are stopped and the object is removed a second later, so particles already
        // emitted can fade.
        gameObject.GetComponent<ParticleSystem>().Stop();
        Destroy(gameObject, 1);
    }
}
