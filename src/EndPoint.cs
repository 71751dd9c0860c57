/*
 * Checks 2D trigger entries for a colliding object named Bird.
 */
using UnityEngine;

public class EndPoint : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.name == "Bird"){

		}
	}
}
