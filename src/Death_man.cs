/*
 * When an object named Car_player1 or collider enters the trigger, spawns a man or woman blood
 * effect 0.8 units above this object. It then sets ai_Man.res_Man.man[ai_Man.i] to 0 and destroys
 * man.
 */
using UnityEngine;

public class Death_man : MonoBehaviour {
	public Ai_Man ai_Man;
	public GameObject man;
	public bool woman;

	void OnTriggerEnter(Collider other){
		if (other.name == "Car_player1" | other.name == "collider") {
			if (woman) {
				GameObject flash_man = (GameObject)Instantiate (Resources.Load ("Blood_woman", typeof(GameObject)));
				flash_man.transform.position = new Vector3 (transform.position.x, transform.position.y + 0.8f, transform.position.z);
			} else {
				GameObject flash_man = (GameObject)Instantiate (Resources.Load ("Blood_man", typeof(GameObject)));
				flash_man.transform.position = new Vector3 (transform.position.x, transform.position.y + 0.8f, transform.position.z);
			}
			ai_Man.res_Man.man [ai_Man.i] = 0;
			Destroy (man);
		}
	}
}
