/*
 * Handles the player's interactions each frame. It sends the player back to spawn inside a danger
 * zone and picks the nearest grabbable object inside an offset circle. It also shows object names
 * through GameManager and maps keys to grabbing, releasing, cooking, cutting and spawning
 * ingredients. The trigger callbacks keep collidingObject and cuttingTable pointing at the zone
 * the player is in, and Update, AttemptGrab and ReleaseObject all branch on those fields.
 * grabbableObject is the candidate in reach and grabbedObject is the one held, so E calls
 * AttemptGrab or ReleaseObject depending on whether something is held. While PlayerMovement
 * reports walking, a coroutine leaves fading copies of the sprite behind.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float grabRadius = 1f; // Radius of the grab area
    public Vector2 grabOffset = new Vector2(0f, 0f); // Offset for the grab area
    public LayerMask grabbableLayer; // Layer for grabbable objects
    public Grabbable grabbedObject; // Currently grabbed object

    public Grabbable grabbableObject;
    public CuttingTable cuttingTable; // Null if player not near cutting table
    public Cookware cookware;

    public GameObject collidingObject; // Null if player not in a zone

    public GameObject shadowPrefab;

    /// <summary>
    /// Handle of the running shadow loop; null means no loop is running, which is how Update avoids
    /// starting a second one.
    /// </summary>
    private Coroutine shadowCoroutine;
    /// <summary>
    /// Seconds between shadow spawns; at 0.3 about three shadows appear per second of walking.
    /// </summary>
    public float shadowDelayedSpawnTime = 0.3f;

    /// <summary>
    /// Copied into each shadow's ShadowController as its alpha drop per second, so at 0.01 a fully
    /// opaque shadow takes 100 seconds to fade out.
    /// </summary>
    public float shadowDecreaseSpeed = 0.01f;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector value, so the overlap query only sees the layer named Grabbable.
        grabbableLayer = LayerMask.GetMask("Grabbable");
    }

    // Update is called once per frame
    void Update()
    {
        // This is checked every frame, so the player is sent back to the spawn point for as long
        // as the danger zone is the stored trigger.
        if (collidingObject != null && collidingObject.CompareTag("DangerZone"))
        {
            GetComponent<PlayerMovement>().Respawn();
        }

        // Find all colliders within grab area
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position + new Vector3(grabOffset.x, grabOffset.y, 0), grabRadius, grabbableLayer);

        // Loop through the colliders to find the closest grabbable object
        Grabbable closestGrabbable = null;
        // Any real distance beats infinity, so the first grabbable collider seen becomes the first
        // candidate.
        float closestDistance = Mathf.Infinity; // Initialize to a large value

        foreach (Collider2D col in colliders)
        {
            Grabbable grabbable = col.GetComponent<Grabbable>(); // Get Grabbable script
            if (grabbable != null)
            {
                // Distance is measured from the player's position, not from the offset circle
                // centre, so with a non-zero grabOffset the chosen object can differ from the one
                // nearest the circle's middle.
                float distance = Vector2.Distance(transform.position, col.transform.position);

                // The strict comparison keeps the earlier collider when two are equally far away.
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closestGrabbable = grabbable;
                }
            }
        }

        if (closestGrabbable != null)
        {
            grabbableObject = closestGrabbable;
        }
        else
        {
            grabbableObject = null;
        }


        if (grabbableObject != null)
        {
            // The text is tagged Ingredient; the zone checks further down can overwrite it in the
            // same frame when the player stands in an ingredient box or cookware trigger.
            GameManager.instance.SetObjectNameText(grabbableObject.GetComponent<Ingredient>().ingredientData.ingredientName, "Ingredient");
        }
        else
        {
            GameManager.instance.ClearObjectNameText();
        }


        if (Input.GetKeyDown(KeyCode.E))
        {
            if (grabbedObject == null)
            {
                AttemptGrab();
            }
            else
            {
                ReleaseObject();
            }
        }

        // One Return press can run both this branch and the cutting table branch below if
        // cuttingTable is still set while the player is in a cookware trigger.
        if (Input.GetKeyDown(KeyCode.Return) && collidingObject && collidingObject.CompareTag("Cookware"))
        {
            cookware = collidingObject.GetComponent<Cookware>();
            cookware.Process();
        }

        if (Input.GetKeyDown(KeyCode.Return) && cuttingTable)
        {
            cuttingTable.Cut();
        }

        if (collidingObject && collidingObject.CompareTag("Ingredient Box"))
        {
            GameManager.instance.SetObjectNameText(collidingObject.GetComponent<IngredientBox>().ingredientData.ingredientName, "IngredientBox");
            if (Input.GetKeyDown(KeyCode.F))
            {
                collidingObject.GetComponent<IngredientBox>().InstantiateIngredient();
            }
        }
        else if (collidingObject && collidingObject.CompareTag("Cookware"))
        {
            GameManager.instance.SetObjectNameText(collidingObject.GetComponent<Cookware>().cookwareName, "Cookware");
        }
        else if (GameManager.instance.objectNameAssigner == "IngredientBox" || GameManager.instance.objectNameAssigner == "Cookware")
        {
            GameManager.instance.ClearObjectNameText();
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            Debug.Log("Processing cookware");
            cookware.Process();
        }

        // Starting and stopping are keyed on the stored handle, so at most one shadow loop runs
        // during a stretch of walking.
        if (GetComponent<PlayerMovement>().isWalking && shadowCoroutine == null)
        {
            shadowCoroutine = StartCoroutine(ShadowCoroutine());
        }

        if (!GetComponent<PlayerMovement>().isWalking && shadowCoroutine != null)
        {
            StopCoroutine(shadowCoroutine);
            shadowCoroutine = null;
        }
    }

    /// <summary>
    /// Prefers a loose object in reach. Only when there is none does it take the ingredient that
    /// PopIngredient returns from the cookware trigger, and only while that cookware is not
    /// cooking.
    /// </summary>
    void AttemptGrab()
    {
        if (grabbableObject != null)
        {
            grabbableObject.Grab(transform); // Pass player transform
            grabbedObject = grabbableObject;
            GameManager.instance.SetObjectNameText(grabbedObject.GetComponent<Ingredient>().ingredientData.ingredientName, "Grabbed");
            return;
        }

        if (collidingObject != null && collidingObject.CompareTag("Cookware"))
        {
            cookware = collidingObject.GetComponent<Cookware>();
            if (!cookware.isCooking && cookware.PeekIngredient() != null)
            {
                Ingredient ingredient = cookware.PopIngredient();
                Grabbable grabbable = ingredient.GetComponent<Grabbable>();
                // ReleaseObject deactivates ingredients placed in cookware, so this one must be
                // reactivated before it is carried.
                ingredient.gameObject.SetActive(true);
                grabbable.Grab(transform);
                grabbedObject = grabbable;
                return;
            }
        }
    }

    /// <summary>
    /// Chooses where the held object goes from the current trigger: into idle cookware, into the
    /// garbage bin, onto the serving area, or dropped in place.
    /// </summary>
    void ReleaseObject()
    {
        if (grabbedObject != null)
        {
            if (collidingObject != null && collidingObject.CompareTag("Cookware"))
            {
                cookware = collidingObject.GetComponent<Cookware>();
                // If the cookware is cooking, nothing happens and the object stays held, because
                // grabbedObject is left set.
                if (!cookware.isCooking)
                {
                    cookware.PushIngredient(grabbedObject.GetComponent<Ingredient>());
                    // Stored ingredients sit at the cookware position and stay hidden until
                    // AttemptGrab pops them.
                    grabbedObject.transform.position = cookware.transform.position;
                    grabbedObject.Release();
                    grabbedObject.gameObject.SetActive(false);
                    grabbedObject = null;
                    return;
                }
            }
            else if (collidingObject != null && collidingObject.CompareTag("Garbage Bin"))
            {
                Destroy(grabbedObject.gameObject);
                grabbedObject = null;
                return;
            }
            else if (collidingObject != null && collidingObject.CompareTag("ServingArea"))
            {
                // A refused serve drops the object where the player stands instead of destroying
                // it.
                if (collidingObject.GetComponent<ServingArea>().ServeOrder(grabbedObject.GetComponent<Ingredient>()))
                {
                    Destroy(grabbedObject.gameObject);
                    grabbedObject = null;
                    return;
                }
                else
                {
                    Debug.Log("can not serve");
                    grabbedObject.Release();
                    grabbedObject = null;
                }
            }
            else
            {
                grabbedObject.Release();
                grabbedObject = null;
            }
        }
    }

    /// <summary>
    /// Runs until Update stops it. Each pass copies the player's current sprite and scale, so the
    /// shadow matches the facing direction and the current frame, then waits
    /// shadowDelayedSpawnTime.
    /// </summary>
    IEnumerator ShadowCoroutine()
    {
        while (true)
        {
            Debug.Log("Spawn shadow");
            GameObject shadowObject = Instantiate(shadowPrefab, transform.position, Quaternion.identity);
            shadowObject.GetComponent<ShadowController>().shadowDecreaseSpeed = shadowDecreaseSpeed;
            shadowObject.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;
            shadowObject.transform.localScale = transform.localScale;
            shadowObject.GetComponent<ShadowController>().StartFade();
            yield return new WaitForSeconds(shadowDelayedSpawnTime);
        }
    }

    /// <summary>
    /// Draws the same circle the overlap query uses, so grabRadius and grabOffset can be tuned in
    /// the editor.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position + new Vector3(grabOffset.x, grabOffset.y, 0), grabRadius);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The most recently entered trigger wins, so entering a second zone replaces the first.
        collidingObject = collision.gameObject;

        CuttingTableTriggerForwarder ctTrigger = collision.GetComponent<CuttingTableTriggerForwarder>();
        if (ctTrigger != null)
        {
            cuttingTable = ctTrigger.parent;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Clears only when leaving the zone currently stored, so exiting an older trigger keeps
        // the newer one.
        if (collision.gameObject == collidingObject)
        {
            collidingObject = null;
        }

        CuttingTableTriggerForwarder ctTrigger = collision.GetComponent<CuttingTableTriggerForwarder>();
        // Matching the parent keeps a table entered later from being cleared by leaving an earlier
        // one.
        if (ctTrigger != null && ctTrigger.parent == cuttingTable)
        {
            cuttingTable = null;
        }
    }
}
