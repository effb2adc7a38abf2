/*
 * Scene-persistent singleton shared through instance. At Start it loads every IngredientData and
 * IngredientTransformation from Resources, and it answers recipe lookups for cookware. It keeps
 * one on-screen name label whose text and colour callers set by priority. It toggles the book UI
 * with B and passes quit, reload and next-scene requests to SceneLoader.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject player;          // Reference to the player GameObject
    public Vector2 playerSpawnPoint;   // Player spawn point

    // Add reference to the Book UI
    public GameObject book;

    // Color customization for the inventory system
    public Color ingredientNameColor = Color.yellow;
    public Color ingredientBoxNameColor = Color.green;
    public Color cookwareNameColor = Color.black;

    // Define names for all ingredients
    public TMP_Text objectNameText;
    public string objectName;
    public string objectNameAssigner;

    public GameObject ingredientPrefab;

    public List<IngredientData> ingredientDataList = new List<IngredientData>();

    public List<IngredientTransformation> ingredientTransformationList = new List<IngredientTransformation>();

    /// <summary>
    /// The first instance becomes the shared one, and later copies destroy their own object.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }


    // Start is called before the first frame update
    void Start()
    {
        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }
        // Replaces any lists assigned in the inspector with what is found in Resources, so
        // CheckTransformation sees only those assets.
        GatherIngredientData();
        GatherIngredientTransformationData();
    }

    private void OnValidate()
    {
        // Mirrors objectName into the label when the component is edited in the editor.
        objectNameText.text = objectName;
    }

    [ContextMenu("Gather Ingredient Data")]
    public void GatherIngredientData()
    {
        // An empty path loads assets of this type from all Resources folders.
        ingredientDataList = new List<IngredientData>(Resources.LoadAll<IngredientData>(""));
    }

    [ContextMenu("Gather Ingredient Transformation Data")]
    public void GatherIngredientTransformationData()
    {
        ingredientTransformationList = new List<IngredientTransformation>(Resources.LoadAll<IngredientTransformation>(""));
    }

    void Update()
    {
        // These lookups by object name repeat each frame while the reference is null, for example
        // after a new scene replaces the objects.
        if(objectNameText == null)
        {
            objectNameText = GameObject.Find("ObjectNameText").GetComponent<TMP_Text>();
        }

        if (book == null)
        {
            book = GameObject.Find("Canvas").transform.Find("Book").gameObject;
        }
        // Open or close the book
        if (Input.GetKeyDown(KeyCode.B))
        {
            Debug.Log("Open or close the book");
            book.SetActive(!book.activeSelf);
        }
        // Quit game when Esc is pressed
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneLoader.instance.QuitGame();
        }
    }

    /// <summary>
    /// Priority from highest to lowest is Cookware, Grabbed, Ingredient, IngredientBox. A call
    /// writes only when the current assigner is not higher than the caller. For example, after
    /// Grabbed, an Ingredient call is ignored until ClearObjectNameText runs. Cookware always
    /// writes, and unknown caller strings do nothing.
    /// </summary>
    public void SetObjectNameText(string name, string caller)
    {
        if(objectNameText != null)
        {
            if(caller == "Cookware")
            {
                objectNameAssigner = "Cookware";
                objectNameText.color = cookwareNameColor;
                objectName = name;
                objectNameText.text = objectName;
            } 
            else if (caller == "Grabbed" && objectNameAssigner != "Cookware")
            {
                objectNameAssigner = "Grabbed";
                objectNameText.color = ingredientNameColor;
                objectName = name;
                objectNameText.text = objectName;
            }
            else if (caller == "Ingredient" && objectNameAssigner != "Grabbed" && objectNameAssigner != "Cookware")
            {
                objectNameAssigner = "Ingredient";
                objectNameText.color = ingredientNameColor;
                objectName = name;
                objectNameText.text = objectName;
            }
            else if (caller == "IngredientBox" && objectNameAssigner != "Ingredient" && objectNameAssigner != "Grabbed" && objectNameAssigner != "Cookware")
            {
                objectNameAssigner = "IngredientBox";
                objectNameText.color = ingredientBoxNameColor;
                objectName = name;
                objectNameText.text = objectName;
            }
        }        
    }

    public void ClearObjectNameText()
    {
        if(objectNameText != null)
        {
            objectNameText.text = "";
            objectName = "";
            objectNameAssigner = "";
        }
    }

    /// <summary>
    /// Returns the first rule in list order whose CanTransform passes, or null when none does.
    /// </summary>
    public IngredientTransformation CheckTransformation(List<IngredientData> currentIngredients, CookingMethod currentMethod)
    {
        foreach(IngredientTransformation ingredientTransformation in ingredientTransformationList)
        {
            if(ingredientTransformation.CanTransform(currentIngredients, currentMethod))
            {
                return ingredientTransformation;
            }
        }
        return null;
    }

    public void RestartScene()
    {
        SceneLoader.instance.ReloadScene();
    }

    public void NextScene()
    {
        SceneLoader.instance.LoadNextScene();
    }
    
    /// <summary>
    /// A red circle of radius 0.5 marks playerSpawnPoint in the Scene view.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(playerSpawnPoint, 0.5f);
    }
}
