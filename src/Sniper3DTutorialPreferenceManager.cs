/*
 * Keeps two tutorial flags in PlayerPrefs as integers, 1 for done and 0 for not done. A key that
 * was never set reads as not done, because the read falls back to 0.
 */
using UnityEngine;

public class Sniper3DTutorialPreferenceManager
{
    public static bool GetHasBeenThroughMenuTutorial()
    {
        return PlayerPrefs.GetInt("MenuTutorialDone", 0) == 1;
    }

    public static void SetHasBeenThroughMenuTutorial(bool done)
    {
        PlayerPrefs.SetInt("MenuTutorialDone", done ? 1 : 0);
    }

    public static bool GetHasBeenThroughGamePlayTutorial()
    {
        return PlayerPrefs.GetInt("GamePlayTutorialDone", 0) == 1;
    }

    public static void SetHasBeenThroughGamePlayTutorial(bool done)
    {
        PlayerPrefs.SetInt("GamePlayTutorialDone", done ? 1 : 0);
    }
}
