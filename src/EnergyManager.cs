using System;
using UnityEngine;

/// <summary>
/// Energy for missions: one point comes back every SecondsPerEnergy of real time until it is full.
/// </summary>
public class EnergyManager
{
    public const int MaxEnergy = 5;
    public const float SecondsPerEnergy = 600f;

    public static float EnergyValue
    {
        get
        {
            Regenerate();
            return PlayerPrefs.GetFloat("Energy", MaxEnergy);
        }
    }

    public static float EnergyPercentage
    {
        get { return EnergyValue / MaxEnergy; }
    }

    public static float TimeTillNextEnergy
    {
        get
        {
            Regenerate();
            return SecondsPerEnergy - (float)(DateTime.UtcNow - LastEnergyTime()).TotalSeconds;
        }
    }

    public static bool HasEnoughEnergyToPlay()
    {
        return EnergyValue >= 1;
    }

    public static void UseEnergy()
    {
        PlayerPrefs.SetFloat("Energy", EnergyValue - 1);
    }

    public static void FillEnergy()
    {
        PlayerPrefs.SetFloat("Energy", MaxEnergy);
    }

    static DateTime LastEnergyTime()
    {
        return new DateTime(long.Parse(PlayerPrefs.GetString("EnergyTime", DateTime.UtcNow.Ticks.ToString())), DateTimeKind.Utc);
    }

    // While full the clock waits; once below full, each whole interval since it last ran adds
    // one point.
    static void Regenerate()
    {
        float energy = PlayerPrefs.GetFloat("Energy", MaxEnergy);
        DateTime last = LastEnergyTime();
        int points = (int)((DateTime.UtcNow - last).TotalSeconds / SecondsPerEnergy);
        if (energy >= MaxEnergy)
            last = DateTime.UtcNow;
        else if (points > 0)
        {
            PlayerPrefs.SetFloat("Energy", Math.Min(MaxEnergy, energy + points));
            last = last.AddSeconds(points * SecondsPerEnergy);
        }
        PlayerPrefs.SetString("EnergyTime", last.Ticks.ToString());
    }
}
