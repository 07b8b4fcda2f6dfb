/*
 * Handlers for press and release of on-screen buttons write input state into static fields, so
 * other code can read it without a reference to this component.
 */
using UnityEngine;
using UnityEngine.UI;


public class Controll_Manager : MonoBehaviour
{
	/// <summary>
	/// Race sets 1, reverse sets -1, and releasing either sets 0.
	/// </summary>
	public static int speed;
	public static int left;
	/// <summary>
	/// Only ever set true here; nothing in this class resets it.
	/// </summary>
	public static bool camerabuttonclick;
	public GameObject CS;
	public GameObject smoothfollow;
	public static bool isracedown;
	public static bool isreversedown;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void racebuttondown ()
	{
		speed = 1;
		isracedown = true;
	}

	public void racebuttonUp ()
	{
		// This zeroes speed even if reverse is still held.
		speed = 0;
		isracedown = false;
	}
	
	public void Reversebuttondown ()
	{
		speed = -1;
		isreversedown = true;
	}
	
	public void ReversebuttonUp ()
	{
		speed = 0;
		isreversedown = false;
	}

	public void Leftbuttondown ()
	{
		left = -1;
	}

	/// <summary>
	/// Releasing either turn button clears left, whatever the other button's state.
	/// </summary>
	public void leftbuttonUp ()
	{
		left = 0;
	}

	public void Rightbuttondown ()
	{
		left = 1;
	}

	public void RightbuttonUp ()
	{
		left = 0;
	}


	public void camerabuttn ()
	{
		camerabuttonclick = true;
	}
}
