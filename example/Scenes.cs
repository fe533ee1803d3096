/*
 * Builds each scene's objects in code. Register maps scene names to builder methods and turns the
 * effect, traffic car and pedestrian templates into named resources kept outside the scene. Menu,
 * Level and Waypoints make objects with Make, add boxes with Box, attach components and fill the
 * scripts' public fields before the first frame runs their Awake and Start. Level wires a single
 * Control to the GUI buttons, car, player, traffic detector, timer, shop and route points; its
 * survival flag only swaps the timer class. Waypoints builds a small node ring for the walkers and
 * a top-down camera.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes and resources, built in code where the engine would load them: only the
/// objects that the scripts look up or are handed, with plain inspector values. The art is a blank
/// placeholder.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The GUI camera stands here and looks along +z at the touch buttons, so a button's screen
	/// point is its x and y.
	/// </summary>
	public const float GuiZ = -1000;

	public static void Register()
	{
		// A builder runs only when Engine.Load is called with its name, after the old scene's
		// objects are removed; level1 and level2 differ only in the survival flag.
		Engine.scenes["Screen2"] = Menu;
		Engine.scenes["level1"] = () => Level(false);
		Engine.scenes["level2"] = () => Level(true);
		Engine.scenes["waypoints"] = Waypoints;
		// The three effect templates are made once, then taken out of the scene by Engine.Asset
		// and kept under their own names.
		foreach (string effect in new[] { "Explosion", "Blood_man", "Blood_woman" }) {
			GameObject flash = Make(effect);
			flash.AddComponent<Del>();
			Engine.Asset(flash, effect);
		}
		for (int i = 1; i <= 7; i++) {
			// Seven car templates are stored under Car/Car_Ai1 to Car/Car_Ai7, the same count as
			// the traffic.car slots in Level.
			GameObject car = Make("Car_Ai" + i, null, 0, 0, 0, "tagcar");
			Box(car, 2, 1, 4);
			car.AddComponent<MeshRenderer>();
			car.AddComponent<Ai_Car>();
			Engine.Asset(car, "Car/Car_Ai" + i);
		}
		for (int i = 1; i <= 3; i++) {
			GameObject man = Make("Ai" + i);
			Box(man, 1, 2, 1, true);
			man.AddComponent<Animator>();
			Death_man death = man.AddComponent<Death_man>();
			// Death_man's fields point into the template itself, so a copy made by Engine.Clone
			// gets them remapped to its own parts.
			death.ai_Man = man.AddComponent<Ai_Man>();
			death.man = man;
			// Only Ai2 is marked as a woman.
			death.woman = i == 2;
			Engine.Asset(man, "Man/Ai" + i);
		}
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		// A null parent leaves the object at the root; x, y and z are local to the parent.
		GameObject gameObject = new GameObject(name) { tag = tag };
		gameObject.transform.parent = parent?.transform;
		gameObject.transform.localPosition = new Vector3(x, y, z);
		return gameObject;
	}

	/// <summary>
	/// Sizes are full widths, and Engine's overlap test and Raycast use half of each around the
	/// position, so Box(car, 2, 1, 4) spans ±1, ±0.5 and ±2. Trigger boxes get OnTrigger calls;
	/// others get OnCollisionStay.
	/// </summary>
	static Collider Box(GameObject gameObject, float x, float y, float z, bool trigger = false)
	{
		Collider box = gameObject.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	/// <summary>
	/// Returning the object lets Hidden wrap Make inline; inactive objects are left out of
	/// Engine.Live, so their scripts and boxes do nothing until shown.
	/// </summary>
	static GameObject Hidden(GameObject gameObject)
	{
		gameObject.SetActive(false);
		return gameObject;
	}

	static void Menu()
	{
		menu_manager menu = Make("Menu").AddComponent<menu_manager>();
		menu.MainMenu = Make("MainMenu");
		menu.LevelMenu = Make("LevelMenu");
		// LevelMax matches the 15 buttons made below.
		menu.playerInfo.LevelMax = 15;
		menu.lvlButton = new GameObject[15];
		menu.lvlButtonback = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			menu.lvlButton[i] = Make("Level" + (i + 1), menu.LevelMenu);
			Label("Text", menu.lvlButton[i]).text = (i + 1).ToString();
			// Each level button gets a label with its number and a lock child that starts hidden.
			menu.lvlButtonback[i] = Hidden(Make("Lock" + (i + 1), menu.lvlButton[i]));
		}
		Text loading = Label("Loading", menu.MainMenu);
		loading.text = "Loading...";
		// Only the Text is disabled; the Loading object stays active and is handed over as
		// textLoading.
		loading.enabled = false;
		menu.textLoading = loading.gameObject;
	}

	static void Level(bool survival)
	{
		GameObject game = Make("Game");
		game.AddComponent<Game_Manager>();
		game.AddComponent<AudioSource>();
		Control control = game.AddComponent<Control>();
		control.Butt = new AudioClip("click");
		// "red_car" matches both the car object's name and the Cameras.name_car set below.
		control.name_car = "red_car";
		control.radio = new[] { new AudioClip("track1"), new AudioClip("track2"), new AudioClip("track3") };
		control.radio_source = Make("radio").AddComponent<AudioSource>();
		Make("start", null, 10, 0, 20);

		GameObject gui = Make("GUICamera", null, 0, 0, GuiZ);
		control.GUICam = gui.AddComponent<Camera>();
		GameObject Button(string name, float x, float y)
		{
			// Local z 10 puts each button at world z -990, ahead of the GUI camera. With 3 by 3
			// boxes, gaz_btn at (10, -2) catches touches with x from 8.5 to 11.5 and y from -3.5
			// to -0.5.
			GameObject button = Make(name, gui, x, y, 10);
			Box(button, 3, 3, 1);
			return button;
		}
		control.move_btn = Button("move_btn", 5, -2);
		// The joystick has no Box, so a ray can only hit move_btn behind it.
		control.joystick = Make("joystick", control.move_btn, 0, 0, -0.5f);
		Button("gaz_btn", 10, -2).AddComponent<RCCUIController>();
		Button("tormoz_btn", 14, -2).AddComponent<RCCUIController>();
		control.kppD_btn = Button("kppD_btn", -10, -2);
		control.kppR_btn = Button("kppR_btn", -14, -2);
		// Buttons with no Control field are still handled, because UI keeps the name of the
		// collider that was touched.
		Button("ugon_btn", -10, 6);
		control.ugon = Button("ugon", -14, 6);
		Button("camera_btn", -10, 10);
		Button("radio_btn", -14, 10);
		Button("pause_btn", 14, 10);
		Button("play_btn", 10, 10);
		Button("replay_btn", 6, 10);
		Button("exit_btn", 2, 10);
		control.by_auto_btn = Make("by_auto_btn", gui);
		control.ScoreText = Label("ScoreText", gui).gameObject;
		control.life_bar = Make("life_bar", gui).AddComponent<Image>();
		control.life_points = Label("life_points", gui);
		control.end_menu = Make("end_menu", gui);
		Make("Busted", control.end_menu, 1000);
		Make("Fail", control.end_menu, 1000, 200);
		control.win_menu = Make("win_menu", gui);
		Make("Win", control.win_menu, 1000);
		control.pause_menu = Make("pause_menu", gui);
		GameObject fader = Make("ScreenFader", gui);
		// Alpha starts at 0, and ScreenFader adds deltaTime, 0.02 per frame, so a fade takes 50
		// frames to reach 1.
		fader.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		control.screenFader = fader.AddComponent<ScreenFader>();

		GameObject rig = Make("Cam");
		control.my_camera = rig.AddComponent<Cam>();
		control.camera = Make("camera", rig);
		control.camera.AddComponent<Camera>();

		// The car comes before the player, so on foot the life bar shows the player's health.
		GameObject car = Make("red_car", null, 20, 0, 20);
		Box(car, 2, 1, 4);
		// A disabled script gets no Start or Update from Engine.Frame until it is enabled.
		car.AddComponent<RCCCarControllerV2>().enabled = false;
		Damage_car damage = car.AddComponent<Damage_car>();
		damage.control = control;
		damage.cameras = car.AddComponent<Cameras>();
		damage.cameras.name_car = "red_car";
		control.car_transform = car.transform;
		control.car_body = Make("body", car);
		control.car_body.AddComponent<MeshRenderer>();
		control.car_salon = Hidden(Make("salon", car));
		control.lightP = Hidden(Make("light", car));
		control.lightP.AddComponent<Light>();
		// As a child of the car, this trigger shares the car's root, so Step never pairs it with
		// the car's own box, only with boxes of other objects.
		Box(Make("collider", car, 0, 0, 0, "Player_red_car"), 2, 1, 4, true);

		GameObject player = Make("Player", null, 0, 0, 0, "Player");
		Box(player, 1, 2, 1);
		player.AddComponent<MeshRenderer>();
		player.AddComponent<Animator>();
		player.AddComponent<CharacterController>();
		Move_player walk = player.AddComponent<Move_player>();
		walk.control = control;
		walk.joy = player.AddComponent<Joy>();
		control.Player = player;
		control.View = new GameObject[7];
		// Views 0 to 4 sit on the car at local z from -6 to -2; views 5 and 6 follow the player.
		for (int i = 0; i < 5; i++) control.View[i] = Make("View" + i, car, 0, 2, i - 6);
		control.View[5] = Make("View5", player, 0, 2, -4);
		control.View[6] = Make("View6", player, 0, 6, -1);
		GameObject body = Make("player_body", player);
		Box(body, 1, 2, 1, true);
		Death_player health = body.AddComponent<Death_player>();
		health.control = control;
		health.player = player;
		GameObject detector = Make("player_detected", player);
		// The detector is a 300 by 300 trigger centred on the player. While the player is at the
		// origin, a point_car box at (100, 0, 100) overlaps it, since 100 is less than (300 + 1) /
		// 2.
		Box(detector, 300, 10, 300, true);
		control.player_detected = detector;
		Res_Car traffic = detector.AddComponent<Res_Car>();
		traffic.control = control;
		// The seven car slots here and the three man slots below match the templates made in
		// Register.
		traffic.car = new int[7];
		traffic.aicaars = new GameObject[0];
		traffic.maxaicars = 3;
		detector.AddComponent<Res_Man>().man = new int[3];
		// parked_car and far_car have no Box, so they take no part in physics.
		detector.AddComponent<Hide_car>().car = new[] { Make("parked_car", null, 30, 0, 40), Make("far_car", null, 300, 0, 300) };

		// Survival only swaps the timer class; both timers get the same label and Tsprite.
		if (survival) {
			timerlvl8 clock = Make("Timer").AddComponent<timerlvl8>();
			clock.timer = Label("timer_text", gui).gameObject;
			clock.Tsprite = Make("Tsprite", gui);
		} else {
			Timer clock = Make("Timer").AddComponent<Timer>();
			clock.timer = Label("timer_text", gui).gameObject;
			clock.Tsprite = Make("Tsprite", gui);
		}
		GameObject zone = Make("end_zone", null, 60, 0, 20);
		Box(zone, 4, 2, 4, true);
		zone.AddComponent<end_mission2>();

		ShopScript shop = Make("Shop", gui).AddComponent<ShopScript>();
		shop.upSliders = new Slider[5];
		shop.upTextCost = new Text[5];
		shop.btnBuyUp = new GameObject[5];
		// costStartValue stays all zero; each of the five sliders below has a maximum of 3.
		shop.costStartValue = new float[5];
		for (int i = 0; i < 5; i++) {
			shop.upSliders[i] = Make("slider" + i, shop.gameObject).AddComponent<Slider>();
			shop.upSliders[i].maxValue = 3;
			shop.upTextCost[i] = Label("cost" + i, shop.gameObject);
			shop.btnBuyUp[i] = Make("buy" + i, shop.gameObject);
		}
		shop.scoreText = Label("shop_score", shop.gameObject);
		shop.antiRadarCost = 50;
		shop.antiRadarCostText = Label("antiradar_cost", shop.gameObject);
		shop.antiRadarCostText.text = "50";
		shop.antiRadarTimerText = Label("antiradar_timer", shop.gameObject);
		shop.antiRadarBuyBtn = Make("antiradar_buy", shop.gameObject);
		shop.antiradar = Hidden(Make("antiradar", gui));
		shop.antiRadarText = Label("antiradar_text", shop.antiradar);
		shop.startHealthCh = 10;
		shop.healthChPerLvl = 5;
		shop.startHealthCar = 10;
		shop.startHealthCarPerLvl = 5;
		shop.startMaxSpeed = 100;
		shop.maxSpeedPerLvl = 10;
		shop.startSteer = 30;
		shop.steerPerLvl = 5;
		shop.startAcceleration = 20;
		shop.accelerationPerLvl = 4;

		ShowHideBtn buttons = Make("ShowHideBtn").AddComponent<ShowHideBtn>();
		buttons.g1 = control.kppD_btn;
		buttons.g2 = control.kppR_btn;
		buttons.b1 = control.ugon;
		// gaz_btn has no Control field, so it is found by name; it was made earlier in this
		// method.
		buttons.b2 = GameObject.Find("gaz_btn");
		Make("map_marker", null, 0, 50, 0).AddComponent<pointChar>();
		Make("map_edge", null, 200, 0, 20).AddComponent<postranslate>().point = detector.transform;
		next_point first = Make("route1", null, 10, 0, 30).AddComponent<next_point>();
		// route2 starts hidden, and the two points name each other as next, forming a loop of two.
		next_point second = Hidden(Make("route2", null, 10, 0, 40)).AddComponent<next_point>();
		first.next_WP = second.gameObject;
		second.next_WP = first.gameObject;
		Box(first.gameObject, 2, 2, 2, true);
		Box(second.gameObject, 2, 2, 2, true);
		foreach (GameObject marker in new[] { Make("marker1", null, 40, 0, 0), Make("marker2", null, -40, 0, 0) }) {
			marker.AddComponent<MeshRenderer>();
			marker.AddComponent<Point>();
		}
		Point_car[] points = new Point_car[4];
		for (int i = 0; i < 4; i++) {
			// The four points are the corners (60, 60), (100, 60), (100, 100) and (60, 100), in
			// that order.
			points[i] = Make("point_car", null, i == 0 || i == 3 ? 60 : 100, 0, i < 2 ? 60 : 100).AddComponent<Point_car>();
			Box(points[i].gameObject, 1, 1, 1, true);
		}
		// (i + 1) % 4 links the last point back to the first, so Ai_Car goes round the square.
		for (int i = 0; i < 4; i++) points[i].next = points[(i + 1) % 4].gameObject;
		// Both objects are named point_man; Play.Find returns the first, since both are active.
		Box(Make("point_man", null, 30, 0, 40), 1, 1, 1, true);
		Box(Make("point_man", null, -30, 0, 40), 1, 1, 1, true);
		Box(Make("bot", null, -20, 0, 60, "bot"), 1, 2, 1);
		Box(Make("Water", null, -60, 0, -60), 10, 1, 10);

		ini setup = Make("Environment").AddComponent<ini>();
		setup.dirLight = Make("Sun").AddComponent<Light>();
		setup.DaySky = new Material("day_sky");
		setup.NightSky = new Material("night_sky");
		setup.DayColor = new Color(0.8f, 0.8f, 0.9f);
		setup.NightColor = new Color(0.1f, 0.1f, 0.2f);
		setup.dirDayColor = new Color(1, 0.95f, 0.8f);
		setup.dirNightColor = new Color(0.3f, 0.3f, 0.5f);
		// Sky becomes a template with no resource path, so it is reachable only through
		// setup.prefab.
		setup.prefab = new[] { Engine.Asset(Make("Sky")) };
	}

	static void Waypoints()
	{
		Waypoint[] nodes = new Waypoint[5];
		// Nodes 0 to 3 form a 4 by 4 square; node 4 stands apart at (20, 0).
		float[,] spots = { { 0, 0 }, { 4, 0 }, { 4, 4 }, { 0, 4 }, { 20, 0 } };
		for (int i = 0; i < 5; i++) nodes[i] = Make("Node" + i, null, spots[i, 0], 0, spots[i, 1], "Node").AddComponent<Waypoint>();
		// Each ring node lists its next and previous node, e.g. node 0 lists 1 and, via (i + 3) %
		// 4, 3.
		for (int i = 0; i < 4; i++) nodes[i].possibleNodes = new[] { nodes[(i + 1) % 4].gameObject, nodes[(i + 3) % 4].gameObject };
		// Node 4 leads only to node 0, and no node leads to node 4.
		nodes[4].possibleNodes = new[] { nodes[0].gameObject };
		nodes[2].actionNode = true;
		Make("Train4", null, 60, 0, 0);
		GameObject Walker(string name, float x, float z)
		{
			GameObject walker = Make(name, null, x, 0, z, "Player");
			walker.AddComponent<Animator>();
			AI ai = walker.AddComponent<AI>();
			ai.speed = 1;
			ai.doesActions = true;
			ai.dontBackTrack = true;
			return walker;
		}
		Walker("walker", 0, 0.5f);
		Walker("exit_walker", 20, 2).GetComponent<AI>().exitObj = nodes[4].gameObject;

		GameObject view = Make("MainCamera", null, 0, 50, 0);
		// Turned 90 degrees about x, the camera at height 50 looks straight down at the nodes.
		view.transform.rotation = Quaternion.Euler(90, 0, 0);
		view.AddComponent<Camera>();
		CameraGUI demo = view.AddComponent<CameraGUI>();
		demo.stats = true;
		// The AI walker is taken out of the scene by Engine.Asset and handed to CameraGUI as a
		// template.
		demo.AI = Engine.Asset(Walker("AI", 0, 0));
		demo.nextScene = "Screen2";
		// The ground's top face is at y 0: its centre is at -0.5 and its half height is 0.5.
		Box(Make("Ground", null, 0, -0.5f, 0, "Ground"), 200, 1, 200);
		GameObject tester = Make("TestAnim");
		tester.AddComponent<TestAnim>().animator = tester.AddComponent<Animator>();
		GameObject mover = Make("movetest", null, 10, 0, 10);
		mover.AddComponent<CharacterController>();
		mover.AddComponent<movetest>();
	}
}
