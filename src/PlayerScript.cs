using UnityEngine;

/// <summary>
/// The player in a mission; a hit takes the player's health, which is kept between missions.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public void setDamage(int damage)
    {
        HealthManager.HealthValue -= damage;
    }

    public bool isPlayerDead()
    {
        return HealthManager.HealthValue <= 0;
    }
}
