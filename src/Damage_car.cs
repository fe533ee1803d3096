/*
 * Tracks a car's health. It updates Control's life bar only while control.name_car equals
 * cameras.name_car, and when health falls below zero it pauses the game, opens end_menu and moves
 * Busted to the centre.
 */
using UnityEngine;

public class Damage_car : MonoBehaviour
{
	public float health;
	public float healthMax;
	public Control control;
	public Cameras cameras;

	public AudioClip hit;
	public AudioSource damage_audio;
	// Use this for initialization
	void Start () {
		health = healthMax;
	}
	
	// Update is called once per frame
	void Update () {
		if (control.name_car == cameras.name_car) {
			control.life_bar.fillAmount = health / healthMax;
			control.life_points.text = ((int)health).ToString ();
			// The end_menu check stops the losing sequence from repeating on later frames.
			if (health < 0 && control.Replay == false && control.Quit == false && control.end_menu.activeSelf == false) {
				GBNHZshow.Instance.ShowNow ();
				control.Pause = true;
				Time.timeScale = 0;
				control.end_menu.SetActive (true);
				GameObject busted = GameObject.Find ("Busted");
				busted.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);

			}
		}
	}
	void OnCollisionStay(Collision other){
		if (other.gameObject.name == "Water") {
			Debug.Log ("ВОДА");
			// Health is set to exactly 0, which the Update check (health below 0) does not catch,
			// so the end menu is opened here directly.
			health = 0;
			GameObject flash = (GameObject)Instantiate(Resources.Load("Explosion", typeof(GameObject)));
			flash.transform.position = transform.position;
			control.Pause = true;
			Time.timeScale = 0;
			control.end_menu.SetActive (true);
		}
		if (other.gameObject.tag == "bot") {
			// Drains 0.15 on every physics step spent in contact with a bot-tagged object.
			health = health - 0.15f;
		}
	}
}
