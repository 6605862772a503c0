using UnityEngine;

/// <summary>
/// Sits in LoadingScene and loads the scene named by Target.
/// </summary>
public class SwitchScreenScript : MonoBehaviour
{
    public static string Target;

    void Start()
    {
        Application.LoadLevel(Target);
    }
}
