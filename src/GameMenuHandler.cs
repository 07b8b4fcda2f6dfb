/*
 * Handles the in-game pause, restart, next-level, objective and guide buttons, and keeps
 * StaticClass's music and volume settings in step with two sliders. Awake loads the stored values
 * into the sliders, then Update copies the slider values back every frame. Leaving a level resets
 * StaticClass.coinsearned and restores normal time before a scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenuHandler : MonoBehaviour {

	/// <summary>
	/// Static, so the true value set by the Next button survives the scene load.
	/// </summary>
	public static bool loadLevelScreen = false;

	public GameObject pauseMenu;
	public GameObject volume;
	public GameObject music;
	public GameObject objectiveScreen;
	public GameObject levelfail;
	public GameObject controlGuide;

	void Awake(){
		music.GetComponent<Slider> ().value = StaticClass.music;
		volume.GetComponent<Slider> ().value = StaticClass.volume;
	}

	void Update(){
		StaticClass.music = music.GetComponent<Slider> ().value;
		StaticClass.volume = volume.GetComponent<Slider> ().value;
		// The AudioSource plays at the lower of the two settings: music 0.3 and volume 0.8 give
		// 0.3.
		if (StaticClass.music < StaticClass.volume) {
			gameObject.GetComponent<AudioSource> ().volume = StaticClass.music;
		} else {
			gameObject.GetComponent<AudioSource> ().volume = StaticClass.volume;
		}
	}

	public void OnButton(string name){
		switch(name){
		case "Pause":
			// Time is slowed almost to a stop rather than set to zero.
			Time.timeScale = 0.0001f;
			pauseMenu.SetActive (true);
			if (PlayerPrefs.GetInt ("AdRemoval") != 1 && Application.platform == RuntimePlatform.Android) {
				Heyzap.HZInterstitialAd.Show ();
			}
			break;
		case "MainMenu":
			StaticClass.coinsearned = 0;
			Time.timeScale = 1f;
			SceneManager.LoadScene ("Menu");
			break;
		case "Restart":
			StaticClass.coinsearned = 0;
			Time.timeScale = 1f;
			SceneManager.LoadScene ("Game");
			if (PlayerPrefs.GetInt ("AdRemoval") != 1 && Application.platform == RuntimePlatform.Android) {
				Heyzap.HZInterstitialAd.Show ();
			}
			break;
		case "Resume":
			Time.timeScale = 1f;
			pauseMenu.SetActive(false);
			break;
		case "Next":
			StaticClass.coinsearned = 0;
			Time.timeScale = 1f;
			loadLevelScreen = true;
			if (PlayerPrefs.GetInt ("AdRemoval") != 1 && Application.platform == RuntimePlatform.Android) {
				Heyzap.HZInterstitialAd.Show ();
			}
			// Levels run 1 to 10: from level 9 this loads level 10, and from level 10 it returns
			// to the menu.
			if (StaticClass.levelIndex < 10) {
				StaticClass.levelIndex++;
				SceneManager.LoadScene ("Game");
			} else {
				SceneManager.LoadScene ("Menu");
			}
			break;
		case "ObjectiveOK":
			Time.timeScale = 1f;
			objectiveScreen.SetActive (false);
			break;
		case "ControlGuide":
			controlGuide.SetActive (true);
			break;
		case "ControlGuideOK":
			controlGuide.SetActive (false);
			break;
		}
	}
}
