using UnityEngine;

/// <summary>
/// Glides its soldier down to the ground while enabled.
/// </summary>
public class ParaGlidingMovement : MonoBehaviour
{
    public float speed = 5f;

    void Update()
    {
        if (transform.position.y > 0)
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, 0, transform.position.z), speed * Time.deltaTime);
    }
}
