using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public Image background; // The background rectangle
    public Image fill; // The fill rectangle
    [Range(0f, 1f)]
    public float currentProgress; // The current progress of the bar

    // Update the progress of the bar
    public void SetProgress(float progress)
    {
        // Values outside 0..1 are clamped. The fill is scaled horizontally only, so 0.25 gives a
        // quarter-width fill.
        currentProgress = Mathf.Clamp01(progress);
        fill.GetComponent<RectTransform>().localScale = new Vector3(currentProgress, 1f, 1f);
    }

    // Initialize the progress bar
    public void OnValidate()
    {
        SetProgress(currentProgress);
    }
}
