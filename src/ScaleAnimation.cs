using System;
using UnityEngine;

/// <summary>
/// Pulses the object's scale while enabled.
/// </summary>
public class ScaleAnimation : MonoBehaviour
{
    public float speed = 4f;
    public float amount = 0.1f;

    void Update()
    {
        float scale = 1 + (float)Math.Sin(Time.time * speed) * amount;
        transform.localScale = new Vector3(scale, scale, 1);
    }
}
