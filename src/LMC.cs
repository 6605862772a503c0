/// <summary>
/// The state of the mission being played.
/// </summary>
public class LMC
{
    public static LevelData currentLevelData;
    public static bool isTestMode;
    public static bool gameplayOver;
    public static int g_enemiesEscaped;
    public static int g_enemyUnitsRemaining;
    public static int totalEnemyUnitsInScene;
}
