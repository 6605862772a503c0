using UnityEngine;

/// <summary>
/// Scrolls the environment back while enabled.
/// </summary>
public class EnviromentEndless : MonoBehaviour
{
    public float speed = 20f;

    void Update()
    {
        transform.Translate(-Vector3.forward * speed * Time.deltaTime, Space.World);
    }
}
