using UnityEngine;
using UnityEngine.UI;

public class Death_player : MonoBehaviour
{
	public Control control;
	public GameObject player;
	private int health;
	public int healthMax;
	// Use this for initialization
	void Start () {
		health = healthMax;
	}
	
	// Update is called once per frame
	void Update () {
		// The cast avoids integer division, which would show 0 until health reaches full.
		control.life_bar.fillAmount = (float)health / healthMax;
		control.life_points.text = health.ToString();
		// health must drop below 0, not just reach it. Destroying this component afterwards stops
		// the check repeating.
		if (health<0 && control.Replay==false && control.Quit==false && control.end_menu.activeSelf==false) {
			player.GetComponent<Renderer> ().enabled = false;
			control.Pause = true;
			Time.timeScale = 0;
			GBNHZshow.Instance.ShowNow ();
			control.end_menu.SetActive (true);
			GameObject fail = GameObject.Find ("Fail");
			fail.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "bot") {
			// RandomRange(1, 10) with ints excludes 10, so each bot hit deals 1 to 9.
			health = health - Random.RandomRange (1, 10);
			Debug.Log (other.name);
		}
	}
}
