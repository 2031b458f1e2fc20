/*
 * Moves this object back and forth between the first two waypoints. It eases toward the current
 * one and switches target once within 0.1 units. CheckAIStatus repeats Move forever; each Move
 * takes one step and then waits delaytime, so the position changes once per delay rather than
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Orks : MonoBehaviour
{

    [Space(4)]
    public float delaytime;
    public List<Transform> waypoints;

    private WaitForSeconds delay;
    private int waypointNo = 0;

    // Use this for initialization
    void Start()
    {
        // The wait is cached once, so changing delaytime after Start has no effect.
        delay = new WaitForSeconds(delaytime);
        waypointNo = 0;
        StartCoroutine(CheckAIStatus());
    }

    IEnumerator CheckAIStatus()
    {
        while (true)
        {
            // Yielding the started coroutine waits for Move to finish, including its delay, before
            // the next step.
            yield return StartCoroutine(Move());
        }
    }

    IEnumerator Move()
    {
        if (waypointNo == 0)
        {
            // Each step only closes part of the remaining gap, so arrival is judged within a small
            // distance.
            transform.position = Vector3.Lerp(transform.position, waypoints[0].position, 0.3f * Time.deltaTime);
            if ((transform.position - waypoints[0].position).magnitude < 0.1f)
            {
                waypointNo = 1;
            }
        }

        else if (waypointNo == 1)
        {
            // The Lerp factor uses the deltaTime of the current frame, not the delay: at 60 fps
            // each step closes only 0.5% of the gap, so a long delaytime makes travel very slow.
            // The list needs at least two entries.
            transform.position = Vector3.Lerp(transform.position, waypoints[1].position, 0.3f * Time.deltaTime);
            if ((transform.position - waypoints[1].position).magnitude < 0.1f)
            {
                waypointNo = 0;
            }
        }

        yield return delay;
    }

}
