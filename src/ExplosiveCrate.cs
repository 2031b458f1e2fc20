/*
 * When the player touches the crate, it spawns an explosion effect and an invisible collider at
 * the crate's position and rotation, then destroys itself, so the collider stays in its place.
 */
using UnityEngine;

public class ExplosiveCrate : MonoBehaviour
{

    public GameObject explosionParticle;
    public GameObject invisibleCollider;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("Player"))
        {
            Instantiate(explosionParticle, transform.position, transform.rotation);
            Instantiate(invisibleCollider, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

}
