using UnityEngine;

public class Sniper3DEnemyHandler : MonoBehaviour
{
    // The paragliding level is lost: the player dies and gameplay ends.
    public void ParaGlidingLevelDeath()
    {
        FindObjectOfType<PlayerScript>().setDamage(999999);
        LMC.gameplayOver = true;
    }
}
