/*
 * Builds the game's scenes in code and drives them from text commands. Start registers five scene
 * builders with Host, resets Host and loads one scene. Command turns each line into Input flags
 * plus Host frames, into trigger messages sent directly, or into a printout of active objects. The
 * builders share helpers that each add one part (Make places an object, Sprite adds a renderer,
 * Touchable a collider, Btn a Button with an action name) and pass the results to the game's
 * manager components through public fields. Main feeds commands from standard input, while the
 * tests call Start and Command directly.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// The first argument picks the starting scene, Cover by default, and the JumpGame folder
		// under local application data becomes the persistent data path where preferences are
		// saved.
		Start(args.Length > 0 ? args[0] : "Cover", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JumpGame"));
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	public static void Start(string scene, string dataPath) {
		Host.Scenes["Cover"] = Cover;
		Host.Scenes["Preload"] = Preload;
		Host.Scenes["MainMenu"] = MainMenu;
		Host.Scenes["Loading"] = Loading;
		Host.Scenes["Gameplay"] = Gameplay;
		// Reset clears objects, pending jobs, time scale and cached preferences first, so each
		// call to Start, one per test, begins from a clean host. The scene name must be one of the
		// five keys above, or the dictionary lookup in Load throws.
		Host.Reset(dataPath);
		Host.Load(scene);
	}

	public static void Command(string line) {
		// Splits at the first space only, so "key Escape" gives the command key with the argument
		// Escape, and a blank line gives the empty command.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0]) {
		case "wait":
			// Runs round(seconds / Host.Step) frames, so with the 0.02 s step "wait 5.8" runs 290
			// frames; the invariant culture keeps the decimal point fixed.
			Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "tap":
		case "slide":
			Touch(arg, words[0] == "slide");
			break;
		case "key":
			// The key reads as released for exactly one frame, because Frame clears keyUp when it
			// ends; the argument must name a KeyCode member.
			Input.keyUp = Enum.Parse<KeyCode>(arg);
			Host.Frame();
			break;
		case "hit":
			Hit(arg);
			break;
		case "show":
			Show();
			break;
		case "":
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static GameObject Active(string name) {
		GameObject go = Host.Objects.LastOrDefault(o => o.name == name && o.activeInHierarchy);
		if (go == null) {
			Console.WriteLine("no active object " + name);
		}
		return go;
	}

	static void Touch(string name, bool slide) {
		GameObject go = Active(name);
		if (go == null) {
			return;
		}
		Input.mousePosition = go.transform.position;
		// Press and release go into separate frames because Frame clears both button flags at its
		// end, and TouchManager must see the press first to remember the object.
		Input.buttonDown = true;
		Host.Frame();
		if (slide) {
			// Moving the pointer off every collider before release makes TouchManager send
			// OnTouchExit instead of OnTouchUp, which is all that separates a slide from a tap.
			Input.mousePosition = new Vector3(-1000, -1000, 0);
			Host.Frame();
		}
		Input.buttonUp = true;
		Host.Frame();
	}

	static void Hit(string name) {
		GameObject go = Active(name);
		GameObject player = GameObject.FindWithTag("Player");
		if (go != null && player != null) {
			// With no physics step, the contact is delivered by message both ways: the object gets
			// the player's collider and the player gets the object's. Nothing is sent unless both
			// are active.
			go.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
			player.SendMessage("OnTriggerEnter2D", go.GetComponent<Collider2D>());
		}
	}

	static void Show() {
		foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy)) {
			SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
			TextMesh tm = go.GetComponent<TextMesh>();
			Console.WriteLine(go.name + " at " + go.transform.position + " scale " + go.transform.localScale
				+ (sr != null ? " alpha " + sr.color.a.ToString("0.##") : "") + (tm != null ? " text \"" + tm.text + "\"" : ""));
		}
	}

	static GameObject Make(string name, float x, float y, Transform parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		return go;
	}

	static GameObject Sprite(string name, float x, float y, Transform parent = null, bool active = true) {
		GameObject go = Make(name, x, y, parent, active);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static GameObject Touchable(string name, float x, float y, Transform parent = null) {
		GameObject go = Sprite(name, x, y, parent);
		// Touchables sit at z = -1 so that OverlapPoint, which takes the collider with the lowest
		// z, prefers them over a z = 0 trigger at the same spot.
		go.transform.localPosition = new Vector3(x, y, -1);
		go.AddComponent<Collider2D>();
		return go;
	}

	static void Btn(string name, string action, float x, float y, Transform parent = null) {
		Touchable(name, x, y, parent).AddComponent<Button>().action = action;
	}

	static GameObject Sound(string name, bool playOnAwake = false, bool active = true) {
		GameObject go = Make(name, 0, 0, null, active);
		go.AddComponent<AudioSource>().playOnAwake = playOnAwake;
		return go;
	}

	static TextMesh Text(string name, float x, float y, Transform parent = null) {
		return Make(name, x, y, parent).AddComponent<TextMesh>();
	}

	static GameObject Trigger(string name, string tag, float x, float y, Transform parent = null) {
		GameObject go = Make(name, x, y, parent);
		go.tag = tag;
		go.AddComponent<Collider2D>();
		return go;
	}

	static void Camera() {
		GameObject cam = Make("Main Camera", 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<UnityEngine.Camera>();
		cam.AddComponent<TouchManager>();
		Sound("Klik");
	}

	static void Cover() {
		Camera();
		Make("AdManager", 0, 0).AddComponent<AdManager>();
		_coverManager cover = Make("CoverManager", 0, 0).AddComponent<_coverManager>();
		cover.soundSplash1 = Sound("Splash1", true, false);
		cover.soundSplash2 = Sound("Splash2", false, false);
		cover.splash = Sprite("Splash", 0, 0).AddComponent<Animator>();
		cover.black = Sprite("Black", 0, 0);
	}

	static void Preload() {
		Camera();
		Sound("Music", true).AddComponent<DontDestroyBGM>();
	}

	static void MainMenu() {
		Camera();
		ButtonManager menu = Make("GameManager", 0, 0).AddComponent<ButtonManager>();
		menu.black = Sprite("Black", 0, 0);
		Btn("Play", "PlayGame", 0, 3);
		Btn("Option", "Option", 0, 0);
		Btn("Quit", "Quit", 0, -3);
		Touchable("Achievement", -3, -6).AddComponent<_Achievement>();
		Touchable("Leaderboard", 3, -6).AddComponent<_Leaderboard>();
		menu.OptionUI = Make("OptionUI", 0, 0, null, false);
		Transform option = menu.OptionUI.transform;
		Btn("SoundFX", "SoundFX", 4, 3, option);
		menu.SfxCentang = Sprite("SfxCentang", 6, 3, option);
		Btn("SoundBgm", "SoundBgm", 4, 0, option);
		menu.BgmCentang = Sprite("BgmCentang", 6, 0, option);
		Btn("Back", "Back", 4, -3, option);
	}

	static void Loading() {
		Camera();
		LoadingManager loading = Make("LoadingManager", 0, 0).AddComponent<LoadingManager>();
		loading.black = Sprite("Black", 0, 0);
		loading.instruction = Sprite("Instruction", 0, 10);
	}

	static void Gameplay() {
		Camera();
		GameObject obstacle = Trigger("Obstacle", "Obstacle", 0, 0);
		obstacle.AddComponent<MovingObstacles>().speed = 1;
		Trigger("Spawn", "Spawn", 0, 5, obstacle.transform);
		// Prefab takes the obstacle and its Spawn child out of Host.Objects, so they never update
		// or get found and serve only as the template in instantiateObstacle; copies keep the
		// Spawn child five units above.
		Host.Prefab(obstacle);
		GameManager game = Make("GameManager", 0, 10).AddComponent<GameManager>();
		game.instantiateObstacle = new[] { obstacle };
		game.highText = Text("Distance", 0, 8);
		game.black = Sprite("Black", 0, 0);
		game.ring = Sprite("Ring", 0, -3);
		game.partikelDie = Sprite("Particles", 0, -3, null, false);
		game.BgGetReady = Sprite("BgGetReady", 0, 0, null, false);
		game.getReady1 = Sprite("GetReady1", 0, 12);
		game.getReady2 = Sprite("GetReady2", 0, 12);
		game.Instruksi = Sprite("Instruction", 0, 0);
		game.SFX = new[] { Sound("GetReady1Sfx"), Sound("GetReady2Sfx"), Sound("Music"), Sound("CrashSfx") };
		Btn("Pause", "Pause", 3, 8);
		game.PauseUI = Make("PauseUI", 0, 0, null, false);
		Btn("Resume", "ResumePause", 0, 0, game.PauseUI.transform);
		game.FailUI = Make("FailUI", 0, 0, null, false);
		Transform fail = game.FailUI.transform;
		game.yourScore = Text("YourScore", 0, 2, fail);
		game.bestScore = Text("BestScore", 0, 1, fail);
		Btn("PlayAgain", "PlayAgain", -3, -2, fail);
		Btn("MainMenu", "MainMenu", -1, -2, fail);
		Btn("Exit", "ExitGame", 1, -2, fail);
		Btn("Share", "Share", 3, -2, fail);
		// The Player tag is what Hit looks up through FindWithTag, and this collider is what Hit
		// hands to the other object.
		Trigger("Player", "Player", 0, -3).AddComponent<Player>();
		for (int i = 0; i < 2; i++) {
			GameObject tile = Trigger("Tile" + i, "Untagged", 0, 12 * i);
			tile.AddComponent<SpriteRenderer>();
			tile.AddComponent<BackgrounKotakMove>().kotak = tile;
		}
	}
}
