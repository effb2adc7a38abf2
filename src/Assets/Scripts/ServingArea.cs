/*
 * Lists the ordered items in green rich text at start and accepts served ingredients through
 * ServeOrder. An accepted item is struck through in grey, and once every ordered item is served
 * the order completes, which clears servedFood and asks GameManager for the next scene.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ServingArea : MonoBehaviour
{
    public bool isCompleted = false;

    public List<IngredientData> orderedFood = new List<IngredientData>();
    public List<IngredientData> servedFood = new List<IngredientData>();

    public TMP_Text orderName;

    // Start is called before the first frame update
    void Start()
    {
        orderName.text = "";
        foreach (IngredientData ingredient in orderedFood)
        {
            orderName.text += "<color=green>- " + ingredient.ingredientName + "</color>\n";
        }
    }

    public bool ServeOrder(Ingredient ingredient)
    {
        // An area with no order refuses every ingredient.
        if (orderedFood.Count == 0)
        {
            return false;
        }

        IngredientData ingredientData = ingredient.ingredientData;
        // Each ordered item counts once; serving the same data again is refused.
        if (orderedFood.Contains(ingredientData) && !servedFood.Contains(ingredientData))
        {
            servedFood.Add(ingredientData);
            // The match relies on the exact green line text built in Start.
            orderName.text = orderName.text.Replace("<color=green>- " + ingredientData.ingredientName + "</color>", "<color=grey><s>- " + ingredientData.ingredientName + "</s></color>");

            // With three ordered items, the third distinct accepted item completes the order.
            if (servedFood.Count == orderedFood.Count)
            {
                CompleteOrder();
            }

            return true;
        }

        return false;
    }

    public void CompleteOrder()
    {
        isCompleted = true;
        servedFood.Clear();

        Debug.Log("Order complete");

        GameManager.instance.NextScene();
    }
}
