/*
 * Declares a MonoBehaviour component whose Start callback does nothing.
 */
using UnityEngine;

public class SpriteCars : MonoBehaviour {

	void Start () {
	}
}
