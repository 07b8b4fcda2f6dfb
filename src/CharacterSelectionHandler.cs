/*
 * Runs a three-character selection screen. It shows one character at a time and lets the player
 * buy the second and third with cash kept in PlayerPrefs. It passes the choice on as a 1-based
 * StaticClass.characterIndex. The c1, c2 and c3 flags track which character is visible, and the
 * Next and Previous buttons move that flag and the visible object together. Purchases persist as
 * CharactersUnlocked2 or CharactersUnlocked3 set to 1, and nextButton is hidden while a locked
 * character is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionHandler : MonoBehaviour {

	public GameObject[] characters;
	public GameObject levelScreen;
	public GameObject loadingScreen;
	public GameObject nextButton;
	public GameObject lowCoins;
	public GameObject coins;
	public GameObject[] characterProperties;
	public AudioClip buttonSound;
	public GameObject mainMenu;
	public GameObject characterPreview;

	/// <summary>
	/// Exactly one flag is true after OnEnable, marking characters[0], [1] or [2]; OnButton's
	/// else-if chains act only on the first true flag.
	/// </summary>
	bool c1 = true, c2, c3;

	// Use this for initialization
	void OnEnable () {
		c1 = true;
		c2 = c3 = false;
		// CharactersUnlocked reads 0 when never set, so the loop is then skipped; otherwise
		// characterProperties needs that many entries, each with at least three children.
		for (int x = 0; x < PlayerPrefs.GetInt ("CharactersUnlocked"); x++) {
			characterProperties [x].transform.GetChild (0).gameObject.SetActive (false);
			characterProperties [x].transform.GetChild (1).gameObject.SetActive (false);
			characterProperties [x].transform.GetChild (2).gameObject.SetActive (false);

		}
		// A bought character has its whole property panel hidden, not just the children.
		if (PlayerPrefs.GetInt ("CharactersUnlocked2") == 1) {
			characterProperties [1].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("CharactersUnlocked3") == 1) {
			characterProperties [2].SetActive (false);
		}
		for (int x = 0; x < 3; x++) {
			characters [x].SetActive (false);
		}
		// Selection always restarts on the first character, which needs no purchase, so nextButton
		// can be shown.
		characters [0].SetActive (true);
		nextButton.SetActive (true);

	}
	void UnlockCars(){
		if (PlayerPrefs.GetInt ("CharactersUnlocked2") == 1) {
			characterProperties [1].SetActive (false);
		}
		if (PlayerPrefs.GetInt ("CharactersUnlocked3") == 1) {
			characterProperties [2].SetActive (false);
		}
	}

	void Update(){
		// Refreshed every frame so the figure follows purchases made in OnBuy.
		coins.GetComponent<Text> ().text = PlayerPrefs.GetInt ("CurrentCash").ToString();
	}
	/// <summary>
	/// id 1 costs 500 and id 2 costs 1000; any other id, or too little cash, only shows lowCoins.
	/// Example: with 700 cash, OnBuy(1) leaves 200 and unlocks the second character, while OnBuy(2)
	/// shows lowCoins.
	/// </summary>
	public void OnBuy(int id){
		GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		if (id == 1 && PlayerPrefs.GetInt("CurrentCash")>=500) {
			nextButton.SetActive (true);
			PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") - 500);
			// The flag is only ever raised to 1; buying again still takes the cash.
			if (PlayerPrefs.GetInt ("CharactersUnlocked2") < 1) {
				PlayerPrefs.SetInt ("CharactersUnlocked2", 1);
			}
			characterProperties [id].transform.GetChild (0).gameObject.SetActive (false);
			characterProperties [id].transform.GetChild (1).gameObject.SetActive (false);
			characterProperties [id].transform.GetChild (2).gameObject.SetActive (false);
			UnlockCars ();
		} else if (id == 2 && PlayerPrefs.GetInt("CurrentCash")>=1000) {
			nextButton.SetActive (true);
			PlayerPrefs.SetInt ("CurrentCash", PlayerPrefs.GetInt ("CurrentCash") - 1000);
			if (PlayerPrefs.GetInt ("CharactersUnlocked3") < 1) {
				PlayerPrefs.SetInt ("CharactersUnlocked3", 1);
			}
			characterProperties [id].transform.GetChild (0).gameObject.SetActive (false);
			characterProperties [id].transform.GetChild (1).gameObject.SetActive (false);
			characterProperties [id].transform.GetChild (2).gameObject.SetActive (false);
			UnlockCars ();
		} else {
			Debug.Log ("Low Cash");
			lowCoins.SetActive (true);
		}
	}

	public void OnButton(string name){
		GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		switch(name){
		// Cycles forward 0 → 1 → 2 → 0, hiding nextButton when the character landed on is not yet
		// bought.
		case "NextCharacter":
			if (c1 == true) {
				characters [0].SetActive (false);
				characters [1].SetActive (true);
				if (PlayerPrefs.GetInt ("CharactersUnlocked2") < 1) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c1 = false;
				c2 = true;
			} else if (c2 == true) {
				characters [1].SetActive (false);
				characters [2].SetActive (true);
				if (PlayerPrefs.GetInt ("CharactersUnlocked3") < 1) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c2 = false;
				c3 = true;
			} else if (c3 == true) {
				characters [2].SetActive (false);
				characters [0].SetActive (true);
				nextButton.SetActive (true);
				c3 = false;
				c1 = true;
			}
			break;
		// Cycles backward 0 → 2 → 1 → 0 with the same purchase checks as NextCharacter.
		case "PreviousCharacter":
			if (c1 == true) {
				characters [0].SetActive (false);
				characters [2].SetActive (true);
				if (PlayerPrefs.GetInt ("CharactersUnlocked3") < 1) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c1 = false;
				c3 = true;
			} else if (c2 == true) {
				characters [1].SetActive (false);
				characters [0].SetActive (true);
				nextButton.SetActive (true);
				c2 = false;
				c1 = true;
			} else if (c3 == true) {
				characters [2].SetActive (false);
				characters [1].SetActive (true);
				if (PlayerPrefs.GetInt ("CharactersUnlocked2") < 1) {
					nextButton.SetActive (false);
				} else {
					nextButton.SetActive (true);
				}
				c3 = false;
				c2 = true;
			}
			break;
		case "Next":
			// Maps the shown character to 1, 2 or 3; LevelStartHandler.activedrone uses this to
			// pick drone[0], [1] or [2].
			if (c1 == true ) {
				StaticClass.characterIndex = 1;
			}
			if (c2 == true ) {
				StaticClass.characterIndex = 2;
			}
			if (c3 == true ) {
				StaticClass.characterIndex = 3;
			}
			levelScreen.SetActive (true);
			characterPreview.SetActive (false);
			break;
		case "Back":
			// On Android an interstitial ad is shown before leaving, unless AdRemoval is 1.
			if (PlayerPrefs.GetInt ("AdRemoval") != 1 && Application.platform == RuntimePlatform.Android) {
				Heyzap.HZInterstitialAd.Show ();
			}
			mainMenu.SetActive (true);
			gameObject.SetActive (false);
			break;
		}
	}
}
