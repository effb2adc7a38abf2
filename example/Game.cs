// Does the Unity player's part: the assets in Resources, the prefabs, the build list, the keyboard and the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    /// <summary>
    /// Load fills this and the next two fields before SceneManager.LoadScene(0), because
    /// Level.Build reads them when a level is built.
    /// </summary>
    public static GameObject ingredientPrefab;
    public static GameObject cuttablePrefab;
    public static GameObject shadowPrefab;
    /// <summary>
    /// Load sets this to true and Quit clears it when Application.quitting fires; after that, Type
    /// plays no more frames and returns false.
    /// </summary>
    static bool running;

    // Starts the world afresh and plays the first frame, which loads the first level
    public static void Load()
    {
        Engine.Reset();
        // Each Engine.Frame moves time on by a fixed 1/60 s, so typing "right 60" holds the key
        // for one second of game time.
        Time.deltaTime = 1f / 60;
        // The layer must be named here, before IngredientPrefab calls NameToLayer, which would
        // otherwise return -1.
        LayerMask.layers[6] = "Grabbable";
        foreach (string name in new[] { "Rice", "Water", "Cooked Rice", "Carrot" })
        {
            // The key is "Ingredients/" plus the name, the same key Data builds when it looks an
            // ingredient up.
            Resources.assets["Ingredients/" + name] = new IngredientData { name = name, ingredientName = name };
        }
        // Boiling Rice with Water for a cookingTime of 2 gives Cooked Rice, as the Book text in
        // Level.Build says.
        Resources.assets["Transformations/Cooked Rice"] = new IngredientTransformation
        {
            ingredients = new List<IngredientData> { Data("Rice"), Data("Water") },
            method = CookingMethod.Boiling,
            cookingTime = 2,
            results = new List<IngredientData> { Data("Cooked Rice") }
        };
        ingredientPrefab = IngredientPrefab(false);
        cuttablePrefab = IngredientPrefab(true);
        GameObject shadow = new GameObject("Shadow");
        shadow.AddComponent<SpriteRenderer>();
        shadow.AddComponent<ShadowController>();
        shadowPrefab = Engine.Prefab(shadow);
        // Build-list index 0 is shown as Level 1 and orders Cooked Rice; index 1 orders Cooked
        // Rice and Carrot.
        SceneManager.buildList.Add(() => Level.Build("Cooked Rice"));
        SceneManager.buildList.Add(() => Level.Build("Cooked Rice", "Carrot"));
        SceneManager.LoadScene(0);
        running = true;
        // Removing Quit before adding it means that calling Load again does not subscribe Quit
        // twice.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Engine.Frame();
    }

    public static IngredientData Data(string name) => (IngredientData)Resources.assets["Ingredients/" + name];

    static GameObject IngredientPrefab(bool cuttable)
    {
        GameObject ingredient = new GameObject("Ingredient") { layer = LayerMask.NameToLayer("Grabbable") };
        ingredient.AddComponent<SpriteRenderer>();
        ingredient.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        ingredient.AddComponent<Rigidbody2D>();
        ingredient.AddComponent<Grabbable>();
        ingredient.AddComponent<Ingredient>().ingredientNameText = Level.Text("Ingredient", ingredient, "");
        if (cuttable)
        {
            ingredient.AddComponent<Cuttable>();
        }
        return Engine.Prefab(ingredient);
    }

    static void Quit()
    {
        running = false;
        Console.WriteLine("The game quits.");
    }

    // Plays one line: key names held down together, then for how many frames (1 when left out)
    public static bool Type(string line)
    {
        // "right 30" gives the key right for 30 frames, "left up" holds two keys for 1 frame, and
        // an empty line holds no key for 1 frame.
        List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        // Only the last word is read as a count, so a line that is just "5" holds no key for 5
        // frames, and a count of 0 or less plays no frame at all.
        if (words.Count > 0 && int.TryParse(words[^1], out int count))
        {
            frames = count;
            words.RemoveAt(words.Count - 1);
        }
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string word in words)
        {
            // The match ignores case, and Enum.TryParse also accepts a number, so in "3 10" the
            // word 3 is taken as the KeyCode with value 3.
            if (!Enum.TryParse(word, true, out KeyCode key))
            {
                Console.WriteLine("Unknown key: " + word + " (keys: " + string.Join(" ", Enum.GetNames<KeyCode>()) + ")");
                // An unknown word stops the line before Input.Hold is called and before any frame
                // is played.
                return running;
            }
            keys.Add(key);
        }
        Input.Hold(keys.ToArray());
        // The loop checks running on every pass, so a quit during the frames ends the line early.
        for (int i = 0; i < frames && running; i++)
        {
            Engine.Frame();
        }
        return running;
    }

    // The level, the cat, what it holds, every text shown and every progress bar shown
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("-- ");
        // This needs an active object tagged Player that has a PlayerController; Level.Build makes
        // the cat that way.
        GameObject cat = GameObject.FindWithTag("Player");
        Grabbable held = cat.GetComponent<PlayerController>().grabbedObject;
        // buildIndex counts from 0, so the printed level number is one higher; the held object is
        // read through Ingredient.ingredientData.
        screen.AppendLine("Level " + (SceneManager.GetActiveScene().buildIndex + 1) + " | cat at " + (Vector2)cat.transform.position
            + " | holding: " + (held ? held.GetComponent<Ingredient>().ingredientData.ingredientName : "nothing"));
        foreach (GameObject go in Engine.objects.Where(o => o.activeInHierarchy))
        {
            TMP_Text text = go.GetComponent<TMP_Text>();
            // Disabled or empty texts are skipped, and line breaks become spaces so that each
            // label prints on one line.
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                screen.AppendLine("   " + go.name + ": " + text.text.TrimEnd().Replace("\n", " "));
            }
            ProgressBar bar = go.GetComponent<ProgressBar>();
            if (bar != null)
            {
                // A currentProgress of 0.456 prints as 45%, because FloorToInt always rounds down.
                screen.AppendLine("   " + go.name + ": " + Mathf.FloorToInt(bar.currentProgress * 100) + "%");
            }
        }
        return screen.ToString();
    }
}
