/*
 * Static state shared across scenes: scene and mode markers, one-shot flags, spawn and shot
 * counters, and event-flow strings, along with small wrappers over analytics and the currency
 * prefs. reset clears the per-mission flags and counters, including some that live on LMC. Each
 * event string grows by appending, and every append logs the whole string so far as a design
 * event.
 */
using GameAnalyticsSDK;

public class Constants
{
    public enum Android_Scene
    {
        MENU, STORE, GAMEPLAY
    }

    public enum ModeType
    {
        Mode1, Mode2
    }

    public class GangBO
    {
        public int killPoints;
    }

    public static GangBO CachedServerData_GangBO = new GangBO();
    public static Android_Scene Current_Scene;
    public static ModeType CurrentMode;

    public static bool GotoGunshop;
    public static bool isComingFromGameplay;
    public static bool isComingFromTutorial;
    public static bool ShouldShowLevelUp;
    public static bool LevelSwitchFromMenu;
    public static bool StoreFromMenu;
    public static bool hasPlayedWithPromo;
    public static bool shoulShowSuggestionScreen;
    public static bool BeginPressed;
    public static bool KillShotActive;

    /// <summary>
    /// Starts at episode 1. Sniper3DLevelManager passes it with the chosen level to load that
    /// level's data.
    /// </summary>
    public static int CURRENT_EPISODE = 1;
    public static int Selected_Level;
    public static int Bullet_Fired;
    public static int totalSpawn;

    public static string EventFlowString = string.Empty;
    public static string EventFlowString2 = string.Empty;
    public static string EventTutorialString = string.Empty;
    public static string EventTutorialFinish = string.Empty;

    // Clears the state of one mission.
    public static void reset()
    {
        BeginPressed = false;
        KillShotActive = false;
        totalSpawn = 0;
        // These LMC fields are cleared here so a new mission starts with no escapes and no enemies
        // counted.
        LMC.gameplayOver = false;
        LMC.g_enemiesEscaped = 0;
        LMC.totalEnemyUnitsInScene = 0;
    }

    public static void AppendAndLog(ref string flow, string add)
    {
        // The whole accumulated string is logged, not just the added part: flow "A" plus "B" logs
        // "AB".
        flow += add;
        LogGAEvent(flow);
    }

    public static void AppendIfContainsAndLog(ref string flow, string add, string mustContain)
    {
        // Nothing is appended or logged unless flow already holds mustContain.
        if (flow.Contains(mustContain))
            AppendAndLog(ref flow, add);
    }

    public static void LogGAEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }

    public static void ReportEventFlowString()
    {
        LogGAEvent(EventFlowString);
    }

    public static int getPlayerCoins()
    {
        return ServerPreference.GetGold();
    }

    public static int getPlayerCash()
    {
        return ServerPreference.GetCash();
    }

    public static void decrementPlayerCoins(int coins)
    {
        // Spending coins means adding the negative amount to the stored gold.
        ServerPreference.AddGold(-coins);
    }
}
