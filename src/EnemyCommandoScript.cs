/*
 * Spawn entry points: SAD spawns have no exit and stand still, while PAB spawns walk to their
 * exit.
 */
using UnityEngine;

public class EnemyCommandoScript : EnemyScript
{
    public void onRocketSpawnSAD(EnemyData data)
    {
        onSpawn(data, null);
    }

    public void onRocketSpawnPAB(EnemyData data, Transform exit)
    {
        onSpawn(data, exit);
    }
}
