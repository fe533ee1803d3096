using UnityEngine;

/// <summary>
/// Level progress that Control, the timers and the end zone read and write. It starts from the
/// keys that menu_manager saves, so the HUD shows the saved score and a replay knows the level.
/// </summary>
public class Game_Manager : MonoBehaviour
{
	[System.Serializable]
	public struct LvlOpen
	{
		public int LevelCurrent;
		public int LevelEnded;
		public int Score;
		public int Star;
	}
	public LvlOpen playerInfo;

	void Awake()
	{
		playerInfo.LevelCurrent = PlayerPrefs.GetInt ("LevelCurrent", 0);
		playerInfo.LevelEnded = PlayerPrefs.GetInt ("LevelEnded", 0);
		playerInfo.Score = PlayerPrefs.GetInt ("Score", 0);
	}
}
