using UnityEngine;

public class ShadowController : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public bool isFading = false;
    /// <summary>
    /// Alpha drop per second. With PlayerController's 0.01, a shadow starting at alpha 1 takes 100
    /// s to vanish.
    /// </summary>
    public float shadowDecreaseSpeed = 100f;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isFading)
        {
            Color tempColor = spriteRenderer.color;
            tempColor.a -= shadowDecreaseSpeed * Time.deltaTime;
            spriteRenderer.color = tempColor;
        }

        // This is checked even when not fading, so a shadow whose colour starts at alpha 0 is
        // destroyed on its first Update.
        if (spriteRenderer.color.a <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void StartFade()
    {
        isFading = true;
    }
}
