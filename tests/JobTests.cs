/*
 * Plays each job through Engine on the scenes it lays out, feeding input lines as a player would
 * and checking the objects shown, PlayerPrefs and the static values. The constructor resets
 * PlayerPrefs, StaticClass, the menu and control statics, the time scale and the platform before
 * each test, so no test depends on one that ran before it. Run, Step and AdShown wrap Engine.Run
 * with the checks that a job repeats. Tests run one at a time because they share this static
 * state.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs, Time and StaticClass are static, so the tests take turns.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each job played through the scenes as the example lays them out, from a fresh start.
/// </summary>
public class JobTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test. The platform
	/// starts as Linux so that ads show only where a test picks Android.
	/// </summary>
	public JobTests () {
		PlayerPrefs.DeleteAll ();
		StaticClass.characterIndex = StaticClass.levelIndex = 1;
		StaticClass.music = StaticClass.volume = 1f;
		StaticClass.coinsearned = 0;
		GameMenuHandler.loadLevelScreen = false;
		Controll_Manager.speed = Controll_Manager.left = 0;
		Controll_Manager.camerabuttonclick = false;
		Time.timeScale = 1f;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	/// <summary>
	/// An object with an inactive parent counts as hidden.
	/// </summary>
	static bool Shown (string name) {
		return Engine.Find (name).activeInHierarchy;
	}

	/// <summary>
	/// Unlike Program, a line that throws fails the test.
	/// </summary>
	static void Run (params string[] lines) {
		foreach (string line in lines) {
			Engine.Run (line);
		}
	}

	/// <summary>
	/// The check is that exactly one character is shown. For example, Step ("NextCharacter", 2,
	/// false) passes only if Character2 alone is shown and NextButton is hidden.
	/// </summary>
	static void Step (string button, int character, bool nextShown) {
		Run ("CharacterSelection OnButton " + button);
		for (int i = 1; i <= 3; i++) {
			Assert.Equal (i == character, Shown ("Character" + i));
		}
		Assert.Equal (nextShown, Shown ("NextButton"));
	}

	[Fact]
	public void BrowsingCyclesTheCharactersAndHidesNextOnOneNotOwned () {
		PlayerPrefs.SetInt ("CurrentCash", 300);
		Engine.Load ("Menu");
		Assert.Equal ("300", Engine.Find ("Coins").GetComponent<Text> ().text);
		Step ("NextCharacter", 2, false);
		Step ("NextCharacter", 3, false);
		// Stepping past the third character wraps round to the first, and stepping back from the
		// first wraps to the third.
		Step ("NextCharacter", 1, true);
		Step ("PreviousCharacter", 3, false);
		Step ("PreviousCharacter", 2, false);
		Step ("PreviousCharacter", 1, true);
		// A bought character shows Next whichever way the player steps to it.
		PlayerPrefs.SetInt ("CharactersUnlocked3", 1);
		Step ("NextCharacter", 2, false);
		Step ("NextCharacter", 3, true);
		Step ("NextCharacter", 1, true);
		Step ("PreviousCharacter", 3, true);
		Step ("PreviousCharacter", 2, false);
		// Character 2 is already on screen when it is bought; the change only shows on the steps
		// that follow.
		PlayerPrefs.SetInt ("CharactersUnlocked2", 1);
		Step ("PreviousCharacter", 1, true);
		Step ("PreviousCharacter", 3, true);
		Step ("PreviousCharacter", 2, true);
	}

	[Fact]
	public void BuyingTakesTheCoinsOrShowsLowCoins () {
		PlayerPrefs.SetInt ("CurrentCash", 700);
		Engine.Load ("Menu");
		// The argument 1 buys the second character (CharactersUnlocked2). The test expects it to
		// cost 500, taking the cash from 700 to 200.
		Run ("CharacterSelection OnBuy 1");
		Assert.Equal (200, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CharactersUnlocked2"));
		Assert.False (Shown ("CharacterProperties2"));
		Assert.False (Shown ("LowCoins"));
		Run ("CharacterSelection OnBuy 2");
		Assert.True (Shown ("LowCoins"));
		Assert.Equal (200, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.Equal (0, PlayerPrefs.GetInt ("CharactersUnlocked3"));
		Assert.True (Shown ("CharacterProperties3"));
		// Reopening the screen keeps the bought character's panel hidden.
		Run ("CharacterSelection SetActive false", "CharacterSelection SetActive true");
		Assert.False (Shown ("CharacterProperties2"));
	}

	[Fact]
	public void NextChoosesTheCharacterShownAndOpensTheLevelScreen () {
		PlayerPrefs.SetInt ("CharactersUnlocked3", 1);
		Engine.Load ("Menu");
		// Previous wraps from character 1 to character 3, and Next then chooses 3.
		Run ("CharacterSelection OnButton PreviousCharacter", "CharacterSelection OnButton Next");
		Assert.Equal (3, StaticClass.characterIndex);
		Assert.True (Shown ("LevelScreen"));
		Assert.False (Shown ("CharacterPreview"));
	}

	static bool AdShown (string scene, string line, RuntimePlatform platform, int adRemoval) {
		Application.platform = platform;
		PlayerPrefs.SetInt ("AdRemoval", adRemoval);
		Engine.Load (scene);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		// Output is captured only while the line runs and is put back in finally, so a line that
		// throws does not leave the console redirected.
		Console.SetOut (output);
		try {
			Engine.Run (line);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ().Contains ("[Heyzap]");
	}

	[Fact]
	public void BackShowsTheMainMenuAndAdsShowOnlyOnAndroidWithoutAdRemoval () {
		foreach (string line in new [] { "Game GameMenu OnButton Pause", "Game GameMenu OnButton Restart",
			"Game GameMenu OnButton Next", "Menu CharacterSelection OnButton Back" }) {
			// Each entry holds the scene name followed by the input line.
			string[] sceneAndClick = line.Split (' ', 2);
			Assert.True (AdShown (sceneAndClick [0], sceneAndClick [1], RuntimePlatform.Android, 0));
			Assert.False (AdShown (sceneAndClick [0], sceneAndClick [1], RuntimePlatform.Android, 1));
			Assert.False (AdShown (sceneAndClick [0], sceneAndClick [1], RuntimePlatform.LinuxPlayer, 0));
		}
		// The loop ends with Back clicked in the Menu scene.
		Assert.True (Shown ("MainMenu"));
		Assert.False (Shown ("CharacterSelection"));
	}

	[Fact]
	public void LoadingALevelShowsItsObjectiveWithTimeStoppedUntilOK () {
		// levelIndex counts from 1, so 4 shows Level4 only, with the objective at index 3.
		StaticClass.levelIndex = 4;
		Engine.Load ("Game");
		Assert.True (Shown ("ObjectiveScreen"));
		Assert.Equal (0f, Time.timeScale);
		for (int i = 1; i <= 10; i++) {
			Assert.Equal (i == 4, Shown ("Level" + i));
		}
		string objective = Engine.Find ("LevelMaster").GetComponent<LevelMasterHandler> ().objectiveStatements [3];
		Assert.Equal (objective, Engine.Find ("ObjectiveStatement").GetComponent<Text> ().text);
		Run ("GameMenu OnButton ObjectiveOK");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Shown ("ObjectiveScreen"));
	}

	static int LevelsUnlockedAfterWinning (int level, int unlocked) {
		StaticClass.levelIndex = level;
		PlayerPrefs.SetInt ("LevelsUnlocked", unlocked);
		Engine.Load ("Game");
		Run ("GameMenu OnButton ObjectiveOK", "finish", "wait 0.5");
		return PlayerPrefs.GetInt ("LevelsUnlocked");
	}

	[Fact]
	public void WinningAfterHalfASecondPaysAndUnlocksTheNextLevel () {
		PlayerPrefs.SetInt ("CurrentCash", 50);
		Engine.Load ("Game");
		// "wait 0.4" is 7 frames, or 0.4375 s, which is short of the half second; "wait 0.1" adds
		// 2 more frames, reaching 0.5625 s.
		Run ("GameMenu OnButton ObjectiveOK", "finish", "wait 0.4");
		Assert.False (Shown ("LevelWin"));
		Assert.Equal (1f, Time.timeScale);
		Run ("wait 0.1");
		Assert.True (Shown ("LevelWin"));
		Assert.Equal (0f, Time.timeScale);
		// The win pays 100 (50 becomes 150) and unlocks level 2 after level 1.
		Assert.Equal (150, PlayerPrefs.GetInt ("CurrentCash"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelsUnlocked"));
		// The test expects winning level 9 to unlock 10, a higher unlocked count to stay as it is,
		// and winning level 10 to unlock nothing further.
		Assert.Equal (10, LevelsUnlockedAfterWinning (9, 0));
		Assert.Equal (7, LevelsUnlockedAfterWinning (3, 7));
		Assert.Equal (4, LevelsUnlockedAfterWinning (10, 4));
	}

	[Fact]
	public void GameMenuPausesResumesRestartsAndMovesOn () {
		Engine.Load ("Game");
		Run ("GameMenu OnButton ObjectiveOK", "GameMenu OnButton Pause");
		// Pausing slows time to 0.0001 rather than stopping it.
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.True (Shown ("PauseMenu"));
		Run ("GameMenu OnButton Resume");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Shown ("PauseMenu"));
		Run ("GameMenu OnButton ControlGuide");
		Assert.True (Shown ("ControlGuide"));
		Run ("GameMenu OnButton ControlGuideOK");
		Assert.False (Shown ("ControlGuide"));
		StaticClass.coinsearned = 30;
		Run ("GameMenu OnButton Restart");
		Assert.Equal (0, StaticClass.coinsearned);
		Assert.True (Shown ("ObjectiveScreen"));
		Run ("GameMenu OnButton MainMenu");
		Assert.Equal ("Menu", Engine.scene);
		Assert.Equal (1f, Time.timeScale);
		StaticClass.levelIndex = 9;
		Engine.Load ("Game");
		// Next from level 9 loads level 10. Next from level 10 goes back to the Menu and leaves
		// levelIndex at 10.
		Run ("GameMenu OnButton Next");
		Assert.Equal (("Game", 10, true), (Engine.scene, StaticClass.levelIndex, GameMenuHandler.loadLevelScreen));
		Run ("GameMenu OnButton Next");
		Assert.Equal (("Menu", 10), (Engine.scene, StaticClass.levelIndex));
	}

	[Fact]
	public void AudioPlaysAtTheLowerSlider () {
		StaticClass.music = 0.3f;
		StaticClass.volume = 0.8f;
		Engine.Load ("Game");
		Assert.Equal (0.3f, Engine.Find ("Music").GetComponent<Slider> ().value);
		Assert.Equal (0.8f, Engine.Find ("Volume").GetComponent<Slider> ().value);
		Assert.Equal (0.3f, Engine.Find ("GameMenu").GetComponent<AudioSource> ().volume);
		// The line sets the slider value directly, and the test expects the frame that follows to
		// carry 0.2 into StaticClass.volume and into the AudioSource.
		Run ("Volume value 0.2");
		Assert.Equal (0.2f, StaticClass.volume);
		Assert.Equal (0.2f, Engine.Find ("GameMenu").GetComponent<AudioSource> ().volume);
	}

	[Fact]
	public void DroneShowsForTheChosenCharacterOnly () {
		StaticClass.characterIndex = 2;
		Engine.Load ("Game");
		Run ("LevelStart activedrone");
		Assert.True (Shown ("DroneControls"));
		Assert.False (Shown ("TargetViewCamera"));
		Assert.Equal ((false, true, false), (Shown ("Drone1"), Shown ("Drone2"), Shown ("Drone3")));
		// There is no fourth character, so no drone shows.
		StaticClass.characterIndex = 4;
		Engine.Load ("Game");
		Run ("LevelStart activedrone");
		Assert.Equal ((false, false, false), (Shown ("Drone1"), Shown ("Drone2"), Shown ("Drone3")));
	}

	[Fact]
	public void BikeAndRiderStartAtTheStartPoint () {
		Engine.Load ("Game");
		Vector3 start = Engine.Find ("StartPoint").transform.position;
		// Checking that the start point is away from the origin keeps the next two asserts from
		// passing just because all three sit at the origin.
		Assert.NotEqual (default, start);
		Assert.Equal (start, Engine.Find ("Bike").transform.position);
		Assert.Equal (start, Engine.Find ("Rider").transform.position);
	}

	[Fact]
	public void PedalAndSteeringButtonsSetTheControls () {
		Engine.Load ("Game");
		// The buttons are pressed in this order, and each tuple gives the speed and left values
		// expected after that press; the Up buttons put them back to 0.
		foreach ((string button, int speed, int left) in new [] { ("racebuttondown", 1, 0), ("Reversebuttondown", -1, 0),
			("racebuttonUp", 0, 0), ("Leftbuttondown", 0, -1), ("Rightbuttondown", 0, 1), ("leftbuttonUp", 0, 0) }) {
			Run ("Controls " + button);
			Assert.Equal ((speed, left), (Controll_Manager.speed, Controll_Manager.left));
		}
		Run ("Controls camerabuttn");
		Assert.True (Controll_Manager.camerabuttonclick);
	}
}
