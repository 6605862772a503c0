/*
 * Settings and progress kept in PlayerPrefs. Flags are stored as the ints 1 and 0 through GetFlag
 * and SetFlag. The XP level is worked out from ServerPreference's XP against the levelStartXP
 * table: the level is one less than the index of the first threshold the XP has not reached. The
 * overload without arguments discards the in-level figures and returns only the level.
 */
using UnityEngine;

public class PreferenceManager
{
    // The XP at which each level begins: level 1 at 0, level 2 at 20, and so on.
    static readonly int[] levelStartXP = { 0, 20, 50, 90, 140, 200, 270, 350, 440, 540 };

    static bool GetFlag(string key, bool defaultValue)
    {
        // A missing key gives the default, and any stored value other than 1 reads as false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    static void SetFlag(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool getSoundStatus() { return GetFlag("Sound", true); }
    public static void setSoundStatus(bool on) { SetFlag("Sound", on); }
    public static bool getMusicStatus() { return GetFlag("Music", true); }
    public static void setMusicStatus(bool on) { SetFlag("Music", on); }
    public static bool getNotificationStatus() { return GetFlag("Notification", true); }
    public static void setNotificationStatus(bool on) { SetFlag("Notification", on); }
    public static bool getGameTutorialShowin() { return GetFlag("GameTutorialShown", false); }
    public static void setGameTutorialShown() { SetFlag("GameTutorialShown", true); }

    public static int getSelectedGun()
    {
        return PlayerPrefs.GetInt("SelectedGun", 0);
    }

    public static bool HasLogIn
    {
        get { return GetFlag("HasLogIn", false); }
        set { SetFlag("HasLogIn", value); }
    }

    public static bool HasRatedUs
    {
        get { return GetFlag("HasRatedUs", false); }
        set { SetFlag("HasRatedUs", value); }
    }

    public static bool AdsRemoved
    {
        get { return GetFlag("AdsRemoved", false); }
        set { SetFlag("AdsRemoved", value); }
    }

    public static int NumberOfTimesGameIsPlayed
    {
        get { return PlayerPrefs.GetInt("TimesPlayed", 0); }
        set { PlayerPrefs.SetInt("TimesPlayed", value); }
    }

    /// <summary>
    /// Returns the level that the XP reaches and fills the XP gained in it and the XP it takes;
    /// at the last level the bar is full.
    /// </summary>
    public static int getXP_LEVEL(ref int xpInLevel, ref int xpForLevel)
    {
        int xp = ServerPreference.GetXP();
        int level = 1;
        // Counts past every threshold the XP has reached. For xp 60, the loop passes 20 and 50 but
        // not 90, so level ends at 3.
        while (level < levelStartXP.Length && xp >= levelStartXP[level])
            level++;
        if (level == levelStartXP.Length)
        {
            // At 540 XP or more, level reaches 10 and both outputs are 1, so the bar reads full.
            xpInLevel = xpForLevel = 1;
            return level;
        }
        // For xp 60 at level 3, this gives 60 - 50 = 10 gained out of 90 - 50 = 40 needed.
        xpInLevel = xp - levelStartXP[level - 1];
        xpForLevel = levelStartXP[level] - levelStartXP[level - 1];
        return level;
    }

    public static int getXP_LEVEL()
    {
        int xpInLevel = 0, xpForLevel = 0;
        return getXP_LEVEL(ref xpInLevel, ref xpForLevel);
    }
}
