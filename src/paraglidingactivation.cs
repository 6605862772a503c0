/*
 * Releases paragliders one by one from this object, enabling and unparenting each with waittime
 * seconds between them, then slows this object's TrainMovement to speed 40.
 */
using UnityEngine;
using System.Collections;

public class paraglidingactivation : MonoBehaviour
{
    public ParaGlidingMovement[] Soldiers;
    public float waittime;
    public bool isStart  = true;
    public bool firsttime = true;
    void Start()
    {
        Constants.BeginPressed = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Because isStart defaults to true, the coroutine starts on the first Update unless the
        // field is changed; firsttime keeps it from starting twice.
        if ( isStart && firsttime)
        {
            StartCoroutine(ParaGlidersActivation());
            firsttime = false;
        }
        else{
            isStart = Constants.BeginPressed;
        }
        
    }

    public IEnumerator ParaGlidersActivation()
    {
        int i = 0;

        while (i < Soldiers.Length)
        {
            Soldiers[i].enabled = true;
            Soldiers[i].gameObject.transform.parent = null;
            // With n soldiers and waittime w, the speed change comes (n + 1) × w seconds after the
            // start.
            yield return new WaitForSeconds(waittime);
            i++;
        }

        yield return new WaitForSeconds(waittime);

        gameObject.GetComponent<TrainMovement>().Speed = 40.0f;
    }
}
