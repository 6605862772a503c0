using UnityEngine;

public class TweenMovement : MonoBehaviour
{
    public float TweenTime;
    public bool isStart;
    public bool Firsttime;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Firsttime must be true initially, or the tween never starts.
        if(isStart && Firsttime)
        {
            Firsttime = false;
            // Tweens local Z to a fixed target over TweenTime seconds, once.
            LeanTween.moveLocalZ(gameObject, -4127.03f, TweenTime);
        }
        else if(Firsttime)
        {
            isStart = Constants.BeginPressed;
        }
    }
}
