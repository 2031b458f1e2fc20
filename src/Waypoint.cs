/*
 * Holds a wait time and an outgoing speed per point, for code that reads them.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public float waitSeconds;
    public float speedOut;
}
