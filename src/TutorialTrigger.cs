/*
 * When an object tagged "Player" enters, marks the current tutorial action as done and saves the
 * player's position as the respawn point. The player needs a T_Character component.
 */
using UnityEngine;



public class TutorialTrigger : MonoBehaviour

{

    void OnTriggerEnter2D(Collider2D col)

    {

        if (col.tag.Equals("Player"))

        {

            col.GetComponent<T_Character>().actionPerformed = true;

            col.GetComponent<T_Character>().setPosition();

        }

    }

}
