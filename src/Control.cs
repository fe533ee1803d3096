/*
 * Runs the level's touch interface for a character who can either walk or drive a car. On each
 * unpaused frame, Update resets accel, brake and move, then raycasts every live touch through
 * GUICam to set them again. It then acts on the button name held in UI.button when UI.butt is 1.
 * Whether the player is in the car is held only by by_auto_btn.activeSelf: getting in hides Player
 * and parents player_detected to car_transform, and getting out reverses this. Pausing sets
 * Time.timeScale to 0; replay and exit start screenFader, and the scene loads once the fader
 * reports InEnd. The public Btn methods repeat the same branches so they can be called directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control : MonoBehaviour
{
	/// <summary>
	/// Clip played through this object's AudioSource on each handled button press.
	/// </summary>
	public AudioClip Butt;
	public Camera GUICam;
	public string name_car;
	/// <summary>
	/// Index into View of the current camera target: values 0 to 4 are used in the car and 5 to 6
	/// on foot.
	/// </summary>
	public int cam;
	public GameObject camera;
	/// <summary>
	/// Must hold at least seven entries, because indices 0 through 6 are read.
	/// </summary>
	public GameObject[] View;
	public GameObject Player;
	/// <summary>
	/// Follows whatever is being controlled: it is parented under car_transform on entry and under
	/// Player on exit.
	/// </summary>
	public GameObject player_detected;
	public Transform car_transform;
	public GameObject lightP;
	public GameObject car_body;
	public GameObject car_salon;
    public GameObject ScoreText;
	public GameObject end_menu;
	public GameObject win_menu;
	public GameObject pause_menu;
	/// <summary>
	/// Pause chooses which half of Update runs; Quit and Replay record which scene to load once the
	/// fade ends. Damage_car also reads these flags.
	/// </summary>
	public bool Pause;
	public bool Quit;
	public bool Replay;
	public ScreenFader screenFader;
	/// <summary>
	/// True only when a touch hit move_btn in this frame's Update; LateUpdate recenters the
	/// joystick while it is false.
	/// </summary>
	bool move;
	Vector2 xy_move_gui;
	public GameObject joystick;
	/// <summary>
	/// Joystick offset, with each axis clamped to the range -0.75 to 0.75.
	/// </summary>
	public Vector2 xy_move;
	/// <summary>
	/// Reset to 0 on every unpaused frame, set to Add_accel while the gas button is touched, and
	/// scaled by -0.25 in reverse.
	/// </summary>
	public float accel;
	public float Add_accel = 0.1f;
	public bool brake;
	public GameObject by_auto_btn;
	public GameObject move_btn;
	/// <summary>
	/// Reverse counts as engaged whenever kppR_btn is active.
	/// </summary>
	public GameObject kppD_btn;
	public GameObject kppR_btn;
	public GameObject ugon;
	public Image life_bar;
	public Text life_points;

	/// <summary>
	/// Gaz, Tormoz and startPos are looked up by object name in Start, so the scene needs objects
	/// named start, gaz_btn and tormoz_btn.
	/// </summary>
	private Transform startPos;
	RCCUIController Gaz;
	RCCUIController Tormoz;
	public Cam my_camera;

	public AudioClip[] radio;
	/// <summary>
	/// Index of the clip to play on the next switch-on; it advances on every toggle, including
	/// switching off.
	/// </summary>
	public int i_radio;
	public AudioSource radio_source;
	bool start;
	bool radiob;

	/// <summary>
	/// Counts PauseBtn calls; every second call triggers GBNHZshow.Instance.ShowNow.
	/// </summary>
	int adscount = 0;

	void Start()
	{
		start = true;
		// Shows the score from Game_Manager once; from then on Update overwrites the text every
		// frame with the PlayerPrefs value Score.
		ScoreText.GetComponent<Text>().text = GetComponent<Game_Manager> ().playerInfo.Score.ToString();
		startPos = GameObject.Find("start").transform;
		Gaz = GameObject.Find("gaz_btn").GetComponent<RCCUIController>();
		Tormoz = GameObject.Find("tormoz_btn").GetComponent<RCCUIController>();
		// Moves the player to the start marker's x and z while keeping the player's own height.
		Player.transform.position = new Vector3(startPos.position.x, Player.transform.position.y, startPos.position.z);
		i_radio = 0;
		ugon.SetActive (false);
		cam = 0;
		// The level begins on foot, with View[5] as the target and Switch set.
		my_camera.target = View [5].transform;
		my_camera.Switch = true;
		camera.transform.localPosition = Vector3.zero;
		camera.transform.localEulerAngles = Vector3.zero;
		Quit = false;
		Replay = false;
		Pause = false;
		end_menu.SetActive (false);
		pause_menu.SetActive (false);
		by_auto_btn.SetActive (false);
		kppD_btn.SetActive (false);
		kppR_btn.SetActive (false);
		// Removes any leftover Music_intro object, if one exists.
		GameObject go = GameObject.Find("Music_intro");
		if(go != null){
			Destroy(go);
		}

	}

	void LateUpdate()
	{
		UI.ButtonPick(GUICam,1);
		// LateUpdate runs after Update, so move already reflects this frame's touches; with no
		// touch on move_btn, the knob snaps to centre and xy_move is zeroed.
		if (!move)
		{
				joystick.transform.localPosition = new Vector3(0, 0, joystick.transform.localPosition.z);
				xy_move = new Vector2(0, 0);	
		}
	}

	void Update()
	{

		UI.ButtonPick(GUICam,0);
		ScoreText.GetComponent<Text>().text = PlayerPrefs.GetInt("Score", 0).ToString();
		if (!Pause) {
			
			// Inputs are cleared every frame, so each one holds only while a touch stays on its
			// button.
			accel = 0;
			brake = false;
            move = false;
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase != TouchPhase.Canceled && touch.phase != TouchPhase.Ended)
                {
                    RaycastHit hit;
                    Ray ray = GUICam.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, -100));

                    // Touches whose ray hits no collider are skipped.
                    if (!Physics.Raycast(ray, out hit))
                    {
                        continue;
                    }

                    if (hit.collider.name == "move_btn")
                    {
                        // The raw offset is x minus 5 and y plus 2. A hit at (6.5, -2.3) gives
                        // (1.5, -0.3): xy_move becomes (0.75, -0.3), but the knob is drawn at the
                        // unclamped (1.5, -0.3).
                        xy_move = new Vector2(Mathf.Clamp(hit.point.x - 5, -0.75f, 0.75f), Mathf.Clamp(hit.point.y + 2, -0.75f, 0.75f));
                        xy_move_gui = new Vector2(hit.point.x - 5, hit.point.y + 2);
                        joystick.transform.localPosition = new Vector3(xy_move_gui.x, xy_move_gui.y, joystick.transform.localPosition.z);
                        move = true;
                    }
                    // These checks are independent, so two fingers can set accel and brake in the
                    // same frame.
                    if (hit.collider.name == "gaz_btn")
                    {
                        accel = Add_accel;
                    }
                    if (hit.collider.name == "tormoz_btn")
                    {
                        brake = true;
                    }
                    
                }


            }
			// This gas and brake state comes from UI.button rather than from the touch raycast
			// above.
			if (UI.button == "gaz_btn") {
				Gaz.pressing = true;
			}
			if (UI.button == "tormoz_btn") {
				Tormoz.pressing = true;
			}
			// An active by_auto_btn means the player is currently in the car.
			if (by_auto_btn.activeSelf) {
				// Keeps player_detected horizontally centred on the car and unrotated on every
				// frame.
				player_detected.transform.localPosition = new Vector3 (0.0f, player_detected.transform.localPosition.y, 0.0f);
				player_detected.transform.localEulerAngles = Vector3.zero;
				// Leaves the car by the ugon_btn name; unlike the ugon branch below, this path
				// does not touch RCCCarControllerV2 or lightP.
				if (UI.button == "ugon_btn" && UI.butt == 1) {

					Debug.LogError ("Нажали");
					GetComponent<AudioSource>().PlayOneShot(Butt);
					// Clearing UI.button and UI.butt stops the later checks in this frame from
					// handling the same press again.
					UI.button = null;
					UI.butt = 0;
					move_btn.SetActive (true);
					Player.SetActive (true);
					my_camera.target = View [5].transform;
					my_camera.Switch = true;
					camera.transform.localPosition = Vector3.zero;
					camera.transform.localEulerAngles = Vector3.zero;

					// Parenting, setting the local offset (2, -0.5, 0) and then unparenting places
					// Player at that offset from the car in world space and leaves it there.
					Player.transform.parent = car_transform;
					Player.transform.localPosition = new Vector3 (2, -0.5f, 0);
					Player.transform.parent = null;

					player_detected.transform.parent = Player.transform;
					player_detected.transform.localPosition = Vector3.zero;
					player_detected.transform.localEulerAngles = Vector3.zero;
					by_auto_btn.SetActive (false);
					radio_source.Stop ();
					radiob = false;
					car_body.GetComponent<MeshRenderer> ().enabled = true;
					car_salon.SetActive (false);
					// Setting cam to 6 makes the next camera press wrap to 5.
					cam = 6;
				}
				if (UI.button == "ugon" && UI.butt == 1) {
					
					Debug.LogError ("Нажали");
					GetComponent<AudioSource>().PlayOneShot(Butt);
					UI.button = null;
					UI.butt = 0;
					move_btn.SetActive (true);
					Player.SetActive (true);
					my_camera.target = View [5].transform;
					my_camera.Switch = true;
					camera.transform.localPosition = Vector3.zero;
					camera.transform.localEulerAngles = Vector3.zero;
					Player.transform.parent = car_transform;
					Player.transform.localPosition = new Vector3 (2, -0.5f, 0);
					// This exit path also turns off the car's controller and its light.
					car_transform.GetComponent<RCCCarControllerV2> ().enabled = false;
					if (lightP != null) {
						lightP.SetActive(false);
					}
					Player.transform.parent = null;

					player_detected.transform.parent = Player.transform;
					player_detected.transform.localPosition = Vector3.zero;
					player_detected.transform.localEulerAngles = Vector3.zero;
					by_auto_btn.SetActive (false);
					radio_source.Stop ();
					radiob = false;
					car_body.GetComponent<MeshRenderer> ().enabled = true;
					car_salon.SetActive (false);
					cam = 6;
				}
					
				// Tapping one gear button hides it and shows the other, which switches between
				// drive and reverse.
				if (UI.button == "kppD_btn") {
					if (UI.butt == 1) {
						GetComponent<AudioSource>().PlayOneShot(Butt);
						UI.button = null;
						UI.butt = 0;
						kppD_btn.SetActive (false);
						kppR_btn.SetActive (true);
					}
				} else
				if (UI.button == "kppR_btn") {
					if (UI.butt == 1) {
						GetComponent<AudioSource>().PlayOneShot(Butt);
						UI.button = null;
						UI.butt = 0;
						kppD_btn.SetActive (true);
						kppR_btn.SetActive (false);
					}
				}

				// Cycles the in-car views. For example, cam 4 becomes 5 and wraps to 0. At cam 0
				// the body mesh is hidden and car_salon is shown; only cam 3 sets Switch.
				if (UI.button == "camera_btn") {
					if (UI.butt == 1) {
						GetComponent<AudioSource>().PlayOneShot(Butt);
						UI.button = null;
						UI.butt = 0;
						Debug.LogError ("Нажали");
						Debug.Log ("нажали");
						cam = cam + 1;
						if (cam >= 5) {
							cam = 0;
						}
						if (cam == 0) {
							car_body.GetComponent<MeshRenderer> ().enabled = false;
							car_salon.SetActive (true);
						} else {
							car_body.GetComponent<MeshRenderer> ().enabled = true;
							car_salon.SetActive (false);
						}
						if (cam == 3) {
							my_camera.Switch = true;
						} else {
							my_camera.Switch = false;
						}
						my_camera.target = View [cam].transform;
						Debug.Log ("VIEW" + cam);
						camera.transform.localPosition = Vector3.zero;
						camera.transform.localEulerAngles = Vector3.zero;
					}
                   
				}
				if (kppR_btn.activeSelf) {
					// With the default Add_accel, 0.1 becomes -0.025, so reverse is a quarter of
					// forward strength.
					accel = accel * -0.25f;
				}


			} else {

				// Enters the car by the ugon_btn name; this path resets the gear buttons to drive
				// but does not enable the car controller or the light.
				if (UI.button == "ugon_btn") {

					if (UI.butt == 1) {
						Debug.LogError ("Нажали");
						GetComponent<AudioSource>().PlayOneShot(Butt);
						UI.button = null;
						UI.butt = 0;

						move_btn.SetActive (false);
						player_detected.transform.parent = car_transform;
						// Centres player_detected on the car horizontally while keeping its
						// height.
						player_detected.transform.localPosition = new Vector3 (0.0f, player_detected.transform.localPosition.y, 0.0f);
						player_detected.transform.localEulerAngles = Vector3.zero;
						Player.SetActive (false);
						by_auto_btn.SetActive (true);
						// Entering starts at View[3] with cam 0, so the next in-car camera press
						// moves to 1.
						my_camera.target = View [3].transform;
						my_camera.Switch = true;

						camera.transform.localPosition = Vector3.zero;
						camera.transform.localEulerAngles = Vector3.zero;
						kppD_btn.SetActive (true);
						kppR_btn.SetActive (false);

						cam = 0;
					}
				}
				// Enters by the ugon name; this path enables RCCCarControllerV2 and lightP but
				// leaves the gear buttons as they are.
				if (UI.button == "ugon") {

					if (UI.butt == 1) {
						Debug.LogError ("Нажали");
						GetComponent<AudioSource>().PlayOneShot(Butt);
						UI.button = null;
						UI.butt = 0;
						move_btn.SetActive (false);
						player_detected.transform.parent = car_transform;
						car_transform.GetComponent<RCCCarControllerV2> ().enabled = true;

						if (lightP != null) {
							lightP.SetActive(true);
						}
						player_detected.transform.localPosition = new Vector3 (0.0f, player_detected.transform.localPosition.y, 0.0f);
						player_detected.transform.localEulerAngles = Vector3.zero;
						Player.SetActive (false);
						by_auto_btn.SetActive (true);
						my_camera.target = View [3].transform;
						my_camera.Switch = true;
						camera.transform.localPosition = Vector3.zero;
						camera.transform.localEulerAngles = Vector3.zero;

						cam = 0;
					}
				}

				// Cycles the on-foot views between 5 and 6. Any result outside that range resets
				// to 5, so 6 becomes 7 and then 5, and 0 (as set in Start) becomes 1 and then 5.
				if (UI.button == "camera_btn") {
					if (UI.butt == 1) {
						GetComponent<AudioSource>().PlayOneShot(Butt);
						UI.button = null;
						UI.butt = 0;
						cam = cam + 1;
						Debug.LogError ("Нажали");
						if (cam >= 7 | cam <= 4) {
							cam = 5;
						}
						my_camera.target = View [cam].transform;
						if (cam == 5) {
							my_camera.Switch = true;
						} else {
							my_camera.Switch = false;
						}

						camera.transform.localPosition = Vector3.zero;
						camera.transform.localEulerAngles = Vector3.zero;
					}
				} 
			}


			// Turning the radio on plays radio[i_radio], which requires at least one clip. With
			// three clips, switching on plays 0, switching off moves the index to 2, and switching
			// on again plays 2.
			if (UI.button == "radio_btn") {
				if (UI.butt == 1) {
					GetComponent<AudioSource>().PlayOneShot(Butt);
					UI.button = null;
					UI.butt = 0;
					radiob = !radiob;
					if (radiob == false) {
						radio_source.Stop ();
					} else {
						Debug.Log (i_radio);
						radio_source.clip = radio [i_radio];
						radio_source.Play ();
					}

					i_radio = i_radio + 1;
					if (i_radio > (radio.Length - 1)) {
						i_radio = 0;
					}
				}
			}

			// Unlike PauseBtn, this path opens pause_menu and does not count toward adscount.
			if (UI.button == "pause_btn") {
				if (UI.butt == 1) {
					GetComponent<AudioSource>().PlayOneShot(Butt);
					UI.button = null;
					UI.butt = 0;
					Pause = true;
					// Update keeps running at time scale 0, so the paused branch below can still
					// read menu presses.
					Time.timeScale = 0;
					pause_menu.SetActive (true);
				}
			}
		} else {

			// Resuming hides all three menus.
			if (UI.button == "play_btn" && UI.butt == 1) {
				GetComponent<AudioSource>().PlayOneShot(Butt);
				UI.button = null;
				UI.butt = 0;
				Pause = false;
				Time.timeScale = 1;
				pause_menu.SetActive (false);
				end_menu.SetActive (false);
				win_menu.SetActive (false);
			}

			if (UI.button == "replay_btn" && UI.butt == 1) {
				GetComponent<AudioSource>().PlayOneShot(Butt);
				UI.button = null;
				UI.butt = 0;
				Replay = true;
				Time.timeScale = 1;
				// The scene is not loaded here; loading waits until screenFader reaches InEnd.
				screenFader.fadeState = ScreenFader.FadeState.In;

			}
			if (UI.button == "exit_btn" && UI.butt == 1) {
				GetComponent<AudioSource>().PlayOneShot(Butt);
				UI.button = null;
				UI.butt = 0;
				Quit = true;
				Time.timeScale = 1;
				screenFader.fadeState = ScreenFader.FadeState.In;

			}
		}

		// Checked on every frame, paused or not. If both flags are set, Replay takes precedence
		// over Quit.
		if (screenFader.fadeState == ScreenFader.FadeState.InEnd) {
			if (Replay) {
				Replay = false;

				int level = GetComponent<Game_Manager> ().playerInfo.LevelCurrent;

				// An odd LevelCurrent reloads level1 and an even one reloads level2; for example,
				// 3 gives level1 and 4 gives level2.
				if ((level % 2) == 1) {
					Application.LoadLevel ("level1");
				} else {
					Application.LoadLevel ("level2");
				}
			} else if (Quit) {
				Quit = false;
				// Stores 1 in param_level before loading Screen2.
				PlayerPrefs.SetInt ("param_level", 1);
				Application.LoadLevel ("Screen2");
			}

		}

	}



	/// <summary>
	/// Pauses without opening pause_menu. adscount reaches 2, 4 and so on on alternate calls, and
	/// those calls invoke ShowNow.
	/// </summary>
	public void PauseBtn()
	{
		GetComponent<AudioSource>().PlayOneShot(Butt);
		UI.button = null;
		UI.butt = 0;
		Pause = true;
		Time.timeScale = 0;

		adscount = adscount + 1;
		if (adscount % 2 == 0){
			GBNHZshow.Instance.ShowNow ();
		}
	}
	/// <summary>
	/// Does the same as the play_btn branch in Update.
	/// </summary>
	public void PlayBtn()
	{
		GetComponent<AudioSource>().PlayOneShot(Butt);
		UI.button = null;
		UI.butt = 0;
		Pause = false;
		Time.timeScale = 1;
		pause_menu.SetActive (false);
		end_menu.SetActive (false);
		win_menu.SetActive (false);
	}
	/// <summary>
	/// Uses the same toggle and index logic as the radio_btn branch in Update.
	/// </summary>
	public void RadioBtn()
	{
		GetComponent<AudioSource>().PlayOneShot(Butt);
		UI.button = null;
		UI.butt = 0;
		radiob = !radiob;
		if (radiob == false) {
			radio_source.Stop ();
		} else {
			Debug.Log (i_radio);
			radio_source.clip = radio [i_radio];
			radio_source.Play ();
		}
		i_radio = i_radio + 1;
		if (i_radio > (radio.Length - 1)) {
			i_radio = 0;
		}
	}
	/// <summary>
	/// ReplayBtn and ExitBtn only set their flag and start the fade; Update performs the scene
	/// load.
	/// </summary>
	public void ReplayBtn()
	{
		GetComponent<AudioSource>().PlayOneShot(Butt);
		UI.button = null;
		UI.butt = 0;
		Replay = true;
		Time.timeScale = 1;
		screenFader.fadeState = ScreenFader.FadeState.In;
	}
	public void ExitBtn()
	{
		GetComponent<AudioSource>().PlayOneShot(Butt);
		UI.button = null;
		UI.butt = 0;
		Quit = true;
		Time.timeScale = 1;
		screenFader.fadeState = ScreenFader.FadeState.In;
	}

	/// <summary>
	/// Runs the in-car cycle from 0 to 4 or the on-foot cycle between 5 and 6, depending on whether
	/// the player is in the car.
	/// </summary>
	public void CameraBtn()
	{
		if (by_auto_btn.activeSelf) {
			GetComponent<AudioSource>().PlayOneShot(Butt);
			UI.button = null;
			UI.butt = 0;
			Debug.LogError ("Нажали");
			Debug.Log ("нажали");
			cam = cam + 1;
			if (cam >= 5) {
				cam = 0;
			}
			if (cam == 0) {
				car_body.GetComponent<MeshRenderer> ().enabled = false;
				car_salon.SetActive (true);
			} else {
				car_body.GetComponent<MeshRenderer> ().enabled = true;
				car_salon.SetActive (false);
			}
			if (cam == 3) {
				my_camera.Switch = true;
			} else {
				my_camera.Switch = false;
			}
			my_camera.target = View [cam].transform;
			Debug.Log ("VIEW" + cam);
			camera.transform.localPosition = Vector3.zero;
			camera.transform.localEulerAngles = Vector3.zero;
		} else {
			GetComponent<AudioSource>().PlayOneShot(Butt);
			UI.button = null;
			UI.butt = 0;
			cam = cam + 1;
			Debug.LogError ("Нажали");
			if (cam >= 7 | cam <= 4) {
				cam = 5;
			}
			my_camera.target = View [cam].transform;
			if (cam == 5) {
				my_camera.Switch = true;
			} else {
				my_camera.Switch = false;
			}

			camera.transform.localPosition = Vector3.zero;
			camera.transform.localEulerAngles = Vector3.zero;
		}

	}

	/// <summary>
	/// Chooses CarOut or CarIn from by_auto_btn alone.
	/// </summary>
	public void CarInOutBtn()
	{
		if (by_auto_btn.activeSelf) {
			CarOut ();
		} else {
			CarIn ();
		}
	}

	/// <summary>
	/// Matches the ugon entry branch in Update: it enables the car controller and light and starts
	/// at View[3].
	/// </summary>
	public void CarIn(){
		Debug.LogError ("Нажали");
		GetComponent<AudioSource>().PlayOneShot(Butt);
		UI.button = null;
		UI.butt = 0;

		move_btn.SetActive (false);
		player_detected.transform.parent = car_transform;
		car_transform.GetComponent<RCCCarControllerV2> ().enabled = true;

		if (lightP != null) {
			lightP.SetActive(true);
		}
		player_detected.transform.localPosition = new Vector3 (0.0f, player_detected.transform.localPosition.y, 0.0f);
		player_detected.transform.localEulerAngles = Vector3.zero;
		Player.SetActive (false);
		by_auto_btn.SetActive (true);
		my_camera.target = View [3].transform;
		my_camera.Switch = true;
		camera.transform.localPosition = Vector3.zero;
		camera.transform.localEulerAngles = Vector3.zero;

		cam = 0;
	}

	/// <summary>
	/// Matches the ugon_btn exit branch: the car controller and lightP are left as they are.
	/// </summary>
	public void CarOut(){
		player_detected.transform.localPosition = new Vector3 (0.0f, player_detected.transform.localPosition.y, 0.0f);
		player_detected.transform.localEulerAngles = Vector3.zero;
		Debug.LogError ("Нажали");
		GetComponent<AudioSource>().PlayOneShot(Butt);
		UI.button = null;
		UI.butt = 0;
		move_btn.SetActive (true);
		Player.SetActive (true);
		my_camera.target = View [5].transform;
		my_camera.Switch = true;
		camera.transform.localPosition = Vector3.zero;
		camera.transform.localEulerAngles = Vector3.zero;
		Player.transform.parent = car_transform;
		Player.transform.localPosition = new Vector3 (2, -0.5f, 0);
		Player.transform.parent = null;

		player_detected.transform.parent = Player.transform;
		player_detected.transform.localPosition = Vector3.zero;
		player_detected.transform.localEulerAngles = Vector3.zero;
		by_auto_btn.SetActive (false);
		radio_source.Stop ();
		radiob = false;
		car_body.GetComponent<MeshRenderer> ().enabled = true;
		car_salon.SetActive (false);
		cam = 6;
	}
}
