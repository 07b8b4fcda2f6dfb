/*
 * Half a second after a Player-tagged collider enters this trigger, freezes time, shows the win
 * panel and records the win.
 */
using UnityEngine;

public class GameWin : MonoBehaviour {
	public GameObject levwin;
	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			Invoke ("levelwin", 0.5f);
		}
	}
	void levelwin(){
		Time.timeScale = 0f;
		levwin.SetActive (true);
		GameObject.FindGameObjectWithTag ("LevelMaster").GetComponent<LevelMasterHandler> ().LevelWinFunction ();
	}

}
