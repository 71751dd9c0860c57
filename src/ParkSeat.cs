/*
 * Decorates a seat: a lady appears about 73% of the time, raised by 0.32 and turned 180 degrees on
 * Y for side "R".
 */
using UnityEngine;

public class ParkSeat : MonoBehaviour {

	public GameObject lady;
	public GameObject plant;
	public GameObject tree;
	public string side;

	void Start () {

		GameObject go; Vector3 pos;
		var r = Random.Range(0f, 1.5f);
		var r2 = Random.Range(0f, (1.5f + 0.4f));

		if(r <= 1.1f){

			var yAngle =(side == "R")? 180 : 0;
			go = Instantiate(lady, transform.position, Quaternion.Euler(transform.rotation.x, yAngle, transform.rotation.z)) as GameObject;
			pos = go.transform.position;
			pos.y += 0.32f;

			// r2 is in 0 to 1.9, so its integer part is 1 about 47% of the time. That same roll
			// adds a tree on the seat's outer side and shifts the lady up to 0.75 away from it;
			// otherwise she may shift either way.
			if((int) r2 == 1){
				if(side == "L")
					pos.x += Random.Range(0f, 0.75f);
				else
					pos.x += Random.Range(-0.75f, 0f);
			}else
				pos.x +=Random.Range(-0.75f, 0.75f);
		
			go.transform.position = pos;
			go.transform.parent = transform;
		}

		// Without a tree, two plants go 1.78 to each side.
		if((int) r2 == 1){
			// create a tree
			var yAngle =(side == "R")? 180 : 0;
			go = Instantiate(tree, transform.position, Quaternion.Euler(transform.rotation.x, yAngle, transform.rotation.z)) as GameObject;
			pos = go.transform.position;
			pos.x += (side == "L") ? -1.78f : 1.78f;
			go.transform.position = pos;
			go.transform.parent = transform;

		}else {
			// create two plants
			// 1
			go = Instantiate(plant, transform.position, transform.rotation) as GameObject;
			pos = go.transform.position;
			pos.x += -1.78f;
			go.transform.position = pos;
			go.transform.parent = transform;
				
			//2
			go = Instantiate(plant, transform.position, transform.rotation) as GameObject;
			pos = go.transform.position;
			pos.x += 1.78f;
			go.transform.position = pos;
			go.transform.parent = transform;

		}

	}

}
