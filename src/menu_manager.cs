/*
 * Drives the main and level-select menus: Start loads saved progress from PlayerPrefs, marks
 * locked level buttons and may open the level menu directly; LoadLevel checks the unlock rule,
 * saves the chosen level, sets Global.lvl and loads the level1 scene, which both branches use.
 */
using UnityEngine;
using UnityEngine.UI;

public class menu_manager : MonoBehaviour {

	[System.Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;
		public int LevelEnded;
		public int LevelMax;
		public int Score;
	}
	public PlayerData playerInfo;

	public bool ON;
	public GameObject MainMenu;
	public GameObject LevelMenu;
	public Sprite blocked;
	public Sprite[] star;
	public GameObject[] lvlButton;
	public GameObject[] lvlButtonback;
	public GameObject textLoading;

	static int adscount;


	void Start()
	{
		// An ad shows when the counter is odd. It is kept across menu loads, so the first Start
		// shows one and later ones alternate.
		adscount++;
		if (adscount % 2 == 1) {
			GBNHZshow.Instance.ShowNow ();
		}
		HidePanel (LevelMenu);
		// A param_level value of 1 opens the level menu instead of the main menu; resetting it
		// means only the next menu load honours it.
		if (PlayerPrefs.HasKey ("param_level") && PlayerPrefs.GetInt ("param_level") == 1) {
			ShowPanel (LevelMenu);
			HidePanel (MainMenu);
			PlayerPrefs.SetInt ("param_level", 0);
		}
		LoadPlayerData ();
		UpdateStars (lvlButton.Length);
	}


	private void ShowHideTrans(GameObject trans)
	{
		trans.SetActive(ON);
	}

	private void LoadPlayerData()
	{
		// Missing keys keep the serialized inspector values; LevelMax is never read from
		// PlayerPrefs.
		if (PlayerPrefs.HasKey ("LevelCurrent")) { 
			playerInfo.LevelCurrent = PlayerPrefs.GetInt ("LevelCurrent");
		}
		if (PlayerPrefs.HasKey ("LevelEnded")) {
			playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded");
		}
		if (PlayerPrefs.HasKey ("Score")) {
			playerInfo.Score = PlayerPrefs.GetInt ("Score");
		}
	}

	private void SavePlayerData()
	{
		PlayerPrefs.SetInt ("LevelCurrent", playerInfo.LevelCurrent);
		PlayerPrefs.SetInt ("LevelEnded", playerInfo.LevelEnded);
		PlayerPrefs.SetInt ("Score", playerInfo.Score);
		PlayerPrefs.Save ();
	}

	public void ShowPanel(GameObject panelRect)
	{
		panelRect.SetActive (true);
	}

	public void HidePanel(GameObject panelRect)
	{
		panelRect.SetActive (false);
	}


	public void LoadLevel(int levelID)
	{
		// Level 15 skips the unlock check and leaves Global.lvl unchanged.
		if (levelID == 15) {
			playerInfo.LevelCurrent = levelID;
			textLoading.GetComponent<Text>().enabled = true;
			SavePlayerData ();
			Application.LoadLevel ("level1");
		}
		else if (levelID <= playerInfo.LevelEnded + 1 && levelID <= playerInfo.LevelMax) {
			playerInfo.LevelCurrent = levelID;
			SavePlayerData ();
			textLoading.GetComponent<Text>().enabled = true;
			Debug.Log ("Level " + levelID.ToString ()+" loaded");

			// Odd levels get day lighting and even levels night: level 3 gives lvl 0, level 4
			// gives lvl 1.
			if (levelID % 2 == 1) {
				Global.lvl=0;
			} 
			else { 
				Global.lvl=1;
			}
			Application.LoadLevel ("level1");
		}
	}

	private void UpdateStars(int n)
	{
		for (int i = 0; i < n; i++) {
			// With LevelEnded 2 and LevelMax 10, indices 0 to 2 stay readable and 3 onward show
			// the locked backdrop.
			if ((i > (playerInfo.LevelEnded) || playerInfo.LevelMax <= i)){
				lvlButton [i].transform.FindChild ("Text").GetComponent<Text> ().enabled = false;
				lvlButtonback[i].SetActive(true);
			}
		}
	}
}
