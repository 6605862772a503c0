/*
 * Moves the object in world space along one axis chosen by SelectedDirection, at Speed units per
 * second, from a coroutine that loops once per frame for the object's lifetime. Movement waits
 * until the shared Constants.BeginPressed flag, cleared in Start, is copied into isStart, and
 * pauses while Constants.KillShotActive is set. Other scripts may change Speed, and ReverseSpeed
 * swaps only the forward and backward directions.
 */
using UnityEngine;
using System.Collections;

public class TrainMovement : MonoBehaviour
{
    public enum Direction{
        Default,
        Forward,
        Backword,
        Up,
        Down,
        Right,
        Left
    }

    public bool isStart; 
    public float Speed = 100.0f;
    
    public Direction SelectedDirection = Direction.Down;
    // Use this for initialization
    void Start()
    {
        // Start clears the shared flag, so a press made before this object starts does not begin
        // movement.
        Constants.BeginPressed = false;
        StartCoroutine(MovementRoutine());
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    IEnumerator MovementRoutine()
    {
        while (true){
            // When either check fails, isStart is re-read from BeginPressed, so during a kill shot
            // it follows that flag too.
            if(isStart && !Constants.KillShotActive)
            {
                // Each frame moves Speed times Time.deltaTime; at Speed 100 and a 0.02 s frame
                // that is 2 units. Default moves down, the same as Down.
                if (SelectedDirection == Direction.Forward)
                {
                    //Forward
                    transform.Translate(Vector3.forward * Speed * Time.deltaTime, Space.World);
                }
                else if (SelectedDirection == Direction.Backword)
                {
                    //Backward
                    transform.Translate(-Vector3.forward * Speed * Time.deltaTime, Space.World);
                }
                else if (SelectedDirection == Direction.Up)
                {
                    //Up
                    transform.Translate(Vector3.up * Speed * Time.deltaTime, Space.World);
                }
                else if (SelectedDirection == Direction.Down)
                {
                    //Down
                    transform.Translate(-Vector3.up * Speed * Time.deltaTime, Space.World);
                }
                else if (SelectedDirection == Direction.Right)
                {
                    //Right
                    transform.Translate(Vector3.right * Speed * Time.deltaTime, Space.World);   
                }
                else if (SelectedDirection == Direction.Left)
                {
                    //Left
                    transform.Translate(-Vector3.right * Speed * Time.deltaTime, Space.World);   
                }
                else
                {
                    //Initial Down
                    transform.Translate(-Vector3.up * Speed * Time.deltaTime, Space.World);
                }
            }
            else
            {
                isStart = Constants.BeginPressed;
            }

            // WaitForEndOfFrame resumes the loop once per rendered frame.
            yield return new WaitForEndOfFrame();
        }
            
    }

    //Call this function to reverse Train Direction
    public void ReverseSpeed()
    {
        // Up, Down, Right, Left and Default are left unchanged.
        if (SelectedDirection == Direction.Forward)
        {
            SelectedDirection = Direction.Backword;
        }
        else if (SelectedDirection == Direction.Backword)
        {
            SelectedDirection = Direction.Forward;
        }
    }
}
