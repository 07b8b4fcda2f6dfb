/*
 * On start, places the first two player objects at newPosition's position, so player needs at
 * least two entries.
 */
using UnityEngine;

public class BikePosition : MonoBehaviour {

	public GameObject[] player;
	public GameObject newPosition;
	// Use this for initialization
	void Start () {
		player [0].transform.position = newPosition.transform.position;
		player [1].transform.position = newPosition.transform.position;
	}
}
