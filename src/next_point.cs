/*
 * Hides this waypoint and activates next_WP when a Player-tagged collider enters.
 */
using UnityEngine;

public class next_point : MonoBehaviour {
	public GameObject next_WP;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			gameObject.SetActive (false);
			next_WP.SetActive (true);
		}
	}
}
