using UnityEngine;
using TMPro;

/// <summary>
/// Counts down from totalTime and reloads the scene through GameManager when it reaches zero.
/// </summary>
public class CountdownTimer : MonoBehaviour
{
    public float totalTime = 120f; // Total time in seconds (2 minutes)
    public float timeLeft = 120f;
    public bool isRunning = false;
    public TMP_Text timerText;

    // Start is called before the first frame update
    void Start()
    {
        timeLeft = totalTime;
        UpdateTimerText();
        if (timerText == null)
        {
            timerText = GetComponent<TMP_Text>();
        }
        StartTimer();
    }

    // Update is called once per frame
    void Update()
    {
        if (isRunning)
        {
            UpdateTimer();
            UpdateTimerText();
        }

        // Checked even when the timer is stopped, so a timeLeft of zero or less always leads to
        // TimeUp.
        if (timeLeft <= 0)
        {
            TimeUp();
        }
    }

    // Method to start the countdown
    void StartTimer()
    {
        isRunning = true;
    }

    // Method to update the timer and check if time is up
    void UpdateTimer()
    {
        if (isRunning)
        {
            timeLeft -= Time.deltaTime;
        }
    }

    // Method to update the timer text
    void UpdateTimerText()
    {
        if (timerText == null)
        {
            return;
        }
        // Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as "02:05".
        int minutes = Mathf.FloorToInt(timeLeft / 60);
        int seconds = Mathf.FloorToInt(timeLeft % 60);
        timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    // Method to reset the timer if needed
    public void ResetTimer()
    {
        timeLeft = totalTime;
        UpdateTimerText();
    }

    // Method to handle time up
    public void TimeUp()
    {
        isRunning = false;
        timeLeft = 0;
        UpdateTimerText();
        Debug.Log("Time's up!");
        GameManager.instance.RestartScene();
    }

    /// <summary>
    /// Editing totalTime in the inspector also resets timeLeft, keeping the preview in step.
    /// </summary>
    private void OnValidate()
    {
        if (timerText == null)
        {
            Debug.LogWarning("Timer Text is not set!");
        }
        timeLeft = totalTime;
        UpdateTimerText();
    }
}
