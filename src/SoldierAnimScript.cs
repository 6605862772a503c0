/*
 * Drives a soldier's Animator through its integer "Anim" parameter, starting in the run state and
 * remembering the last state set so that a death can match the soldier's pose.
 */
using UnityEngine;

public class SoldierAnimScript : MonoBehaviour
{
    public const int A_RUN = 0;
    public const int A_IDLE = 1;
    public const int A_FIRE_POSE = 2;
    public const int A_FIRE = 3;
    public const int A_SITIDLE = 4;
    public const int A_DEATHSTANDING = 10;
    public const int A_DEATHSITTING = 11;
    protected Animator animator;
    protected int lastAnimState;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        animator.SetInteger("Anim", A_RUN);
    }
    public void setAnimState(int state){
        // A sitting death that follows running plays the standing death instead, so state 11 sent
        // after 0 reaches the Animator as 10.
        if(state == A_DEATHSITTING && lastAnimState == A_RUN){
            state = A_DEATHSTANDING;
        }
        animator.SetInteger("Anim", state);
        lastAnimState = state;
    }
    void OnEnable()
    {
        // Re-enabling resets the remembered state to running, matching what Start sets.
        lastAnimState = A_RUN;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
