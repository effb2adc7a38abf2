// The game's level, as its scene file holds it: the stations stand along the floor, a few units apart.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    // Builds one level; the serving area asks for the dishes of the order
    public static void Build(params string[] order)
    {
        // The GameManager gets the prefab for plain ingredients, not the one for cuttable
        // ingredients.
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.ingredientPrefab = Game.ingredientPrefab;
        new GameObject("SceneLoader").AddComponent<SceneLoader>();

        GameObject canvas = new GameObject("Canvas");
        // The Book text starts inactive, so Screen does not list it until something activates it.
        Text("Book", canvas, "Rice + Water, boiled: Cooked Rice").gameObject.SetActive(false);
        gameManager.objectNameText = Text("ObjectNameText", canvas, "");
        TMP_Text timerText = Text("Timer", canvas, "");
        // The CountdownTimer writes into the text that sits on its own object.
        timerText.gameObject.AddComponent<CountdownTimer>().timerText = timerText;

        // The floor is centred at x 8 and is 40 wide, so it spans x -12 to 28 with its top at y 0;
        // it is solid and has no body, so the physics lands bodies on it.
        Place("Floor", 8, -0.5f, 40, 1, false, "Ground");

        // With its centre at y 0.5 and a height of 1, the cat starts with its bottom on the
        // floor's top at y 0.
        GameObject cat = Place("Cat", 0, 0.5f, 1, 1, false, "Player");
        cat.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Cat" };
        // A gravityScale of 4 makes the cat fall at 4 × 9.81 units per second squared.
        cat.AddComponent<Rigidbody2D>().gravityScale = 4;
        cat.AddComponent<PlayerMovement>();
        PlayerController controller = cat.AddComponent<PlayerController>();
        controller.shadowPrefab = Game.shadowPrefab;
        controller.shadowDecreaseSpeed = 2;

        // The boxes stand at x 3, 5 and 7; Carrot alone uses the cuttable prefab, which adds a
        // Cuttable component.
        Box("Rice", 3, Game.ingredientPrefab);
        Box("Water", 5, Game.ingredientPrefab);
        Box("Carrot", 7, Game.cuttablePrefab);

        // The stations stand four units apart: Pot at 10, Cutting Table at 14, Garbage Bin at 18
        // and Serving Area at 22. All of them except the table are triggers, so the cat walks
        // through them.
        GameObject pot = Place("Pot", 10, 0.5f, 1.5f, 1, true, "Cookware");
        Cookware cookware = pot.AddComponent<Cookware>();
        cookware.cookwareName = "Pot";
        cookware.cookingMethod = CookingMethod.Boiling;
        pot.AddComponent<AudioSource>();
        Bar(pot);

        // The table is solid and has no Rigidbody2D, so its top at y 0.4 counts as a floor; a cat
        // walking at floor height passes through it, because only bodies coming down from above
        // are stopped.
        GameObject table = Place("Cutting Table", 14, 0.2f, 1.5f, 0.4f, false, "Untagged");
        CuttingTable cuttingTable = table.AddComponent<CuttingTable>();
        cuttingTable.progressBar = Bar(table);
        cuttingTable.progressBarCanvas = cuttingTable.progressBar.gameObject;
        // Position is set first and the parent after it, and the parent setter keeps the world
        // position, so the 2 × 2 trigger stays centred at (14, 1).
        Place("Cutting Table Trigger", 14, 1, 2, 2, true, "Untagged").AddComponent<CuttingTableTriggerForwarder>().transform.parent = table.transform;

        Place("Garbage Bin", 18, 0.5f, 1.5f, 1, true, "Garbage Bin");

        GameObject serving = Place("Serving Area", 22, 0.5f, 1.5f, 1, true, "ServingArea");
        ServingArea servingArea = serving.AddComponent<ServingArea>();
        servingArea.orderName = Text("Order", serving, "");
        foreach (string dish in order)
        {
            servingArea.orderedFood.Add(Game.Data(dish));
        }

        // The Danger Zone stands at x -4, to the left of the cat's start at x 0.
        Place("Danger Zone", -4, 0.5f, 1, 1, true, "DangerZone");

        GameObject bound = new GameObject("Camera Bound");
        PolygonCollider2D polygon = bound.AddComponent<PolygonCollider2D>();
        polygon.isTrigger = true;
        // The polygon starts as four points at the origin; CameraBoundUpdater is given edges from
        // -6 to 24 and from -2 to 8, which take in every object from x -4 to 22.
        polygon.points = new Vector2[4];
        CameraBoundUpdater updater = bound.AddComponent<CameraBoundUpdater>();
        updater.left = -6;
        updater.right = 24;
        updater.top = 8;
        updater.bottom = -2;
        new GameObject("Camera Bound Forwarder").AddComponent<OnValidateForwarder>().transform.parent = bound.transform;
    }

    // An object with a box collider, standing at x, y
    static GameObject Place(string name, float x, float y, float width, float height, bool trigger, string tag)
    {
        // The tag is set in the initializer, so FindWithTag and CompareTag match from the start.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return go;
    }

    public static TMP_Text Text(string name, GameObject parent, string text)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        TMP_Text label = go.AddComponent<TMP_Text>();
        label.text = text;
        return label;
    }

    static void Box(string ingredient, float x, GameObject prefab)
    {
        GameObject box = Place(ingredient + " Box", x, 0.5f, 1.5f, 1, true, "Ingredient Box");
        // The box gets an empty text child named after itself, e.g. "Rice Box".
        Text(box.name, box, "");
        IngredientBox ingredientBox = box.AddComponent<IngredientBox>();
        ingredientBox.ingredientData = Game.Data(ingredient);
        ingredientBox.ingredientPrefab = prefab;
    }

    static ProgressBar Bar(GameObject owner)
    {
        GameObject bar = new GameObject(owner.name + " Progress");
        bar.transform.parent = owner.transform;
        GameObject fill = new GameObject("Fill");
        // In these classes, adding a RectTransform replaces the Fill object's Transform, so the
        // parent is set on the new RectTransform.
        fill.AddComponent<RectTransform>().parent = bar.transform;
        ProgressBar progressBar = bar.AddComponent<ProgressBar>();
        progressBar.fill = fill.AddComponent<Image>();
        // The bar starts inactive, so Screen skips it until it is activated.
        bar.SetActive(false);
        return progressBar;
    }
}
