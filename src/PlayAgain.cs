/*
 * Clicking reloads the "Freeway" scene, restarting the game.
 */
using UnityEngine;

public class PlayAgain : MonoBehaviour {

	void OnMouseDown() {

		Application.LoadLevel("Freeway");
	
	}



}
