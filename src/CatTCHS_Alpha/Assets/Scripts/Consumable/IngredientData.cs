/*
 * Ingredient asset holding a display name, a sprite and a quantity that defaults to one.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewIngredient", menuName = "Ingredient")]
public class IngredientData : ScriptableObject
{
    public string ingredientName;
    public Sprite sprite;
    public int quantity = 1;
}
