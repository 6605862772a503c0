/*
 * Spawn entry points: SAD spawns have no exit and stand still, while PAB spawns walk to their
 * exit.
 */
using UnityEngine;

public class EnemyHUMVScript : EnemyScript
{
    public void onHUMVSpawnSAD(EnemyData data)
    {
        onSpawn(data, null);
    }

    public void onHUMVSpawnPAB(EnemyData data, Transform exit)
    {
        onSpawn(data, exit);
    }
}
