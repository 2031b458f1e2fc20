/*
 * When this object enters a trigger tagged "Stopper", it disables the CameraFallow component on
 * its parent, which must have one.
 */
using UnityEngine;



public class StopCamera : MonoBehaviour

{

    void OnTriggerEnter2D(Collider2D col)

    {

        if (col.tag.Equals("Stopper"))

        {
            transform.parent.GetComponent<CameraFallow>().enabled = false;

        }

    }

}
