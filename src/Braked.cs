using UnityEngine;

public class Braked : MonoBehaviour {

	public bool collided;
	public float syncSpeed;

	void OnTriggerEnter2D(Collider2D col){
		OnTriggerStay2D(col);
	}

	//takes the speed of another car inside the area in front of its own car
	void OnTriggerStay2D(Collider2D col){
		Cars car = col.gameObject.GetComponent<Cars>();
		if(car != null && col.gameObject.transform != transform.parent){
			collided = true;
			syncSpeed = car.speed;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.GetComponent<Cars>() != null)
			collided = false;
	}
}
