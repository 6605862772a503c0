/*
 * Reports achievements at 100 percent through Unity's Social API and only logs whether that
 * worked. It also opens the achievements UI.
 */
using UnityEngine;

public class PlayServicesManager
{
    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, delegate (bool success)
        {
            Debug.Log("Achievement " + id + " unlocked: " + success);
        });
    }

    public static void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }
}
