// Plays the engine's part for the game's scripts: lays out the Menu and Game scenes, sends the
// engine's messages, runs frames and passes a player's input lines to the scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Engine {
	// The length of a frame in seconds, a power of two so that waits add up exactly.
	public const float frame = 1f / 16;
	/// <summary>
	/// Set by Load before the layout runs; Find's error message and Show both report it.
	/// </summary>
	public static string scene;

	// Replaces the scene with a new one, sends Awake and OnEnable, then Start, to its active
	// scripts, and runs its first frame.
	public static void Load (string sceneName) {
		// The layout is picked before anything is cleared, so an unknown scene name throws and
		// leaves the current scene as it was.
		Action layOut = sceneName switch {
			"Menu" => LayOutMenu,
			"Game" => LayOutGame,
			_ => throw new ArgumentException ("no scene named " + sceneName)
		};
		// A load that the new scene's own Awake, OnEnable or Start asks for stays pending and is
		// taken at the end of the next line that Run handles.
		SceneManager.pending = null;
		// Each GameObject adds itself to this list when it is made, so clearing it drops the old
		// scene and the layout's objects become the new one, in the order they were made.
		SceneManager.objects.Clear ();
		scene = sceneName;
		layOut ();
		// The list is taken once, after the layout. Objects that a script turns on during Awake or
		// OnEnable get no Awake or Start here, and an object that an earlier script turns off gets
		// no further messages, because SendMessage checks activeInHierarchy when it sends.
		List<GameObject> active = SceneManager.objects.Where (o => o.activeInHierarchy).ToList ();
		foreach (GameObject o in active) {
			o.SendMessage ("Awake");
			o.SendMessage ("OnEnable");
		}
		// Every Awake and OnEnable runs before any Start, so Start can rely on the values that all
		// Awake methods set.
		foreach (GameObject o in active) {
			o.SendMessage ("Start");
		}
		// The first frame runs without moving Time.time, so an Invoke with a delay of 0 runs in
		// it.
		Update ();
	}

	// Takes one input line of a form that README.md lists. A scene that a script loads replaces
	// the current one after the line.
	public static void Run (string line) {
		// Repeated spaces are ignored, and a blank line does nothing. A missing word throws
		// IndexOutOfRangeException, which Program prints as an error.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		if (words [0] == "wait") {
			// The invariant culture makes "0.5" read as one half whatever the machine's locale is.
			Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
		} else if (words [0] == "load") {
			SceneManager.LoadScene (words [1]);
		} else if (words [0] == "finish") {
			// Acts as if the bike reached the finish, by handing the Bike's Collider to the Finish
			// object's OnTriggerEnter.
			Find ("Finish").SendMessage ("OnTriggerEnter", Find ("Bike").GetComponent<Collider> ());
			Update ();
		} else {
			GameObject target = Find (words [0]);
			if (words [1] == "SetActive") {
				target.SetActive (bool.Parse (words [2]));
			} else if (words [1] == "value") {
				target.GetComponent<Slider> ().value = float.Parse (words [2], CultureInfo.InvariantCulture);
			} else {
				// With two words no argument is passed. A third word is passed as an int when it
				// parses as one ("OnBuy 1" passes 1) and as a string otherwise ("OnButton Next"
				// passes "Next"). Any later words are ignored.
				target.SendMessage (words [1], words.Length < 3 ? null : int.TryParse (words [2], out int number) ? number : words [2]);
			}
			// Every line other than wait and load is followed by one frame at the same Time.time.
			Update ();
		}
		// A requested load is taken only after the line's frame, so the old scene finishes the
		// line first.
		if (SceneManager.pending != null) {
			Load (SceneManager.pending);
		}
	}

	// Runs frames until the seconds have passed; scaled time passes by Time.timeScale.
	public static void Wait (float seconds) {
		// The loop counts whole frames, rounded up. "wait 0.5" runs 8 frames, "wait 0.4" runs 7
		// (0.4375 s), and 0 or less runs none. passed counts unscaled time, so frames still run
		// when timeScale is 0 even though Time.time does not move.
		for (float passed = 0; passed < seconds; passed += frame) {
			Time.time += frame * Time.timeScale;
			Update ();
		}
	}

	static void Update () {
		// The copy lets scripts make objects during Update; those objects get no Update until the
		// next frame. On each object, Update runs before its due invokes. Invokes also run on
		// inactive objects, because RunDueInvokes calls the method directly and not through
		// SendMessage.
		foreach (GameObject o in SceneManager.objects.ToList ()) {
			o.SendMessage ("Update");
			foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour> ()) {
				script.RunDueInvokes ();
			}
		}
	}

	public static GameObject Find (string name) {
		// If two objects share a name, the first one made is found.
		return SceneManager.objects.Find (o => o.name == name) ?? throw new ArgumentException ("no object named " + name + " in " + scene);
	}

	// What a player would see, and the values that the scripts keep.
	public static string Show () {
		IEnumerable<string> active = SceneManager.objects.Where (o => o.activeInHierarchy).Select (Describe);
		// Keys that were never set show as 0.
		IEnumerable<string> prefs = new [] { "CurrentCash", "CharactersUnlocked2", "CharactersUnlocked3", "LevelsUnlocked", "AdRemoval" }
			.Select (key => key + " " + PlayerPrefs.GetInt (key));
		return "scene " + scene + ", Time.timeScale " + Time.timeScale
			+ "\nactive: " + string.Join (", ", active)
			+ "\nPlayerPrefs: " + string.Join (", ", prefs)
			+ $"\nStaticClass: characterIndex {StaticClass.characterIndex}, levelIndex {StaticClass.levelIndex}, music {StaticClass.music}, volume {StaticClass.volume}, coinsearned {StaticClass.coinsearned}; loadLevelScreen {GameMenuHandler.loadLevelScreen}"
			+ $"\nControll_Manager: speed {Controll_Manager.speed}, left {Controll_Manager.left}, camerabuttonclick {Controll_Manager.camerabuttonclick}";
	}

	/// <summary>
	/// For example, the Coins object shows as Coins "300", and StartPoint as StartPoint (at 0, 0,
	/// 20).
	/// </summary>
	static string Describe (GameObject o) {
		string seen = o.name;
		if (o.GetComponent<Text> () is Text text) {
			seen += " \"" + text.text + "\"";
		}
		if (o.GetComponent<Slider> () is Slider slider) {
			seen += " (slider " + slider.value + ")";
		}
		if (o.GetComponent<AudioSource> () is AudioSource audio) {
			seen += " (audio volume " + audio.volume + ")";
		}
		Vector3 p = o.transform.position;
		// Objects at the origin, which is Vector3's default, are shown without a position.
		if (p != default) {
			seen += $" (at {p.x}, {p.y}, {p.z})";
		}
		return seen;
	}

	/// <summary>
	/// Every new object starts active, so SetActive(true) sends nothing, and SetActive(false) sends
	/// nothing either; OnEnable only follows a later SetActive(true).
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject made = new GameObject (name);
		made.transform.SetParent (parent?.transform);
		made.SetActive (active);
		return made;
	}

	static GameObject[] Make (string name, int count, GameObject parent, bool active) {
		// Names are numbered from 1, so a count of 10 makes Level1 to Level10.
		return Enumerable.Range (1, count).Select (i => Make (name + i, parent, active)).ToArray ();
	}

	// The Menu scene, with the character selection screen open.
	static void LayOutMenu () {
		GameObject screen = Make ("CharacterSelection");
		CharacterSelectionHandler selection = screen.AddComponent<CharacterSelectionHandler> ();
		screen.AddComponent<AudioSource> ();
		selection.buttonSound = new AudioClip ();
		// MainMenu sits at the root rather than under the screen, so hiding CharacterSelection
		// leaves it free to show.
		selection.mainMenu = Make ("MainMenu", null, false);
		selection.characterPreview = Make ("CharacterPreview", screen);
		// The characters are children of the preview, so hiding the preview hides every one of
		// them through activeInHierarchy.
		selection.characters = Make ("Character", 3, selection.characterPreview, true);
		selection.characterProperties = Make ("CharacterProperties", 3, selection.characterPreview, true);
		for (int i = 0; i < 3; i++) {
			foreach (string part in new [] { "Price", "Buy", "Lock" }) {
				// Each properties panel gets its own Price, Buy and Lock children;
				// CharacterProperties1 holds Price1, Buy1 and Lock1.
				Make (part + (i + 1), selection.characterProperties [i]);
			}
		}
		selection.nextButton = Make ("NextButton", selection.characterPreview);
		selection.lowCoins = Make ("LowCoins", screen, false);
		selection.coins = Make ("Coins", screen);
		selection.coins.AddComponent<Text> ();
		selection.levelScreen = Make ("LevelScreen", screen, false);
		selection.loadingScreen = Make ("LoadingScreen", screen, false);
	}

	// The Game scene: ten levels, the menus, the finish, the bike and the controls. No art.
	static void LayOutGame () {
		GameObject master = Make ("LevelMaster");
		// FindGameObjectWithTag returns only active objects, so this tag finds the master while it
		// is on.
		master.tag = "LevelMaster";
		LevelMasterHandler levelMaster = master.AddComponent<LevelMasterHandler> ();
		levelMaster.levels = Make ("Level", 10, master, false);
		// Index 0 holds level 1, so level 4's objective is at index 3.
		levelMaster.objectiveStatements = Enumerable.Range (1, 10).Select (i => "Objective of level " + i).ToArray ();
		levelMaster.objectiveScreen = Make ("ObjectiveScreen", null, false);
		levelMaster.objectiveStatement = Make ("ObjectiveStatement", levelMaster.objectiveScreen).AddComponent<Text> ();
		levelMaster.levelWin = Make ("LevelWin", null, false);

		GameObject gameMenu = Make ("GameMenu");
		GameMenuHandler menu = gameMenu.AddComponent<GameMenuHandler> ();
		gameMenu.AddComponent<AudioSource> ();
		// The menu and the level master share one objective screen object.
		menu.objectiveScreen = levelMaster.objectiveScreen;
		menu.pauseMenu = Make ("PauseMenu", gameMenu, false);
		menu.volume = Make ("Volume", gameMenu);
		menu.volume.AddComponent<Slider> ();
		menu.music = Make ("Music", gameMenu);
		menu.music.AddComponent<Slider> ();
		menu.levelfail = Make ("LevelFail", gameMenu, false);
		menu.controlGuide = Make ("ControlGuide", gameMenu, false);

		Make ("Finish").AddComponent<GameWin> ().levwin = levelMaster.levelWin;
		GameObject bike = Make ("Bike");
		// The Player tag and the Collider are what the "finish" line passes to the Finish object.
		bike.tag = "Player";
		bike.AddComponent<Collider> ();
		GameObject startPoint = Make ("StartPoint");
		// A position away from the origin lets a test tell whether the bike and rider were really
		// moved there.
		startPoint.transform.position = new Vector3 (0, 0, 20);
		BikePosition placement = startPoint.AddComponent<BikePosition> ();
		placement.player = new [] { bike, Make ("Rider") };
		placement.newPosition = startPoint;

		GameObject levelStart = Make ("LevelStart");
		LevelStartHandler drones = levelStart.AddComponent<LevelStartHandler> ();
		drones.targetviewcamera = Make ("TargetViewCamera", levelStart);
		drones.drone = Make ("Drone", 3, levelStart, false);
		drones.dronecontrols = Make ("DroneControls", levelStart, false);
		Make ("Controls").AddComponent<Controll_Manager> ();
	}
}
