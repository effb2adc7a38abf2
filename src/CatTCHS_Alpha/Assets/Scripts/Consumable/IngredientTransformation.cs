/*
 * Recipe rule that turns a set of input ingredient assets into result ingredient assets when they
 * are cooked by one method.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Transformation", menuName = "Transformation")]
public class IngredientTransformation : ScriptableObject
{
    public List<IngredientData> ingredients;  // Input ingredients
    public CookingMethod method;              // Cooking method
    public float cookingTime;                 // Cooking time
    public List<IngredientData> results;      // Output results
    
    /// <summary>
    /// Matches when counts are equal, the method is the same and the sets are equal, with order
    /// ignored; duplicates are not tallied, so [A, A, B] matches [A, B, B].
    /// </summary>
    public bool CanTransform(List<IngredientData> currentIngredients, CookingMethod currentMethod)
    {
        // The cheap count check rejects most lists before a set is built.
        if (currentIngredients.Count != ingredients.Count)
        {
            return false;
        }

        if (currentMethod != method)
        {
            return false;
        }

        // Check if currentIngredients contains all ingredients in ingredients
        HashSet<IngredientData> currentIngredientsSet = new HashSet<IngredientData>(currentIngredients);
        return currentIngredientsSet.SetEquals(ingredients);
    }
}
