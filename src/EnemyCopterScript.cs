/*
 * Spawn entry points: SAD spawns have no exit and stand still, while PAB spawns walk to their
 * exit.
 */
using UnityEngine;

public class EnemyCopterScript : EnemyScript
{
    public void onCopterSpawnSAD(EnemyData data)
    {
        onSpawn(data, null);
    }

    public void onCopterSpawnPAB(EnemyData data, Transform exit)
    {
        onSpawn(data, exit);
    }
}
