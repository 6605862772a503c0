using System;
using System.Linq;
using UnityEngine;

public class LevelManager
{
    protected LevelData levelData;

    public LevelManager(LevelData levelData)
    {
        this.levelData = levelData;
    }

    // A random enemy type that the level has.
    public int generateEnemySpawnId()
    {
        int[] squad = getEnemySquad();
        return squad[UnityEngine.Random.Range(0, squad.Length)];
    }

    // One of each enemy type that the level has.
    public int[] getEnemySquad()
    {
        return levelData.enemies.Where(e => e.count > 0).Select(e => e.type).ToArray();
    }

    public int getCurrentLevelTotalEnemies()
    {
        return levelData.enemies.Sum(e => e.count);
    }
}
