/*
 * Soldier enemy. A SAD spawn gets no exit and stays in place, and a PAB spawn walks to its exit.
 * Step sounds play only while sound is on, and death plays the sitting death animation when a
 * SoldierAnimScript is present.
 */
using UnityEngine;

public class EnemySoldierScript : EnemyScript
{
    public void playStepSound()
    {
        Methods.playSound(GetComponent<AudioSource>());
    }

    public void onSoldierSpawnSAD(EnemyData data)
    {
        onSpawn(data, null);
    }

    public void onSoldierSpawnPAB(EnemyData data, Transform exit)
    {
        onSpawn(data, exit);
    }

    protected override void onDeath()
    {
        SoldierAnimScript anim = GetComponent<SoldierAnimScript>();
        if (anim != null)
            anim.setAnimState(SoldierAnimScript.A_DEATHSITTING);
    }
}
