/*
 * Spawn entry points: SAD spawns have no exit and stand still, while PAB spawns walk to their
 * exit.
 */
using UnityEngine;

public class EnemyTankScript : EnemyScript
{
    public void onTankSpawnSAD(EnemyData data)
    {
        onSpawn(data, null);
    }

    public void onTankSpawnPAB(EnemyData data, Transform exit)
    {
        onSpawn(data, exit);
    }
}
