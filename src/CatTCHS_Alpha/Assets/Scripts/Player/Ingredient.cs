/*
 * Scene object for one IngredientData. On Start it enables gravity with rotation frozen, finds its
 * child label and shows the asset's name. When the asset has a sprite, it swaps that sprite in
 * with a white tint. ShowText and HideText toggle the label.
 */
using UnityEngine;
using TMPro;

public class Ingredient : MonoBehaviour
{
    public IngredientData ingredientData;

    private Rigidbody2D rb;
    public TMP_Text ingredientNameText;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.gravityScale = 1.0f; // Enable gravity
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }

        // Overwrites any label assigned in the inspector with the first TMP_Text found in the
        // children.
        ingredientNameText = GetComponentInChildren<TMP_Text>();
        UpdateText();

        if (ingredientData != null)
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            if (ingredientData.sprite != null)
            {
                spriteRenderer.sprite = ingredientData.sprite;
                spriteRenderer.color = Color.white;
            }
        }
    }

    public void UpdateText()
    {
        // Does nothing until both the asset and the label exist, so a call before Start changes
        // nothing unless a label is already linked.
        if (ingredientData != null && ingredientNameText != null)
        {
            ingredientNameText.text = ingredientData.ingredientName;
        }
    }

    public void ShowText()
    {
        if (ingredientNameText != null)
        {
            ingredientNameText.enabled = true;
        }
    }

    public void HideText()
    {
        if (ingredientNameText != null)
        {
            ingredientNameText.enabled=false;
        }
    }

    private void OnValidate()
    {
        UpdateText();
    }
}
