/*
 * Cuts one Cuttable at a time. A child trigger forwards enter and exit events, and the table keeps
 * the first cuttable that enters. Cut runs a timed coroutine that fills the progress bar and then
 * marks that cuttable as cut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CuttingTable : MonoBehaviour
{
    public Cuttable ingredient;
    public float cuttingTime = 3.0f; // seconds

    public Collider2D tableCollider;

    public ProgressBar progressBar;
    public GameObject progressBarCanvas;

    // Start is called before the first frame update
    void Start()
    {
        tableCollider = GetComponent<Collider2D>();
    }
    
    /// <summary>
    /// A second cuttable that enters while one is held is ignored.
    /// </summary>
    public void OnTriggerEnterChild2D(Collider2D collision)
    {
        Cuttable cuttable = collision.GetComponent<Cuttable>();

        if (cuttable != null && ingredient == null)
        {
            ingredient = cuttable;
        }
    }

    public void OnTriggerExitChild2D(Collider2D collision)
    {
        // Only the held cuttable clears the slot when it leaves; other objects leaving do not.
        if (collision.GetComponent<Cuttable>() == ingredient)
        {
            ingredient = null;  // Clear the reference if the ingredient leaves the trigger
        }
    }

    public void Cut()
    {
        // Items that are already cut are skipped.
        if (ingredient != null &&!ingredient.isCut)
        {
            StartCoroutine(CutIngredient());
        }
    }

    private IEnumerator CutIngredient()
    {
        Debug.Log("Cutting ingredient...");

        float cuttingProgress = 0f;
        progressBarCanvas.gameObject.SetActive(true);

        // Simulate cutting time
        while (cuttingProgress < cuttingTime)
        {
            cuttingProgress += Time.deltaTime;
            progressBar.SetProgress(cuttingProgress / cuttingTime);
            yield return null;
        }

        progressBar.SetProgress(1f);
        progressBarCanvas.gameObject.SetActive(false);
        ingredient.isCut = true;
    }
}
