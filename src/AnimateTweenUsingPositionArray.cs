using System;
using UnityEngine;

/// <summary>
/// Moves a screen between stored local positions: index 0 shows it and index 1 hides it.
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
    public Vector3[] positions;
    public float tweenTime = 0.3f;

    public void MoveToPostion(int index, bool deactivateOnArrival, float delay, Action onArrival = null)
    {
        LeanTween.moveLocal(gameObject, positions[index], tweenTime).setDelay(delay).setOnComplete(delegate ()
        {
            if (deactivateOnArrival)
                gameObject.SetActive(false);
            if (onArrival != null)
                onArrival();
        });
    }
}
