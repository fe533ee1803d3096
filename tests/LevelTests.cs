/*
 * Drives the level scenes end to end and checks what the player sees and what is saved. Each test
 * starts with Game.Fresh, which loads a scene with chosen PlayerPrefs and resets the shared
 * statics. Input then comes through Game.Run commands (tap, send, frames, move, axis, key) or
 * Play.Touch, or by setting script fields directly. The tests assert on the Control script's
 * fields, on which objects are active, on PlayerPrefs, and on how many "[ad]" markers the console
 * output holds. Game.Until steps frames until a condition holds or a limit runs out, so time-based
 * outcomes are checked with a frame budget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void IniSetsTheDayOrNightLightAndSkyAndSpawnsTheFirstPrefab(int lvl)
	{
		Game.Fresh("Screen2");
		// Fresh resets Global.lvl to 0, so the day or night choice is set afterwards and level1 is
		// loaded a second time to pick it up.
		Global.lvl = lvl;
		Game.Run("load level1");
		ini setup = Game.Get<ini>("Environment");
		Assert.Equal(lvl == 0 ? setup.dirDayColor : setup.dirNightColor, setup.dirLight.color);
		Assert.Equal(lvl == 0 ? setup.DayColor : setup.NightColor, RenderSettings.ambientSkyColor);
		Assert.Same(lvl == 0 ? setup.DaySky : setup.NightSky, RenderSettings.skybox);
		Assert.NotNull(Game.Find("Sky(Clone)"));
	}

	[Fact]
	public void LevelStartPlacesThePlayerShowsTheSavedScoreHidesTheMenusAndRemovesTheIntroMusic()
	{
		Game.Fresh("Screen2", ("Score", 120));
		// The scene is loaded without running a frame, so Music_intro exists before the level's
		// start-up code runs. The single Frame then lets that code find and remove it.
		Engine.Load("level1");
		new GameObject("Music_intro");
		Engine.Frame();
		Control control = Game.Control;
		Assert.Equal(new Vector3(10, 0, 20), control.Player.transform.position);
		Assert.Equal("120", control.ScoreText.GetComponent<Text>().text);
		Assert.All(new[] { control.end_menu, control.pause_menu, control.by_auto_btn, control.kppD_btn, control.kppR_btn }, g => Assert.False(g.activeSelf));
		Assert.Same(control.View[5].transform, control.my_camera.target);
		// Game.Find is expected to throw ArgumentException for a name it cannot find, which is how
		// the removal is checked.
		Assert.Throws<ArgumentException>(() => Game.Find("Music_intro"));
	}

	[Fact]
	public void UgonBtnGetsInAndUgonGetsOutBesideTheCarWithTheControllerOff()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		// Turning the car 90° about y matters because the player is expected to come out beside
		// the car at (20, -0.5, 18), which depends on the car's heading.
		control.car_transform.rotation = Quaternion.Euler(0, 90, 0);
		Game.Run("tap ugon_btn");
		Assert.False(control.Player.activeSelf || control.move_btn.activeSelf);
		Assert.True(control.by_auto_btn.activeSelf && control.kppD_btn.activeSelf);
		Assert.Same(control.View[3].transform, control.my_camera.target);
		// The controller is switched on by hand so that the check after getting out shows that
		// ugon itself turns it off again.
		Game.Get<RCCCarControllerV2>("red_car").enabled = true;
		Game.Run("tap radio_btn", "tap ugon");
		Assert.True(control.Player.activeSelf);
		Game.Near(new Vector3(20, -0.5f, 18), control.Player.transform.position);
		Assert.Same(control.Player.transform, control.player_detected.transform.parent);
		Assert.False(control.radio_source.isPlaying || control.car_salon.activeSelf || Game.Get<RCCCarControllerV2>("red_car").enabled);
		Assert.True(control.car_body.GetComponent<MeshRenderer>().enabled);
		Assert.Same(control.View[5].transform, control.my_camera.target);
		Assert.Equal(6, control.cam);
	}

	[Fact]
	public void CarInOutBtnGetsInWithTheControllerAndLightOnAndGetsOut()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		Game.Run("send Game CarInOutBtn");
		Assert.True(Game.Get<RCCCarControllerV2>("red_car").enabled && control.lightP.activeSelf && control.by_auto_btn.activeSelf);
		Assert.False(control.Player.activeSelf);
		Game.Run("send Game CarInOutBtn");
		Assert.True(control.Player.activeSelf);
		Assert.False(control.by_auto_btn.activeSelf);
	}

	[Fact]
	public void GearButtonsSwapAndReverseTurnsTheGasToAQuarterBackwards()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		Game.Run("tap ugon_btn", "tap kppD_btn");
		Assert.False(control.kppD_btn.activeSelf);
		Assert.True(control.kppR_btn.activeSelf);
		Play.Touch("gaz_btn", TouchPhase.Began);
		// In reverse, the gas pedal is expected to give a quarter of Add_accel, negated.
		Assert.Equal(control.Add_accel * -0.25f, control.accel);
		Game.Run("tap kppR_btn");
		Assert.True(control.kppD_btn.activeSelf);
	}

	[Fact]
	public void HeldPedalsSetAccelAndBrakeAndPressTheirControllers()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		Game.Run("tap ugon_btn");
		Play.Touch("gaz_btn", TouchPhase.Began);
		Assert.Equal(control.Add_accel, control.accel);
		Assert.True(Game.Get<RCCUIController>("gaz_btn").pressing);
		Play.Touch("tormoz_btn", TouchPhase.Began);
		Assert.True(control.brake && Game.Get<RCCUIController>("tormoz_btn").pressing);
		// Holding the brake is expected to drop accel to 0 even though the gas touch is still
		// held.
		Assert.Equal(0, control.accel);
		// A touch that hits nothing leaves the other touches working.
		Vector3 gas = Game.Find("gaz_btn").transform.position;
		// Replacing Input.touches drops the brake touch. The first touch lies far off every
		// button, and the gas stays held by the second, so accel must return to Add_accel.
		Input.touches = new[] { new Touch { position = new Vector2(5000, 5000) }, new Touch { position = new Vector2(gas.x, gas.y) } };
		Engine.Frame();
		Assert.Equal(control.Add_accel, control.accel);
	}

	[Fact]
	public void TheStickFollowsATouchOnMoveBtnClampedAndRecentresOnRelease()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		Play.Touch("move_btn", TouchPhase.Began, 0.5f, -1.2f);
		// The touch offset (0.5, -1.2) comes back as xy_move (0.5, -0.75), so y is cut to -0.75.
		// The knob itself, checked next, sits at the unclamped offset with z at -0.5.
		Assert.Equal(new Vector2(0.5f, -0.75f), control.xy_move);
		Game.Near(new Vector3(0.5f, -1.2f, -0.5f), control.joystick.transform.localPosition);
		Play.Touch("move_btn", TouchPhase.Ended);
		Assert.Equal(new Vector2(0, 0), control.xy_move);
		Assert.Equal(new Vector3(0, 0, -0.5f), control.joystick.transform.localPosition);
	}

	[Fact]
	public void CameraButtonCyclesViewsZeroToFourInTheCarAndFiveAndSixOnFoot()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		Game.Run("tap ugon_btn");
		List<(int, bool)> views = new List<(int, bool)>();
		// Five presses inside the car should step through views 1, 2, 3, 4 and back to 0. Only
		// view 3 sets the camera's Switch flag.
		for (int i = 0; i < 5; i++) {
			Game.Run("tap camera_btn");
			views.Add((control.cam, control.my_camera.Switch));
		}
		Assert.Equal(new[] { (1, false), (2, false), (3, true), (4, false), (0, false) }, views);
		Assert.False(control.car_body.GetComponent<MeshRenderer>().enabled);
		Assert.True(control.car_salon.activeSelf);
		Assert.Same(control.View[0].transform, control.my_camera.target);
		// On foot the cycle uses views 5 and 6 instead. CameraBtn switches to view 5 with Switch
		// set, and the next press goes to view 6 without it.
		Game.Run("send Game CarOut", "send Game CameraBtn");
		Assert.Equal((5, true), (control.cam, control.my_camera.Switch));
		Game.Run("tap camera_btn");
		Assert.Equal((6, false), (control.cam, control.my_camera.Switch));
	}

	[Fact]
	public void RadioTogglesPlayingAndTheTrackMovesOnAtEveryPressAndWraps()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		Game.Run("tap radio_btn");
		Assert.True(control.radio_source.isPlaying);
		Assert.Equal("track1", control.radio_source.clip.name);
		// The press that stops the radio also moves the track on, so the following press plays
		// track3. i_radio is then 0, which is the wrap.
		Game.Run("send Game RadioBtn");
		Assert.False(control.radio_source.isPlaying);
		Game.Run("tap radio_btn");
		Assert.Equal("track3", control.radio_source.clip.name);
		Assert.Equal(0, control.i_radio);
	}

	[Fact]
	public void PauseButtonShowsThePauseMenuAndPlayButtonResumes()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		Game.Run("tap pause_btn");
		Assert.True(control.Pause && control.pause_menu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Game.Run("tap play_btn");
		Assert.False(control.Pause || control.pause_menu.activeSelf || control.end_menu.activeSelf || control.win_menu.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseBtnPausesWithoutTheMenuAndShowsAnAdOnEverySecondCall()
	{
		Game.Fresh("level1");
		// The first PauseBtn shows no ad and the second shows one, counted from the "[ad]" markers
		// in the output.
		Game.Run("send Game PauseBtn");
		Assert.True(Game.Control.Pause);
		Assert.False(Game.Control.pause_menu.activeSelf);
		Assert.Equal(0, Game.Ads);
		Game.Run("send Game PauseBtn");
		Assert.Equal(1, Game.Ads);
	}

	[Theory]
	[InlineData(3, typeof(Timer))]
	[InlineData(8, typeof(timerlvl8))]
	public void ReplayFadesThenLoadsLevel1ForAnOddLevelAndLevel2ForAnEvenOne(int level, Type timer)
	{
		Game.Fresh("level1", ("LevelCurrent", level));
		Control old = Game.Control;
		Game.Run("tap pause_btn", "tap replay_btn");
		Assert.Equal(ScreenFader.FadeState.In, old.screenFader.fadeState);
		Assert.True(Game.Until(() => old == null, 100));
		// Odd levels reload level1, identified by its Timer; even levels load level2, identified
		// by timerlvl8.
		Assert.NotNull(Object.FindObjectOfType(timer));
	}

	[Fact]
	public void ExitFadesThenOpensTheMenuOnTheLevelList()
	{
		Game.Fresh("level1");
		Game.Run("tap pause_btn", "tap exit_btn");
		Assert.True(Game.Until(() => Object.FindObjectOfType<menu_manager>() != null, 100));
		// Exit is expected to store param_level = 1 before the menu scene comes up. The menu needs
		// one more frame before LevelMenu is active.
		Assert.Equal(1, PlayerPrefs.GetInt("param_level"));
		Game.Run("frames 1");
		Assert.True(Game.Active("LevelMenu"));
	}

	[Fact]
	public void AxesAndKeysWalkAndTurnThePlayerOnFootOnly()
	{
		Game.Fresh("level1");
		GameObject player = Game.Control.Player;
		Animator animator = player.GetComponent<Animator>();
		// The player starts at (10, 0, 20), so ten frames of forward axis must carry z past 20.5.
		// One idle frame afterwards returns the animator to Idle1.
		Game.Run("axis 0 1 10");
		Assert.True(player.transform.position.z > 20.5f);
		Assert.Equal("Walk1", animator.state);
		Assert.Equal(1, player.GetComponent<Joy>().y);
		Game.Run("frames 1");
		Assert.Equal("Idle1", animator.state);
		Game.Run("key D 5");
		// Five frames of D are expected to turn the player 15° about y, which is 3° a frame.
		Assert.Equal(15, player.transform.eulerAngles.y, 2);
		Vector3 parked = player.transform.position;
		// After CarIn, ten frames of W must leave the player where it stood, since walking input
		// applies on foot only.
		Game.Run("send Game CarIn", "key W 10");
		Assert.Equal(parked, player.transform.position);
	}

	[Fact]
	public void BotHitsCostThePlayerHealthUntilTheLevelFails()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		// Moving the bot onto the player's start at (10, 0, 20) lands one hit. The health bar is
		// expected at health / 10.
		Game.Run("move bot 10 0 20", "frames 1");
		int health = int.Parse(control.life_points.text);
		Assert.InRange(health, 1, 9);
		Assert.Equal(health / 10f, control.life_bar.fillAmount);
		Assert.True(Game.Until(() => {
			// Each round moves the bot away and back, so it can hit again. Twenty rounds must be
			// enough to fail the level.
			Game.Run("move bot 50 0 50", "frames 1", "move bot 10 0 20", "frames 1");
			return control.Pause;
		}, 20));
		// A failed level hides the player's renderer and removes player_body. It also pauses,
		// shows end_menu with Fail moved to the origin, and shows one ad.
		Assert.False(control.Player.GetComponent<Renderer>().enabled);
		Assert.True(control.end_menu.activeSelf);
		Assert.Equal(Vector3.zero, Game.Find("Fail").transform.localPosition);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Game.Ads);
		Assert.Throws<ArgumentException>(() => Game.Find("player_body"));
	}

	[Fact]
	public void ABotDrainsTheCarEveryStepUntilItIsBusted()
	{
		Game.Fresh("level1");
		Control control = Game.Control;
		// With the bot at (20, 0, 20) beside the car, ten frames leave the car 8.5 health, shown
		// as "8". The next 60 frames must use up that 8.5 and bust the car.
		Game.Run("send Game CarIn", "move bot 20 0 20", "frames 10");
		Assert.Equal(8.5f, Game.Get<Damage_car>("red_car").health, 3);
		Assert.Equal("8", control.life_points.text);
		Game.Run("frames 60");
		Assert.True(control.Pause && control.end_menu.activeSelf);
		Assert.Equal(Vector3.zero, Game.Find("Busted").transform.localPosition);
		Assert.Equal(1, Game.Ads);
	}

	[Fact]
	public void WaterWrecksTheCarAtOnce()
	{
		Game.Fresh("level1");
		// Moving the car to (-60, 0, -60) is expected to put it in water. A single frame then
		// zeroes its health, spawns an explosion and ends the level.
		Game.Run("send Game CarIn", "move red_car -60 0 -60", "frames 1");
		Assert.Equal(0, Game.Get<Damage_car>("red_car").health);
		Assert.NotNull(Game.Find("Explosion(Clone)"));
		Assert.True(Game.Control.Pause && Game.Control.end_menu.activeSelf);
	}

	[Fact]
	public void TrafficSpawnsAtAPointCarDrivesAlongTheChainAndIsRemovedBeyond140()
	{
		Game.Fresh("level1");
		// Traffic spawns at random, so up to 1000 frames are allowed for the first Ai_Car.
		// Random.InitState(1) in Fresh makes the outcome repeatable.
		Assert.True(Game.Until(() => Object.FindObjectOfType<Ai_Car>() != null, 1000));
		Ai_Car car = Object.FindObjectOfType<Ai_Car>();
		Assert.Equal(("Car_player1", "tagcar", 0), (car.name, car.tag, car.i));
		Assert.Same(Game.Get<Res_Car>("player_detected"), car.res_Car);
		// The spawn point is taken to be the Point_car nearest the new car. Its next point is the
		// car's first target, and the point after that must become the target within 500 frames.
		Point_car start = Object.FindObjectsOfType<Point_car>().OrderBy(p => Vector3.Distance(p.transform.position, car.transform.position)).First();
		Assert.Equal(start.next.transform.position, car.target);
		Vector3 after = start.next.GetComponent<Point_car>().next.transform.position;
		Assert.True(Game.Until(() => car.target.Equals(after), 500));
		// Moving the player to (-300, 0, 20) puts the car more than 140 away, so it must be
		// removed within 60 frames.
		Game.Run("move Player -300 0 20");
		Assert.True(Game.Until(() => car == null, 60));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void NoTrafficSpawnsBesideACarOrOnceMaxaicarsAreOut(bool carBeside)
	{
		Game.Fresh("level1");
		Res_Car traffic = Game.Get<Res_Car>("player_detected");
		// Setting carBeside makes the spawn points blocked by a tagcar object 5 units beside each
		// of them, with the cap at 10. Otherwise the points are clear but maxaicars is 0. Either
		// way, 400 frames must pass without a spawn.
		traffic.maxaicars = carBeside ? 10 : 0;
		if (carBeside)
			foreach (Point_car point in Object.FindObjectsOfType<Point_car>())
				new GameObject("parked") { tag = "tagcar" }.transform.position = point.transform.position + new Vector3(5, 0, 0);
		Game.Run("frames 400");
		Assert.Null(Object.FindObjectOfType<Ai_Car>());
	}

	[Fact]
	public void PedestriansTakeTheFirstFreeSlotAndTheCarFreesIt()
	{
		Game.Fresh("level1");
		Res_Man people = Game.Get<Res_Man>("player_detected");
		// man holds one flag per pedestrian slot. The first pedestrian is expected in slot 0, with
		// slot 1 filled too and slot 2 empty.
		Assert.True(Game.Until(() => people.man[0] == 1, 40));
		Assert.Equal(new[] { 1, 1, 0 }, people.man);
		Ai_Man first = Object.FindObjectsOfType<Ai_Man>().Single(m => m.i == 0);
		Assert.Equal("ai_man", first.name);
		// Driving the car onto the slot-0 pedestrian removes it, frees slot 0 and leaves exactly
		// one Del object. By the time slot 0 is refilled, slot 2 must be filled as well.
		Game.Run("move red_car " + first.transform.position.x + " 0 " + first.transform.position.z, "frames 1");
		Assert.True(first == null);
		Assert.Equal(new[] { 0, 1, 0 }, people.man);
		Assert.Single(Object.FindObjectsOfType<Del>());
		Assert.True(Game.Until(() => people.man[0] == 1, 40));
		Assert.Equal(new[] { 1, 1, 1 }, people.man);
	}

	[Theory]
	[InlineData(1, "Time: 64")]
	[InlineData(4, "Time: 79")]
	[InlineData(9, "Time: 89")]
	public void TheTimerAllowsMoreTimeOnLaterLevels(int level, string shown)
	{
		Game.Fresh("level1", ("LevelCurrent", level));
		// Twenty-five frames in the car show 64 s left on level 1, 79 on level 4 and 89 on level
		// 9.
		Game.Run("send Game CarIn", "frames 25");
		Assert.Equal(shown, Game.Get<Text>("timer_text").text);
	}

	[Fact]
	public void TheTimerRunsOnlyInTheCarAndFailsTheLevelAtZero()
	{
		Game.Fresh("level1", ("LevelCurrent", 1));
		// Star is set to 2 so that the drop to 0 on failure is visible. A hundred frames on foot
		// must leave the timer text empty.
		Game.Get<Game_Manager>("Game").playerInfo.Star = 2;
		Game.Run("frames 100");
		Assert.Equal("", Game.Get<Text>("timer_text").text);
		Game.Run("send Game CarIn", "frames 3260");
		Control control = Game.Control;
		Assert.True(control.Pause && control.end_menu.activeSelf);
		Assert.Equal(Vector3.zero, Game.Find("Fail").transform.localPosition);
		Assert.Equal(0, Game.Get<Game_Manager>("Game").playerInfo.Star);
		Assert.Equal(1, Game.Ads);
	}

	[Fact]
	public void SurvivingFiveMinutesOnLevel2WinsAndSavesTheProgress()
	{
		// Level 8 plays in level2, whose timer shows 4:59 after 25 frames. 15,000 frames in the
		// car must outlast the five minutes and win. LevelEnded then goes from 7 to 8.
		Game.Fresh("level2", ("LevelCurrent", 8), ("LevelEnded", 7));
		Game.Run("send Game CarIn", "frames 25");
		Assert.Equal("Time: 4:59", Game.Get<Text>("timer_text").text);
		Game.Run("frames 15000");
		Assert.True(Game.Control.win_menu.activeSelf && Game.Control.Pause);
		Assert.Equal(Vector3.zero, Game.Find("Win").transform.localPosition);
		Assert.Equal(3, Game.Get<Game_Manager>("Game").playerInfo.Star);
		Assert.Equal(8, PlayerPrefs.GetInt("LevelEnded"));
		Assert.Equal(1, Game.Ads);
	}

	[Fact]
	public void TheCarInTheEndZoneWinsGrants500AndSavesTheProgress()
	{
		Game.Fresh("level1", ("LevelCurrent", 2), ("LevelEnded", 1), ("Score", 100));
		// Moving the car to (60, 0, 20) puts it in the end zone. The win raises LevelEnded from 1
		// to the current level 2, and Score from 100 to 600.
		Game.Run("send Game CarIn", "move red_car 60 0 20", "frames 1");
		Assert.True(Game.Control.win_menu.activeSelf && Game.Control.Pause);
		Assert.Equal(Vector3.zero, Game.Find("Win").transform.localPosition);
		Assert.Equal(3, Game.Get<Game_Manager>("Game").playerInfo.Star);
		Assert.Equal((2, 600), (PlayerPrefs.GetInt("LevelEnded"), PlayerPrefs.GetInt("Score")));
		Assert.Equal(1, Game.Ads);
	}

	[Fact]
	public void WinningAnEarlierLevelNeverLowersLevelEnded()
	{
		Game.Fresh("level1", ("LevelCurrent", 1), ("LevelEnded", 5));
		// The car reaches the end zone without CarIn here. With LevelEnded already at 5, winning
		// level 1 must leave it at 5.
		Game.Run("move red_car 60 0 20", "frames 1");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelEnded"));
	}

	[Fact]
	public void BuyingUpgradesPaysRaisesTheirLevelsAndAppliesThem()
	{
		Game.Fresh("level1", ("Score", 950));
		// GiveMeMoney adds 50 to make 1000, and the five purchases must cost 500 together. Each
		// one raises its slider to 1 and applies its effect, and the analytics line names the last
		// index bought.
		Game.Run("send Shop GiveMeMoney 50", "send Shop BuyUP 0", "send Shop BuyUP 1", "send Shop BuyUP 2", "send Shop BuyUP 3", "send Shop BuyUP 4");
		Assert.Equal(500, PlayerPrefs.GetInt("Score"));
		Assert.Equal(1, Game.Get<Slider>("slider0").value);
		Assert.Equal("126", Game.Get<Text>("cost0").text);
		Assert.Equal(15, Game.Get<Death_player>("player_body").healthMax);
		Assert.Equal(15, Game.Get<Damage_car>("red_car").healthMax);
		RCCCarControllerV2 car = Game.Get<RCCCarControllerV2>("red_car");
		Assert.Equal((110f, 35f, 24f), (car.maxspeed, car.steeringWheelMaximumsteerAngle, car.acceleration));
		Assert.Contains("[analytics] BuyUP = 4", Game.Output);
	}

	[Fact]
	public void PricesRiseByLevelAndTheBuyButtonGoesAtTheSlidersMax()
	{
		Game.Fresh("level1", ("Score", 1000));
		List<string> prices = new List<string>();
		// The price is read before each purchase: 100, 126, 173. Those three spend 399 of the
		// 1000, so money never runs out. Hiding buy0 and clearing cost0 therefore come from the
		// slider reaching its maximum.
		for (int i = 0; i < 3; i++) {
			prices.Add(Game.Get<Text>("cost0").text);
			Game.Run("send Shop BuyUP 0");
		}
		Assert.Equal(new[] { "100", "126", "173" }, prices);
		Assert.False(Game.Active("buy0"));
		Assert.Equal("", Game.Get<Text>("cost0").text);
	}

	[Fact]
	public void TooLittleScoreBuysNothing()
	{
		// 49 is below both prices in play: 100 for the first upgrade and 50 for the anti-radar (80
		// becomes 30 in the next test). Nothing is bought, nothing changes and nothing is
		// reported.
		Game.Fresh("level1", ("Score", 49));
		Game.Run("send Shop BuyUP 0", "send Shop BuyAntiRadar", "frames 1");
		Assert.Equal(49, PlayerPrefs.GetInt("Score"));
		Assert.Equal(0, Game.Get<Slider>("slider0").value);
		Assert.True(Game.Active("antiradar_buy"));
		Assert.DoesNotContain("[analytics]", Game.Output);
	}

	[Fact]
	public void AntiRadarRunsTwentySecondsItsCooldownRunsInUnscaledTimeAndIsSaved()
	{
		Game.Fresh("level1", ("Score", 80));
		Game.Run("send Shop BuyAntiRadar", "frames 1");
		Assert.Equal(30, PlayerPrefs.GetInt("Score"));
		Assert.False(Game.Active("antiradar_buy"));
		Assert.True(Game.Active("antiradar"));
		Assert.StartsWith("Available through 01:5", Game.Get<Text>("antiradar_timer").text);
		// The 1000 frames between PauseBtn and PlayBtn run while paused, and the anti-radar must
		// still be active afterwards. The next 1000 frames end it, while its cooldown keeps
		// counting through the pause.
		Game.Run("send Game PauseBtn", "frames 1000", "send Game PlayBtn");
		Assert.True(Game.Active("antiradar"));
		Game.Run("frames 1000");
		Assert.False(Game.Active("antiradar"));
		// Reloading the level saves the cooldown as 79 under Radar. The shop reads it back as
		// about 79 s.
		Game.Run("load level1");
		Assert.Equal(79, PlayerPrefs.GetInt("Radar"));
		Assert.InRange(Game.Get<ShopScript>("Shop").antiRadarTimer, 78.9f, 79.1f);
	}

	[Fact]
	public void CarsWithin100AreActiveAndTheOthersNot()
	{
		Game.Fresh("level1");
		Assert.True(Game.Active("parked_car"));
		Assert.False(Game.Active("far_car"));
		// Moving the player to (290, 0, 290) brings far_car within 100 and leaves parked_car
		// beyond it, so the two swap states after one frame.
		Game.Run("move Player 290 0 290", "frames 1");
		Assert.True(Game.Active("far_car"));
		Assert.False(Game.Active("parked_car"));
	}

	[Fact]
	public void ButtonsFollowTheGearButtonsAndInvertSwapsIt()
	{
		Game.Fresh("level1");
		Assert.False(Game.Active("ugon") || Game.Active("gaz_btn"));
		Game.Run("tap ugon_btn");
		Assert.True(Game.Active("ugon") && Game.Active("gaz_btn"));
		// With invert set, the buttons take the opposite of the gear buttons' state, so ugon and
		// gaz_btn hide while in the car.
		Game.Get<ShowHideBtn>("ShowHideBtn").invert = true;
		Game.Run("frames 1");
		Assert.False(Game.Active("ugon") || Game.Active("gaz_btn"));
	}

	[Fact]
	public void MapMarkersFollowThePlayerAndStopAtTheMapEdge()
	{
		Game.Fresh("level1");
		Game.Run("move Player 33 0 44", "frames 1");
		// The map marker follows the player at a height of 50. map_edge sits at (200, 0, 20) here
		// and moves to about (-200, 0, 20) once the player is off the map at x = -400.
		Assert.Equal(new Vector3(33, 50, 44), Game.Find("map_marker").transform.position);
		Assert.Equal(new Vector3(200, 0, 20), Game.Find("map_edge").transform.position);
		Game.Run("move Player -400 0 20", "frames 1");
		Game.Near(new Vector3(-200, 0, 20), Game.Find("map_edge").transform.position);
	}

	[Fact]
	public void ThePlayerAtARouteMarkerHidesItAndShowsTheNext()
	{
		Game.Fresh("level1");
		// Standing at (10, 0, 30), the route1 marker's spot, hides it and shows route2 after one
		// frame.
		Game.Run("move Player 10 0 30", "frames 1");
		Assert.False(Game.Active("route1"));
		Assert.True(Game.Active("route2"));
	}

	[Fact]
	public void PointMarkersAreHiddenAtStart()
	{
		Game.Fresh("level1");
		Assert.False(Game.Get<Renderer>("marker1").enabled);
	}

	[Fact]
	public void EffectsAreGoneAfter101FixedSteps()
	{
		Game.Fresh("level1");
		GameObject blood = (GameObject)Object.Instantiate(Resources.Load("Blood_man", typeof(GameObject)));
		Game.Run("frames 100");
		Assert.False(blood == null);
		Game.Run("frames 1");
		Assert.True(blood == null);
	}
}
