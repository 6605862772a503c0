using System;
using System.Collections.Generic;

public class SADLevelManager : LevelManager
{
    // Spawns left per enemy type id.
    int[] spawnsLeft = new int[5];

    public SADLevelManager(LevelData levelData) : base(levelData)
    {
        foreach (EnemyData enemy in levelData.enemies)
            spawnsLeft[enemy.type] += enemy.count;
    }

    public int getTotalEnemies()
    {
        return getCurrentLevelTotalEnemies();
    }

    // A random type with spawns left, using one; 404 once none are left.
    public int generateSADEnemyId()
    {
        List<int> types = new List<int>();
        for (int type = 0; type < spawnsLeft.Length; type++)
            if (spawnsLeft[type] > 0)
                types.Add(type);
        if (types.Count == 0)
            return 404;
        int id = types[UnityEngine.Random.Range(0, types.Count)];
        spawnsLeft[id]--;
        return id;
    }

    // Point-A-to-B never runs out of enemies.
    public int generatePABEnemyId()
    {
        return generateEnemySpawnId();
    }

    public EnemyData getEnemyData(int type)
    {
        return Array.Find(levelData.enemies, e => e.type == type);
    }
}
