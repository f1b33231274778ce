/*
 * Tracks whether this trigger is touching a collider tagged LevelColision and dispatches that flag
 * as text on each trigger enter and exit.
 */
using UnityEngine;


public class ColliderDetector : MonoBehaviour {
	public bool collided;
		
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "LevelColision"){
			collided = true;
		}

        DispatcherSystem.Dispatch("dispatchName", collided.ToString());

	}

	void OnTriggerExit (Collider other) {
		collided = false;
        DispatcherSystem.Dispatch("dispatchName", collided.ToString());
    }
}
