/*
 * Walks the object around the points array in an endless loop, facing its current target and
 * moving at most time units per frame, while holding the Animator's State parameter at 1.
 */
using UnityEngine;
using System.Collections;

public class civillianPetrolling : MonoBehaviour
{
    public Transform[] points;
    private int currentIndex;
    private bool isFired;
    public Animator Anim;
    public float time = 0.1f;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LerpRoutine());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator LerpRoutine()
    {
        while (true)
        {
            Anim.SetInteger("State", 1);
            // Once the object is within 0.1 units of the target, the next point becomes the
            // target.
            if (Vector3.Distance(transform.position, points[currentIndex].position) < 0.1f)
            {
                currentIndex = GetNextPoint();    
            }
            
            transform.position = Vector3.MoveTowards(transform.position, points[currentIndex].position, time);
            transform.LookAt(points[currentIndex].position);
            yield return new WaitForEndOfFrame();
        }
    }

    int GetNextPoint()
    {
        // The modulo wraps the index: with 3 points, index 2 goes back to 0. The assignment also
        // updates currentIndex itself.
        return currentIndex = (currentIndex + 1) % points.Length;
    }
}
