/*
 * Detaches any object tagged "Player" that collides with this one from its parent, leaving it at
 * the scene root.
 */
using UnityEngine;



public class UnChilder : MonoBehaviour

{

    // Use this for initialization

    void Start()

    {



    }



    void OnCollisionEnter2D(Collision2D col)

    {

        if (col.gameObject.tag.Equals("Player"))

            col.transform.parent = null;

    }

}
