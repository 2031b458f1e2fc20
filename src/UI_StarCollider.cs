/*
 * Raises the matching StaticVariables.starTrigger flag for any collider tagged Star0, Star1 or
 * Star2 that enters this trigger. Star handles the flag and clears it.
 */
using UnityEngine;



public class UI_StarCollider : MonoBehaviour

{

    void OnTriggerEnter2D(Collider2D col)

    {

        if (col.tag.Equals("Star0"))

        {

            StaticVariables.starTrigger0 = true;

        }

        if (col.tag.Equals("Star1"))

        {

            StaticVariables.starTrigger1 = true;

        }

        if (col.tag.Equals("Star2"))

        {

            StaticVariables.starTrigger2 = true;

        }

    }

}
