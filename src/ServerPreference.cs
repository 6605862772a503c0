using UnityEngine;

/// <summary>
/// The player's XP, gold (coins) and cash.
/// </summary>
public class ServerPreference
{
    public static int GetXP()
    {
        return PlayerPrefs.GetInt("XP", 0);
    }

    public static void AddXP(int xp)
    {
        PlayerPrefs.SetInt("XP", GetXP() + xp);
    }

    // A new player starts with 20 coins.
    public static int GetGold()
    {
        return PlayerPrefs.GetInt("Gold", 20);
    }

    public static void AddGold(int gold)
    {
        PlayerPrefs.SetInt("Gold", GetGold() + gold);
    }

    public static int GetCash()
    {
        return PlayerPrefs.GetInt("Cash", 0);
    }

    public static void AddCash(int cash)
    {
        PlayerPrefs.SetInt("Cash", GetCash() + cash);
    }
}
