/*
 * Activates each listed car within 100 units of this object and deactivates those farther away,
 * rechecking every frame.
 */
using UnityEngine;

public class Hide_car : MonoBehaviour
{
	public GameObject [] car;
	void Update () {
		for (int i = 0; i < car.Length; i++) {
			Vector3 vector=car[i].transform.position - transform.position;
			float dis = vector.magnitude;
			if (dis < 100) {
				if (car [i].activeSelf == false) {
					car [i].SetActive (true);
				}
			} else {
				if (car [i].activeSelf == true) {
					car [i].SetActive (false);
				}
			}
		}
	}
}
