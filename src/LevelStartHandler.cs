/*
 * activedrone swaps the target-view camera for the drone controls and enables the drone for
 * StaticClass.characterIndex 1, 2 or 3; any other value enables none.
 */
using UnityEngine;

public class LevelStartHandler : MonoBehaviour {
	public GameObject targetviewcamera;
	public GameObject[] drone;
	public GameObject dronecontrols;
	// Use this for initialization
	void Start () {
	
	}
	public void activedrone(){
		dronecontrols.SetActive (true);
		targetviewcamera.SetActive (false);
		if (StaticClass.characterIndex == 1) {
			drone [0].SetActive (true);
		} else if (StaticClass.characterIndex == 2) {
			drone [1].SetActive (true);
		} else if (StaticClass.characterIndex == 3) {
			drone [2].SetActive (true);
		}
	}
}
