/*
 * Flags enemies, found by the Enemy component on the collider's rigidbody, as they cross the
 * zone's trigger boundary: entering marks them off-screen, and leaving puts them in play.
 */
using UnityEngine;

public class EnemySafeZone : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    
	}

    void OnTriggerExit2D(Collider2D collider)
    {
        // Colliders without a rigidbody, or whose body has no Enemy, are ignored.
        if (collider.attachedRigidbody != null)
        {
            var enemy = collider.attachedRigidbody.GetComponent<Enemy>();

            if (enemy != null)
            {
                enemy.SetActiveInPlay();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.attachedRigidbody != null)
        {
            var enemy = collider.attachedRigidbody.GetComponent<Enemy>();

            if (enemy != null)
            {
                enemy.SetOffScreen();
            }
        }
    }
}
