/*
 * Ends a mission when a collider tagged Player_red_car enters this trigger: it pauses play, shows
 * the win menu, awards three stars and 500 score, and saves progress under the PlayerPrefs keys
 * menu_manager reads.
 */
using UnityEngine;

public class end_mission2 : MonoBehaviour {
	private Game_Manager game_manager;

	void OnTriggerEnter (Collider other) {	
		if (other.tag == "Player_red_car") {
			game_manager = FindObjectOfType (typeof(Game_Manager)) as Game_Manager;
			Control control = FindObjectOfType (typeof(Control)) as Control;

			GameObject Win = GameObject.Find ("Win");
			Win.GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);
			control.Pause = true;
			Time.timeScale = 0;
			control.win_menu.SetActive (true);

			game_manager.playerInfo.Star = 3;
			Debug.Log ("Win " + game_manager.playerInfo.Star.ToString () + " stars");
			// LevelEnded only ever rises, so replaying an earlier level keeps later levels
			// unlocked.
			if (game_manager.playerInfo.LevelCurrent > game_manager.playerInfo.LevelEnded) {
				game_manager.playerInfo.LevelEnded = game_manager.playerInfo.LevelCurrent;
			}

			game_manager.playerInfo.Score += 500;

			PlayerPrefs.SetInt ("LevelCurrent", game_manager.playerInfo.LevelCurrent);
			PlayerPrefs.SetInt ("LevelEnded", game_manager.playerInfo.LevelEnded);
			PlayerPrefs.SetInt ("Score", game_manager.playerInfo.Score);
			PlayerPrefs.Save ();

			GBNHZshow.Instance.ShowNow ();
		}
	}
}
