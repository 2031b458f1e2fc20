/*
 * While the player overlaps this trigger, the player becomes a child of this object and moves with
 * it; leaving the trigger unparents the player.
 */
using UnityEngine;

public class ChildMaker : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("Player"))
        {
            col.transform.parent = transform;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag.Equals("Player"))
        {
            col.transform.parent = null;
        }
    }
}
