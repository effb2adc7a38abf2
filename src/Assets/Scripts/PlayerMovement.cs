/*
 * Moves a Rigidbody2D from the A, D and Space keys and allows two jumps between touches of
 * Ground-tagged objects. It publishes isWalking and isJumping, which PlayerController reads to run
 * its shadow loop. At start it registers the player object and its starting position with
 * GameManager, and Respawn later returns to that position.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D player;

    float speedX = 7;
    float jumpAmount = 13f;
    Vector2 speedRight;
    Vector2 speedLeft;

    int jumpNum = 0;

    float duration = 0.1f;
    float elapsedTime;

    bool isFacingLeft;
    public bool isWalking;
    public bool isJumping;

    Vector3 playerScale;
    // Start is called before the first frame update
    void Start()
    {
        player = GetComponent<Rigidbody2D>();
        speedRight = Vector2.right * speedX;
        speedLeft = Vector2.left * speedX;
        if (GameManager.instance != null)
        {
            GameManager.instance.player = gameObject;
            GameManager.instance.playerSpawnPoint = this.transform.position;
        }
        playerScale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        elapsedTime += Time.deltaTime;
        // elapsedTime is never reset, so this passes 1 after 0.1 seconds and Mathf.Lerp clamps it.
        // At 0.05 s t is 0.5, but after that each easing below jumps straight to its target, so
        // releasing the keys sets x velocity to 0 at once.
        float percentageComplete = elapsedTime / duration;
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.A))
        {
            if (Input.GetKey(KeyCode.D))
            {
                // Force is only added below 9 units per second, so speed stops growing near that
                // cap.
                if (player.velocity.x < 9)
                {
                    player.AddForce(speedRight);
                }
                isWalking = true;
                isFacingLeft = false;
            }
            // This is checked after D, so holding both keys leaves the player facing left.
            if (Input.GetKey(KeyCode.A))
            {
                if (player.velocity.x > -9)
                {
                    player.AddForce(speedLeft);
                }
                isWalking = true;
                isFacingLeft = true;
            }
        }
        else
        {
            Vector2 velocity = player.velocity;
            velocity.x = Mathf.Lerp(velocity.x, 0, percentageComplete);
            player.velocity = velocity;
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            jumpNum++;
            // Every press is counted, so a third press before landing is ignored until
            // OnCollisionEnter2D resets the count.
            if (jumpNum <= 2)
            {
                Vector2 velocity = player.velocity;
                // Vertical speed is eased to 0 first, fully once t has reached 1, so a second jump
                // gets the full impulse instead of working against the fall.
                velocity.y = Mathf.Lerp(velocity.y, 0, percentageComplete);
                player.velocity = velocity;
                player.AddForce(Vector2.up * jumpAmount, ForceMode2D.Impulse);
                isJumping = true;
            }

        }

        // Ease the player's vertical velocity down towards 17
        if (player.velocity.y > 17)
        {
            Vector2 velocity = player.velocity;
            velocity.y = Mathf.Lerp(velocity.y, 17, percentageComplete);
            player.velocity = velocity;
        }

        // Needs exactly zero, which the release easing produces once t reaches 1.
        if (player.velocity.x == 0)
        {
            isWalking = false;
        }
        if (player.velocity.y == 0)
        {
            isJumping = false;
        }
        // Falling also counts as jumping.
        if (player.velocity.y < 0)
        {
            isJumping = true;
        }

        if (isFacingLeft)
        {
            // Mirrors the sprite by negating the x scale recorded at start.
            transform.localScale = new Vector3(-playerScale.x, playerScale.y, playerScale.z);
        }
        else
        {
            transform.localScale = playerScale;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ground"))
        {
            jumpNum = 0;
            isJumping = false;
        }
    }

    public bool IsFacingLeft()
    {
        return isFacingLeft;
    }

    public void Respawn()
    {
        transform.position = GameManager.instance.playerSpawnPoint;
    }
}
