using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {
    Game_Manager game_manager;

    public GameObject timer;
    public GameObject Tsprite;
    Control control;
    Text text;
    float i = 65;
    private bool updateon = true;

    /// <summary>
    /// Sets the level time limit to 65 seconds, 80 above level 3 and 90 above level 8; level 9
    /// passes both checks and gets 90.
    /// </summary>
    void Start () {
        Tsprite.SetActive(true);
        game_manager = FindObjectOfType<Game_Manager>();
        if (game_manager.playerInfo.LevelCurrent > 3) i = 80;
        if (game_manager.playerInfo.LevelCurrent > 8) i = 90;
        control = FindObjectOfType<Control>();
        text=timer.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // The clock runs only while the by_auto_btn object is active.
        if (control.by_auto_btn.activeSelf)
        {
            i -= Time.deltaTime;
            text.text = "Time: " + (int)i;
            // updateon makes the failure sequence run once; after timeScale drops to 0, deltaTime
            // is 0 and i stops falling.
            if (updateon) {
                if (i <= 0)
                {
                    updateon = false;
                    Tsprite.SetActive(false);
                    control.Pause = true;
                    Time.timeScale = 0;
                    control.end_menu.SetActive(true);
                    GameObject fail;
                    fail = GameObject.Find("Fail");
                    RectTransform rt = fail.GetComponent<RectTransform>();
                    // The panel named "Fail" is moved to its parent's centre to show it.
                    rt.localPosition = new Vector3(0f, 0f, 0f);
                    game_manager.playerInfo.Star = 0;
                    Debug.Log("Win " + game_manager.playerInfo.Star.ToString() + " stars");
                    GBNHZshow.Instance.ShowNow();
                }
            }
        }
    }
}
