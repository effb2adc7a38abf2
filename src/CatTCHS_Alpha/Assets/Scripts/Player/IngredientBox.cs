/*
 * Dispenser labelled with its IngredientData's name that spawns new Ingredient objects from its
 * own prefab at the box's position.
 */
using UnityEngine;
using TMPro;

public class IngredientBox : MonoBehaviour
{
    public IngredientData ingredientData;
    public string ingredientName;
    public TMP_Text text;

    public GameObject ingredientPrefab;

    // Start is called before the first frame update
    void Start()
    {
        if(text == null)
        {
            text = GetComponentInChildren<TMP_Text>();
        }
        ingredientName = ingredientData.ingredientName;
        text.text = ingredientName;
    }

    public void InstantiateIngredient()
    {
        // The new Ingredient's Start runs later and applies the sprite and label from the assigned
        // asset.
        GameObject ingredient = Instantiate(ingredientPrefab, transform.position, Quaternion.identity);
        Ingredient ingredientScript = ingredient.GetComponent<Ingredient>();
        ingredientScript.ingredientData = ingredientData;
        ingredientScript.UpdateText();
    }
    private void OnValidate()
    {
        if(text == null)
        {
            text = GetComponentInChildren<TMP_Text>();
        }
        // Without an asset, the label shows a placeholder and ingredientName is cleared.
        if(ingredientData != null)
        {
            ingredientName = ingredientData.ingredientName;
            text.text = ingredientName;
        }
        else
        {
            ingredientName = null;
            text.text = "No ingredient data";
        }
        
    }
}
