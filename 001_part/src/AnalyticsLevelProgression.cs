/*
 * Trigger zone that, when the Player enters, stores its levelProgressionNumber as GameControler's
 * analyticsCheckpoint, which is reported with level failures.
 */
using UnityEngine;

public class AnalyticsLevelProgression : MonoBehaviour
{
    public int levelProgressionNumber;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GameControler.Instance.analyticsCheckpoint = levelProgressionNumber;
        }
    }
}
