/*
 * When instatiateDetail is set, each side independently gets a child about 73% of the time,
 * because a roll in 0 to 1.5 must be at most 1.1. When d is below 1, the plant goes 1.78 to the
 * left and the seat to the right; otherwise they swap sides.
 */
using UnityEngine;

public class ParkLight : MonoBehaviour {

	public GameObject plant;
	public GameObject seat;
	public bool instatiateDetail;
	
	void Start () {

		GameObject go; Vector3 pos;
		var r = Random.Range(0f, 1.5f);
		var r1 = Random.Range(0f, 1.5f);
		var d = Random.Range(0f, (1.5f + 0.4f));

		if(instatiateDetail){
			if(r <= 1.1f){
				go = Instantiate(((int) d == 0) ? plant : seat, transform.position, transform.rotation) as GameObject;
				pos = go.transform.position;
				pos.x += -1.78f;
				go.transform.position = pos;
				go.transform.parent = transform;
			}
			
			if(r1 <= 1.1f){
				go = Instantiate(((int) d == 0) ? seat : plant, transform.position, transform.rotation) as GameObject;
				pos = go.transform.position;
				pos.x += 1.78f;
				go.transform.position = pos;
				go.transform.parent = transform;
			}
		
		}

	}

}
