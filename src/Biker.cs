using UnityEngine;

public class Biker : MonoBehaviour {

	public string bikeSide;
	public float speed;
	public static bool hitBike = false;
	private float timeLife;
	private Vector2 sidePos;

	void FixedUpdate(){

		//the bike rides from the side of its instantiator: 'L' rides right, any other left
		sidePos = bikeSide == "L" ? Vector2.right : -Vector2.right;
		transform.Translate(sidePos * speed * Time.deltaTime);

		timeLife += Time.deltaTime;
		if(timeLife > 8){
			Destroy(gameObject);
			timeLife = 0;
		}
	}

	void OnCollisionEnter2D(Collision2D col){

		//a bike hitting the player ends the run as a car does
		if(col.gameObject.tag == "Player"){
			hitBike = true;
			speed = 0;
			Cars.carSide = bikeSide;
			Cars.carPosition = gameObject.transform.position;
		}
	}
}
