/*
 * Holds a stack of ingredient objects and cooks them into results. Process asks GameManager for a
 * rule that matches the stacked ingredient assets and this cookware's method. On a match, the
 * rule's cooking time is copied into cookingTime and the Cook coroutine starts. Cook fills the
 * progress bar over that time, destroys the stacked ingredients and spawns one ingredient object
 * per result asset. isCooking blocks further Process calls until Cook finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cookware : MonoBehaviour
{     
    [SerializeField]
    public List<Ingredient> ingredients = new List<Ingredient>();  // Store ingredients in order. Last one will be on top
    private Rigidbody2D rb;
    
    public CookingMethod cookingMethod;
    // Define the cooking duration
    public float cookingTime = 5.0f; // seconds

    // Define the cookware name
    public string cookwareName;

    /// <summary>
    /// Stays true for the whole Cook coroutine, and Process returns early while it is set.
    /// </summary>
    public bool isCooking;

    public AudioSource soundEffect;

    public ProgressBar progressBar;
    public GameObject progressBarCanvas;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.gravityScale = 1.0f; // Enable gravity
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }

        soundEffect = GetComponent<AudioSource>();
    }

    // Method to push an ingredient onto the cookware
    public void PushIngredient(Ingredient ingredient)
    {
        ingredients.Add(ingredient); 
    }

    // Method to pop an ingredient from the cookware
    public Ingredient PopIngredient()
    {
        if (ingredients.Count > 0)
        {
            Ingredient ingredient = ingredients[ingredients.Count - 1];
            ingredients.RemoveAt(ingredients.Count - 1);
            return ingredient;
        }
        return null;
    }

    // Method to peek at the top ingredient without removing it
    public IngredientData PeekIngredient()
    {
        if (ingredients.Count > 0)
        {
            return ingredients[ingredients.Count - 1].ingredientData;
        }
        return null;
    }

    // Method to process the ingredients
    public void Process()
    {
        if(isCooking)
        {
            return;
        }

        // CheckTransformation also overwrites cookingTime, so it must run before Cook reads that
        // field.
        List<IngredientData> result = CheckTransformation();
        if(result != null)
        {
            StartCoroutine(Cook(result));
            return;
        }
        else
        {
            Debug.Log("No transformation found");
        }
    }

    /// <summary>
    /// Maps each stacked Ingredient to its asset in stack order and asks GameManager for the first
    /// matching rule. Returns null when nothing matches, and cookingTime is then left unchanged.
    /// </summary>
    private List<IngredientData> CheckTransformation()
    {
        List<IngredientData> ingredientsData = new List<IngredientData>();
        foreach (Ingredient ingredient in ingredients)
        {
            ingredientsData.Add(ingredient.ingredientData);
        }
        IngredientTransformation ingredientTransformation = GameManager.instance.CheckTransformation(ingredientsData, cookingMethod);
        if(ingredientTransformation != null)
        {
            cookingTime = ingredientTransformation.cookingTime;
            return ingredientTransformation.results;
        }
        else
        {
            return null;
        }
    }

    // Method to destroy the ingredient
    private void DestroyIngredients()
    {
        foreach (Ingredient ingredient in ingredients)
        {
            Destroy(ingredient.gameObject);
        }
        ingredients.Clear(); 
    }

    private void InstantiateResultIngredient(List<IngredientData> result)
    {
        foreach (IngredientData ingredient in result)
        {
            GameObject resultIngredient = Instantiate(GameManager.instance.ingredientPrefab, transform.position, Quaternion.identity);
            resultIngredient.GetComponent<Ingredient>().ingredientData = ingredient;
            // If the prefab's label is not linked yet, this call does nothing, and the new
            // Ingredient's Start fills the label later.
            resultIngredient.GetComponent<Ingredient>().UpdateText();
        }

    }

    private IEnumerator Cook(List<IngredientData> result)
    {
        isCooking = true;
        Debug.Log("Cooking ingredients...");

        // Play sound effect if assigned
        if (soundEffect != null)
        {
            soundEffect.Play();
        }

        float cookingProgress = 0f;
        progressBarCanvas.gameObject.SetActive(true);

        // Wait for the cooking time
        while (cookingProgress < cookingTime)
        {
            cookingProgress += Time.deltaTime;
            progressBar.SetProgress(cookingProgress / cookingTime);
            yield return null;
        }

        // Forces a full bar, because the last frame can overshoot the cooking time.
        progressBar.SetProgress(1f);
        progressBarCanvas.gameObject.SetActive(false);        

        // Inputs are destroyed before the results spawn, and the list is cleared so the stack
        // starts empty.
        DestroyIngredients();
        InstantiateResultIngredient(result);

        // Stop sound effect if it is playing
        if (soundEffect != null)
        {
            soundEffect.Stop();
        }       

        isCooking = false;
    }

    private void OnValidate()
    {
        // This editor-time lookup includes inactive children, so a hidden progress bar is still
        // found. Its own object is the one Cook shows and hides.
        progressBar = GetComponentInChildren<ProgressBar>(true);
        if (progressBar != null)
        {
            progressBarCanvas = progressBar.gameObject;
        }
        else
        {
            Debug.LogWarning("ProgressBar component not found in children.");
        }
    }

}
