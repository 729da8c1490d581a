// The engine's part of the game: builds the scenes as the editor would, runs the frames and takes the
// player's typed commands. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Starts a new game, prints the first scene, then plays one command per input line until quit,
	/// end of input or the game quits.
	/// </summary>
	static void Main ()
	{
		Start ();
		Command ("show");
		string line;
		// Checking Runtime.quit before ReadLine stops reading once the game has quit, even during
		// Start's frames.
		while (!Runtime.quit && (line = Console.ReadLine ()) != null && Command (line)) {
		}
	}

	/// <summary>A new game: empty PlayerPrefs, the objects that live across scenes, then the menu.</summary>
	public static void Start ()
	{
		// Reset destroys every object and clears PlayerPrefs and timers; the scene table is not
		// cleared, so each key below is just reassigned.
		Runtime.Reset ();
		Runtime.scenes ["Menu"] = Menu;
		Runtime.scenes ["Loading"] = () => Obj ("Loading").AddComponent<Loading> ();
		Runtime.scenes ["Theme1"] = Theme1;
		Runtime.scenes ["LevelComplete"] = () => Fill (Obj ("LevelComplete").AddComponent<LevelComplete> ()).rateUspage.SetActive (false);
		Runtime.scenes ["LevelFail"] = () => Fill (Obj ("LevelFail").AddComponent<LevelFail> ()).RateUsPage.SetActive (false);

		var sound = new GameObject ("SoundManager");
		sound.AddComponent<AudioSource> ();
		sound.AddComponent<SoundManager> ().BGClip = new[] { "menu music", "game music", "level complete music", "level fail music" }
			.Select (n => new AudioClip { name = n }).ToArray ();
		var services = new GameObject ("Services");
		services.AddComponent<InAppPurchaseManager> ();
		services.AddComponent<PushNotificator> ();
		services.AddComponent<gameConfigs> ();
		services.AddComponent<PlusButtonsAPIExample> ();
		services.AddComponent<WebViewExit> ();
		// Kept, Services and its children survive every scene load and stay out of sceneObjects,
		// so show never lists them.
		UnityEngine.Object.DontDestroyOnLoad (services);
		// LoadLevel only records the name; the first frame builds and wakes the menu, and the
		// three frames let its Start and first Updates run.
		Application.LoadLevel ("Menu");
		Frames (3);
	}

	static void Frames (int n)
	{
		for (int i = 0; i < n && !Runtime.quit; i++)
			Runtime.Step (0.02f);
	}

	/// <summary>Reads one typed command and plays it; false when the game ends.</summary>
	public static bool Command (string line)
	{
		// Text after '#' is dropped and runs of spaces collapse: 'click  A.B  2 # note' gives
		// click, A.B and 2.
		var words = line.Split ('#') [0].Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string arg = words.Length > 1 ? words [1] : null;
		switch (words [0]) {
		case "quit":
			return false;
		case "click":
			Click (arg, words.Length > 2 ? words [2] : null);
			break;
		// If a key name or number fails to parse, the guard fails and the line reaches the
		// unknown-command message.
		case "key" when Enum.TryParse (arg, out KeyCode key):
			Runtime.Press (key);
			break;
		case "wait" when float.TryParse (arg, out float seconds):
			// Splits the time into equal steps of at most 0.1 s: 'wait 0.25' runs 3 steps of about
			// 0.083 s; zero or less runs none.
			int frames = (int)Math.Ceiling (seconds / 0.1f);
			for (int i = 0; i < frames && !Runtime.quit; i++)
				Runtime.Step (seconds / frames);
			break;
		case "drive" when float.TryParse (arg, out float kmh):
			var car = Car ();
			if (car)
				car.rigid.velocity = car.transform.forward * (kmh / 3.6f);
			break;
		case "hit":
		case "enter":
		case "exit":
			Touch (words [0], arg);
			break;
		case "push":
			// Each later word splits at '=' into a key and a string value: 'push level=3 open'
			// gives level=3 and open=open.
			OneSignal.Receive ("push", words.Skip (1).Select (w => w.Split ('=')).ToDictionary (kv => kv [0], kv => (object)kv.Last ()), false);
			break;
		case "show":
			Console.WriteLine ("Scene " + Runtime.scene);
			// Lists active objects of the current scene with a Text's text or else an Image's
			// fillAmount, e.g. 0.5 as 0.50.
			foreach (var o in Runtime.sceneObjects)
				Console.WriteLine ("  " + o.name + (o.GetComponent<Text> () ? ": " + o.GetComponent<Text> ().text
					: o.GetComponent<Image> () ? ": " + o.GetComponent<Image> ().fillAmount.ToString ("0.00") : ""));
			break;
		case "prefs":
			foreach (var p in Runtime.prefs)
				Console.WriteLine (p.Key + " = " + p.Value);
			break;
		default:
			Console.WriteLine ("Unknown command: " + line.Trim () + " (click, key, wait, drive, hit, enter, exit, push, show, prefs, quit)");
			// An unknown command runs no frames, so game time stands still.
			return true;
		}
		// Every handled command, even one that found nothing to act on, runs three frames before
		// the next line is read.
		Frames (3);
		return !Runtime.quit;
	}

	static RCC_CarControllerV3 Car ()
	{
		if (!RCC_CarControllerV3.instance)
			Console.WriteLine ("There is no car here.");
		return RCC_CarControllerV3.instance;
	}

	static void Click (string target, string arg)
	{
		// The target is 'Type.Method'; none, an unknown type, no dot or more than one dot all end
		// in 'Nothing to click'.
		var parts = (target ?? "").Split ('.');
		var type = parts [0] == "" ? null : typeof (Menu).Assembly.GetType (parts [0]);
		var method = parts.Length == 2 && type != null ? type.GetMethod (parts [1], BindingFlags.Public | BindingFlags.Instance) : null;
		// The receiver is the first component of that type on an active, non-kept object, so
		// scripts on Services can't be clicked.
		var script = type == null ? null : Runtime.sceneObjects.SelectMany (o => o.GetComponents<Component> ()).FirstOrDefault (type.IsInstanceOfType);
		if (method == null || !script) {
			Console.WriteLine ("Nothing to click: " + target);
			return;
		}
		// An int parameter takes the third word when it parses as a number; any other parameter
		// gets the active object of that name; a parameterless method needs no third word.
		var args = method.GetParameters ().Select (p => p.ParameterType == typeof (int) && int.TryParse (arg, out int n) ? n : (object)GameObject.Find (arg ?? "")).ToArray ();
		if (args.Any (a => a == null))
			Console.WriteLine ("Nothing named " + arg);
		else
			try {
				method.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
	}

	// The car meets the named object's collider: a tagged one first, as the zombies carry theirs on a child.
	static void Touch (string how, string name)
	{
		var other = GameObject.Find (name ?? "");
		// Enabled colliders of the object and all its descendants, its own first; an unknown or
		// missing name gives none.
		var colliders = other ? Tree (other).SelectMany (o => o.GetComponents<Collider> ()).Where (c => c.enabled).ToList () : new List<Collider> ();
		// For 'hit Walker1' the list holds Walker1's untagged collider and Walker1Body's, tagged
		// EnemyZombie, so the body is chosen.
		var with = colliders.FirstOrDefault (c => c.tag != "Untagged") ?? colliders.FirstOrDefault ();
		var car = Car ()?.gameObject;
		if (with == null && car)
			Console.WriteLine ("Nothing to " + how + ": " + name);
		if (with == null || !car)
			return;
		if (how == "hit") {
			// Each side gets OnCollisionEnter with a Collision naming the other and one contact at
			// the met collider's position.
			car.SendMessage ("OnCollisionEnter", new Collision (with.gameObject, with.transform.position));
			with.gameObject.SendMessage ("OnCollisionEnter", new Collision (car, with.transform.position));
		}
		// enter sends OnTriggerEnter then OnTriggerStay, exit sends OnTriggerExit, hit none; the
		// car gets the met collider, the other side the car's first Collider.
		foreach (var message in how == "enter" ? new[] { "OnTriggerEnter", "OnTriggerStay" } : how == "exit" ? new[] { "OnTriggerExit" } : new string[0]) {
			car.SendMessage (message, with);
			with.gameObject.SendMessage (message, car.GetComponent<Collider> ());
		}
	}

	static IEnumerable<GameObject> Tree (GameObject o) =>
		new[] { o }.Concat (Enumerable.Range (0, o.transform.childCount).SelectMany (i => Tree (o.transform.GetChild (i).gameObject)));

	// Scene building: blank placeholder objects, named after the fields they fill, stand in for art.

	static GameObject Obj (string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
	{
		var o = new GameObject (name);
		o.transform.parent = parent ? parent.transform : null;
		o.transform.position = new Vector3 (x, 0, z);
		// Set after parenting; the scripts of an inactive object get no Awake until it is
		// activated.
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component => Obj (name, parent).AddComponent<T> ();

	static GameObject[] Many (string name, int count, GameObject parent = null) =>
		Enumerable.Range (1, count).Select (i => Obj (name + i, parent)).ToArray ();

	/// <summary>Fills each empty GameObject, Text, Image or Sprite field of the script with a placeholder.</summary>
	static T Fill<T> (T script, GameObject parent = null, bool active = true) where T : Component
	{
		// Only public fields of T that are still null are filled, so fields set before the call
		// are kept; other field types are skipped.
		foreach (var f in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.GetValue (script) == null)) {
			// Only GameObject placeholders take the active flag; Text and Image ones are always
			// active.
			if (f.FieldType == typeof (GameObject))
				f.SetValue (script, Obj (f.Name, parent, active));
			else if (f.FieldType == typeof (Text) || f.FieldType == typeof (Image))
				f.SetValue (script, Obj (f.Name, parent).AddComponent (f.FieldType));
			else if (f.FieldType == typeof (Sprite))
				f.SetValue (script, new Sprite { name = f.Name });
		}
		return script;
	}

	static void Menu ()
	{
		var cars = Add<CarSelection> ("carselectionPage");
		var garage = cars.gameObject;
		cars.Cars = Many ("Car", 5, garage);
		cars.specs = Many ("specs", 5, garage);
		// Each car gets a hidden CarsUpgrade child and a shown carbfupgrade child, numbered to
		// match: Car3 holds CarsUpgrade3.
		cars.CarsUpgrade = cars.Cars.Select ((car, i) => Obj ("CarsUpgrade" + (i + 1), car, false)).ToArray ();
		cars.carbfupgrade = cars.Cars.Select ((car, i) => Obj ("carbfupgrade" + (i + 1), car)).ToArray ();
		cars.CarCost = new[] { 0, 3000, 6000, 10000, 15000 };
		cars.CarUpgradeCost = new[] { 1000, 2000, 3000, 4000, 5000 };
		Fill (cars, garage);
		var levels = Add<levelselection> ("levelSelectionPage").gameObject;
		levels.GetComponent<levelselection> ().levelLocks = Many ("Lock", 25, levels);
		var menu = Add<global::Menu> ("Menu");
		menu.carselectionPage = garage;
		menu.levelSelectionPage = levels;
		menu.menuPage = Obj ("menuPage");
		menu.Totalcoins = Add<Text> ("Totalcoins", menu.menuPage);
		menu.levelNum = Add<Text> ("levelNum", menu.menuPage);
		menu.cars = Many ("MenuCar", 5);
		Fill (menu);
	}

	static void Theme1 ()
	{
		var gm = Add<GameManager> ("GameManager");
		gm.levelTarget = 10;
		gm.ingameHud = Obj ("ingameHud");
		gm.targetPanel = Obj ("targetPanel", null, false);
		gm.HelpPopupPage = Obj ("HelpPopupPage", null, false);
		// Each name is both the new object's name and the GameManager field it fills, hung under
		// the given panel.
		Put (gm, gm.ingameHud, (f, p) => Add<Text> (f, p), "timertext", "CoinsText", "targetText", "HealthReducingText");
		Put (gm, gm.targetPanel, (f, p) => Add<Text> (f, p), "TargetCountText", "TargetPZCountText", "TargetTimeValue", "PowerUPCountText");
		Put (gm, gm.HelpPopupPage, (f, p) => Obj (f, p, false), "AccelHelp", "breakHelp", "leftHelp", "rightHelp", "playerHealthHelp",
			"targetPPHelp", "coinspopupHelp", "CamPopupHelp", "blasterHelp", "diffuseHelp", "TImerPHelp", "powerboosterPHelp");
		gm.timerBG = Obj ("timerBG", gm.ingameHud);
		gm.PlayerHealthBar = Add<Image> ("PlayerHealthBar", gm.ingameHud).gameObject;
		gm.levels = Many ("level", 5);
		// PlayerCar builds each car inactive, so no car script wakes until one is activated.
		gm.cars = Enumerable.Range (1, 5).Select (i => PlayerCar ("PlayerCar" + i)).ToArray ();
		gm.cam1 = Obj ("cam1", null, true, 0, -6);
		gm.cam2 = Obj ("cam2");
		gm.cam1.AddComponent<CompleteCameraController> ();
		Obj ("RCCMainCamera", null, true, 0, -8);
		gm.orbitCam = Add<OrbitCam> ("OrbitCam").gameObject;
		gm.orbitCam.transform.position = new Vector3 (0, 3, -10);
		Obj ("TargetPoint1", null, true, 0, 3).tag = "TargetPoint";
		Obj ("TargetPoint2", null, true, 0, -3).tag = "TargetPoint";
		// false builds the particle objects inactive; the Allparticles object itself stays active.
		Fill (Add<Allparticles> ("Allparticles"), null, false);
		var power = Add<fillingscript> ("fillingscript");
		power.fillsetup = Obj ("fillsetup", power.gameObject);
		Fill (power, power.fillsetup);

		var plane = Add<waypointscript> ("plane");
		// Each tuple is x, z and a z-axis roll in degrees, giving square corners at ±60; the plane
		// starts on the first.
		plane.wayPoints = new[] { (-60, 60, 0), (60, 60, 30), (60, -60, 0), (-60, -60, 330) }.Select ((p, i) => {
			var w = Obj ("wayPoint" + (i + 1), plane.gameObject, true, p.Item1, p.Item2).transform;
			w.rotation = Quaternion.Euler (0, 0, p.Item3);
			return w;
		}).ToArray ();
		plane.transform.position = plane.wayPoints [0].position;
		plane.Child = Obj ("planeModel", plane.gameObject);
		plane.isLoop = true;
		plane.Patrolspeed = 40;
		Add<RotateAround> ("windmill");
		Add<RotateCam> ("skyCamera");
		foreach (var park in new[] { "ParkTriggerFront", "ParkTriggerBack" })
			Add<Collider> (park).gameObject.tag = park;

		// Runners and power-up zombies share corners at ±25; the walkers' path has four pathPoint
		// children at ±30.
		var refPoints = new[] { (-25, 25), (25, 25), (25, -25), (-25, -25) }.Select ((p, i) => Obj ("refPoint" + (i + 1), null, true, p.Item1, p.Item2).transform).ToArray ();
		var path = Obj ("path");
		foreach (var (x, z) in new[] { (-30, 30), (30, 30), (30, -30), (-30, -30) })
			Obj ("pathPoint", path, true, x, z);
		// For i from 1 to 4: Zombie at (12i, 20), Walker at (-30, 10i) with its own collider,
		// Runner at (25, -10i); Zombie2 sits at (24, 20).
		for (int i = 1; i <= 4; i++) {
			Zombie<EnemyZombie> ("Zombie" + i, 12 * i, 20);
			var walker = Zombie<ZombieMovement> ("Walker" + i, -30, 10 * i);
			walker.pathparent = path.transform;
			walker.gameObject.AddComponent<Collider> ();
			Zombie<RunnerZombie> ("Runner" + i, 25, -10 * i).refPoints = refPoints;
		}
		foreach (var (name, type) in new[] { ("DeformZombie", ZombieType.DeformZ), ("BlasterZombie", ZombieType.BlasterZ), ("FireZombie", ZombieType.FireZ) })
			Zombie<EnemyZombie> (name, -12, -20).Ztype = type;
		foreach (var type in new[] { ZombieType.HealthPZ, ZombieType.TimePZ, ZombieType.ShieldPZ, ZombieType.DiffusePZ, ZombieType.NitroPZ }) {
			// Named after their type and tagged PZombie, which also gives each body a
			// PowerUpCollision.
			var pz = Zombie<PowerUpZombie> (type.ToString (), 20, 20, null, "PZombie");
			pz.Ztype = type;
			pz.refPoints = refPoints;
		}
		gm.FirstLevelEnemies = new[] { GameObject.Find ("Zombie1"), GameObject.Find ("Zombie2") };
		gm.InstantiateZombie = Obj ("InstantiateZombie");
		for (int i = 1; i <= 4; i++)
			Zombie<EnemyZombie> ("Spawned" + i, -20, -10 * i, gm.InstantiateZombie);
		// Filled last, so only fields still empty get placeholders, built inactive.
		Fill (gm, null, false);
	}

	static void Put (object script, GameObject parent, Func<string, GameObject, object> make, params string[] fields)
	{
		// Every name must be a public field of the script's type.
		foreach (var f in fields)
			script.GetType ().GetField (f).SetValue (script, make (f, parent));
	}

	static GameObject PlayerCar (string name)
	{
		var car = Obj (name, null, false);
		car.tag = "Player";
		car.AddComponent<Collider> ();
		car.AddComponent<Rigidbody> ();
		car.AddComponent<RCC_CarControllerV3> ();
		var player = car.AddComponent<PlayerController> ();
		player.health = player.maxhealth = 100;
		player.FrontBfrUpgrade = Obj ("FrontBfrUpgrade", car);
		player.AfterUpgrade = Obj ("AfterUpgrade", car);
		car.AddComponent<CollisionManager> ();
		return car;
	}

	/// <summary>A zombie with its agent, animator, health bar and the tagged collider child the car meets.</summary>
	static T Zombie<T> (string name, float x = 0, float z = 0, GameObject parent = null, string tag = "EnemyZombie") where T : Enemy
	{
		var o = Obj (name, parent, true, x, z);
		o.AddComponent<NavMeshAgent> ().speed = 2;
		o.AddComponent<Animator> ();
		var zombie = o.AddComponent<T> ();
		// RunnerZombie gets RunnerZ and every other kind NormalEnenmy; callers may overwrite it.
		zombie.Ztype = typeof (T) == typeof (RunnerZombie) ? ZombieType.RunnerZ : ZombieType.NormalEnenmy;
		zombie.maxHealth = 3;
		var bar = Obj (name + "Health", o, true, x, z);
		bar.AddComponent<HealthLookCam> ();
		// Only a type with a public field named health gets the bar there; otherwise GetField
		// gives null and the bar is just a child.
		typeof (T).GetField ("health")?.SetValue (zombie, bar);
		var body = Obj (name + "Body", o, true, x, z);
		// This tagged Body is the collider Touch prefers; its colliderScript points back to the
		// zombie root.
		body.tag = tag;
		body.AddComponent<Collider> ();
		body.AddComponent<Rigidbody> ();
		body.AddComponent<colliderScript> ().parent = o;
		if (tag == "PZombie")
			body.AddComponent<PowerUpCollision> ().parent = o;
		return zombie;
	}
}
