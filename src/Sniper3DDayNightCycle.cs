using UnityEngine;

/// <summary>
/// Sits on a level's EnvironmentPositionLocator and gives the colour of its light.
/// </summary>
public class Sniper3DDayNightCycle : MonoBehaviour
{
    public Color lightColor = Color.white;
}
