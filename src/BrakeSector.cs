/*
 * Flags an AI car for braking while its speed, converted from metres per second to km/h by 3.6,
 * exceeds maxSpeed. For example, 30 m/s is 108 km/h, which is above 100. Leaving the trigger
 * clears the flag.
 */
using UnityEngine;

public class BrakeSector : MonoBehaviour {

	public float maxSpeed = 100.0f;

	void OnTriggerStay(Collider other) {
		if (other.tag == "carBody") {
			float colSpeed = other.GetComponentInParent<Rigidbody>().velocity.magnitude * 3.6f;
			if (colSpeed > maxSpeed) {
				other.GetComponentInParent<AICarController>().inSector = true;
			} else {
				other.GetComponentInParent<AICarController>().inSector = false;
			}
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "carBody") {
			other.GetComponentInParent<AICarController>().inSector = false;
		}
	}
}
