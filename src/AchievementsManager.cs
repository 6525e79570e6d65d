using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records an achievement each time a running total reaches one of the thresholds.
/// </summary>
public static class AchievementsManager
{
    static int[] thresholds = { 1, 10, 50, 100 };
    public static List<string> Reached = new List<string>();

    public static void CheckForAchievement(string name, int value)
    {
        if (System.Array.IndexOf(thresholds, value) < 0)
            return;
        Reached.Add(name + " " + value);
        Debug.Log("Achievement: " + name + " " + value);
    }
}
