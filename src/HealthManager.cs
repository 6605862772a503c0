/*
 * Health is stored under "Health" and reads as 100 when unset.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's health, kept between missions.
/// </summary>
public class HealthManager
{
    public const int MaxHealth = 100;

    public static float HealthValue
    {
        get { return PlayerPrefs.GetFloat("Health", MaxHealth); }
        // Negative results are clamped to 0, so a hit of 999999 leaves 0. Values above MaxHealth
        // are not reduced.
        set { PlayerPrefs.SetFloat("Health", Math.Max(0, value)); }
    }

    public static float HealthPercentage
    {
        get { return HealthValue / MaxHealth; }
    }

    public static void FillHealth()
    {
        HealthValue = MaxHealth;
    }
}
