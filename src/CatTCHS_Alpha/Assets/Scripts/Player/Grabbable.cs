using UnityEngine;

/// <summary>
/// Object the player can carry; while grabbed, its position is set beside the player every frame.
/// </summary>
public class Grabbable : MonoBehaviour
{
    // Define a field to track if the item is being lifted
    public bool isGrabbed = false;
    public Transform player;  // Reference to the player
    public PlayerMovement playerMovement; // Reference to the player's movement script
    public Collider2D playerCollider;   // Reference to the Player's collider
    public Collider2D objectCollider;   // Reference to the object's collider
    private Rigidbody2D rb;           // Reference to the Rigidbody2D component
    public Vector2 offset = new Vector2(0f, 0.2f);     //   Your offset value

    void Awake()
    {
        // Get the collider
        objectCollider = GetComponent<Collider2D>();

        // Get the Rigidbody2D component
        rb = GetComponent<Rigidbody2D>();
        if (rb != null) 
        {
            rb.bodyType = RigidbodyType2D.Dynamic;
            rb.gravityScale = 1.0f; // Enable gravity
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
    }

    void Start()
    {
        
    }

    void Update()
    {
        if (isGrabbed && player != null)
        {
            PositionToPlayer(playerMovement.IsFacingLeft());
        }
    }

    /// <summary>
    /// Gravity is turned off and Y is frozen so physics cannot pull the object away while carried.
    /// Its position is then set directly.
    /// </summary>
    public void Grab(Transform playerTransform)
    {
        // Disable gravity when grabbed
        if (rb != null)
        {
            rb.gravityScale = 0.0f;
            rb.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        }

        player = playerTransform;
        playerCollider = player.GetComponent<Collider2D>();
        playerMovement = player.GetComponent<PlayerMovement>();
        isGrabbed = true;

        // Placed at once so the object does not stay in its old spot for a frame.
        PositionToPlayer(playerMovement.IsFacingLeft());

        
    }

    /// <summary>
    /// Restores the same gravity and constraints set in Awake.
    /// </summary>
    public void Release()
    {
        // Enable gravity when released
        if (rb != null)
        {
            rb.gravityScale = 1.0f;
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
        
        player = null;
        playerCollider = null;
        playerMovement = null;
        isGrabbed = false;
    }

    /// <summary>
    /// Places the object just beside the player's collider. Example: player extent 0.5 and object
    /// extent 0.25 give a 0.75 side offset. The offset (0, 0.2) raises it by 0.2. offset.x is added
    /// on both sides, not mirrored.
    /// </summary>
    private void PositionToPlayer(bool isLeft)
    {
        float playerWidth = playerCollider.bounds.extents.x;
        float ingredientWidth = objectCollider.bounds.extents.x;

        Vector3 newPosition;

        // Apply the offset based on the player's facing direction
    
        if (isLeft)
        {
            // Place the ingredient on the left side of the player
            newPosition = player.position - new Vector3(playerWidth + ingredientWidth, 0, 0) + new Vector3(offset.x, offset.y, 0);
        }
        else
        {
            // Place the ingredient on the right side of the player
            newPosition = player.position + new Vector3(playerWidth + ingredientWidth, 0, 0) + new Vector3(offset.x, offset.y, 0);
        }

        // Set the ingredient's position
        transform.position = newPosition;
    }
}
