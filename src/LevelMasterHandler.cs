/*
 * Sets up the current level when the scene starts and records progress when it is won. Start shows
 * the objective screen and freezes time, and GameMenuHandler's ObjectiveOK button sets time back
 * to 1. StaticClass.levelIndex is 1-based, so level n uses levels[n-1] and
 * objectiveStatements[n-1].
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMasterHandler : MonoBehaviour {

	public string[] objectiveStatements;
	public GameObject levelWin, objectiveScreen;
	public Text objectiveStatement;

	public GameObject[] levels;

	void Start(){
		objectiveScreen.SetActive (true);
		LoadNextLevel ();
	}
	void LoadNextLevel(){
		Time.timeScale = 0f;
		// Needs at least ten levels; all are hidden first so only the current one stays active.
		for (int x = 0; x < 10; x++) {
			levels [x].SetActive (false);
		}
		levels [StaticClass.levelIndex - 1].SetActive (true);
		objectiveStatement.text = objectiveStatements [StaticClass.levelIndex -1];
	}
	public void LevelWinFunction(){
		PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") + 100);
		// Winning level n from 1 to 9 raises LevelsUnlocked to n+1 but never lowers it: with 5
		// stored, winning level 2 keeps 5. Level 10 only earns the 100 cash.
		if (StaticClass.levelIndex == 1) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 2) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 2);
			}
		}
		else if (StaticClass.levelIndex == 2) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 3) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 3);
			}
		}
		else if (StaticClass.levelIndex == 3) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 4) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 4);
			}
		}
		else if (StaticClass.levelIndex == 4) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 5) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 5);
			}
		}
		else if (StaticClass.levelIndex == 5) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 6) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 6);
			}
		}
		else if (StaticClass.levelIndex == 6) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 7) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 7);
			}
		}
		else if (StaticClass.levelIndex == 7) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 8) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 8);
			}
		}
		else if (StaticClass.levelIndex == 8) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 9) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 9);
			}
		}
		else if (StaticClass.levelIndex == 9) {
			if (PlayerPrefs.GetInt ("LevelsUnlocked") <= 10) {
				PlayerPrefs.SetInt ("LevelsUnlocked", 10);
			}
		}

	}

}
