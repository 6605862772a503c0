using System;
using UnityEngine;

/// <summary>
/// Base of the enemies. In Point-A-to-B an enemy walks to its exit and escapes there; a shot that
/// ends its health kills it. Either way it leaves: it goes back to its pool.
/// </summary>
public class EnemyScript : MonoBehaviour
{
    public static event Action OnEnemyExit;
    public static event Action OnEnemyKilled;

    public int health;
    public float speed;
    protected Transform exitPoint;

    protected void onSpawn(EnemyData data, Transform exit)
    {
        health = data.health;
        speed = data.speed;
        exitPoint = exit;
    }

    void Update()
    {
        if (exitPoint == null || Methods.isPaused())
            return;
        transform.position = Vector3.MoveTowards(transform.position, exitPoint.position, speed * Time.deltaTime);
        if (transform.position == exitPoint.position)
        {
            if (OnEnemyExit != null)
                OnEnemyExit();
            leave();
        }
    }

    public void setDamage(int damage)
    {
        if (health <= 0)
            return;
        health -= damage;
        if (health > 0)
            return;
        LMC.g_enemyUnitsRemaining--;
        onDeath();
        if (OnEnemyKilled != null)
            OnEnemyKilled();
        leave();
    }

    protected virtual void onDeath()
    {
    }

    void leave()
    {
        if (exitPoint != null)
            LMC.totalEnemyUnitsInScene--;
        exitPoint = null;
        this.Recycle();
    }
}
