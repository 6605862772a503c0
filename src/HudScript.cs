using UnityEngine;

/// <summary>
/// The mission's HUD: escapes and enemies left, the Begin button, and the mission's end.
/// </summary>
public class HudScript : MonoBehaviour
{
    public TextMesh escapesText;
    public TextMesh enemiesLeftText;
    public EnemySpawnManager spawnManager;

    void OnEnable()
    {
        EnemySpawnManager.OnLevelCompleted += OnLevelCompleted;
    }

    void OnDisable()
    {
        EnemySpawnManager.OnLevelCompleted -= OnLevelCompleted;
    }

    void Update()
    {
        updateHUD();
    }

    public void updateHUD()
    {
        escapesText.text = "Escaped " + LMC.g_enemiesEscaped + " / " + LMC.currentLevelData.PABEscapeCount;
        enemiesLeftText.text = "Enemies left " + LMC.g_enemyUnitsRemaining;
    }

    void OnBeginPressed()
    {
        Constants.BeginPressed = true;
        spawnManager.startSpawning();
    }

    // Credits the level's XP and goes back to the menu: the tutorial flow after level 0, else
    // the mission list, with the level-up screen when the level rose.
    void OnLevelCompleted()
    {
        int levelBefore = PreferenceManager.getXP_LEVEL();
        ServerPreference.AddXP(LMC.currentLevelData.xp);
        if (PreferenceManager.getXP_LEVEL() > levelBefore)
            Constants.ShouldShowLevelUp = true;
        if (LMC.currentLevelData.level == 0)
        {
            Constants.isComingFromTutorial = true;
            Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
        }
        else
            Constants.isComingFromGameplay = true;
        Application.LoadLevel("MainMenu");
    }
}
