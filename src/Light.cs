/*
 * Shows sprite 0 when side is "L" and sprite 1 for any other side.
 */
using UnityEngine;

public class Light : MonoBehaviour {

	public Sprite[] light;
	public string side;

	void Start () {

		GetComponent<SpriteRenderer>().sprite = light[(side == "L") ? 0 : 1];

	}

}
