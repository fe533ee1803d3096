/*
 * Counts down five minutes while control.by_auto_btn is active and shows the time as minutes and
 * seconds; at zero it pauses play, shows the win menu with three stars and saves level progress
 * without changing Score.
 */
using UnityEngine;
using UnityEngine.UI;

public class timerlvl8 : MonoBehaviour {

	private Game_Manager game_manager;
	private Control control;
	public GameObject timer,Tsprite;
	private Text text;
	float i = 300f;
	bool updateon=true;



	void Start(){
		Tsprite.SetActive (true);
		game_manager =  FindObjectOfType(typeof(Game_Manager)) as Game_Manager;
		control = FindObjectOfType(typeof(Control)) as Control;
		text = timer.GetComponent<Text>();
	}

	void Update(){
		if (control.by_auto_btn.activeSelf) {
			i-=Time.deltaTime;
			int min = (int)(i/60);
			// Pads seconds below ten with a zero: 125.7 seconds gives min 2 and seconds 5, shown
			// as 2:05.
			if ((int)(i - min*60) >= 10) {
				text.text = "Time: " + min + ":" + (int)(i - min * 60);
			}
			else{
				text.text = "Time: " + min + ":0" + (int)(i - min * 60);
			}
			// updateon lets the win block run once, since the text keeps updating after zero.
			if (updateon && i<=0) {
				updateon = false;
				Tsprite.SetActive (false);
				control.Pause = true;
				Time.timeScale = 0;
				control.win_menu.SetActive (true);
				GameObject Win = GameObject.Find ("Win");
				Win.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
				game_manager.playerInfo.Star = 3;
				Debug.Log ("Win " + game_manager.playerInfo.Star.ToString () + " stars");
				if (game_manager.playerInfo.LevelCurrent > game_manager.playerInfo.LevelEnded) {
					game_manager.playerInfo.LevelEnded = game_manager.playerInfo.LevelCurrent;
				}
				PlayerPrefs.SetInt ("LevelCurrent", game_manager.playerInfo.LevelCurrent);
				PlayerPrefs.SetInt ("LevelEnded", game_manager.playerInfo.LevelEnded);
				PlayerPrefs.Save ();
				GBNHZshow.Instance.ShowNow ();
			}
		}
	}
}
