using UnityEngine;

/// <summary>
/// Logs an achievement each time a running total reaches one of the thresholds.
/// </summary>
public static class AchievementsManager
{
    static int[] thresholds = { 1, 10, 50, 100 };

    public static void CheckForAchievement(string name, int value)
    {
        if (System.Array.IndexOf(thresholds, value) < 0)
            return;
        Debug.Log("Achievement: " + name + " " + value);
    }
}
