/*
 * Faces the tree 180 degrees on Y for side "R", then, when instatiateDetail is set, gives each
 * side a plant or seat child at 1.78 about 73% of the time.
 */
using UnityEngine;

public class ParkTree : MonoBehaviour {

	public GameObject plant;
	public GameObject seat;
	public string side;
	public bool instatiateDetail;

	void Start () {

		GameObject go;
		Vector3 pos;
	
		var yAngle = (side == "R") ? 180 : 0;

		transform.rotation = Quaternion.Euler(0, yAngle, 0);

		var r1 = Random.Range(0f, 1.5f);
		var r2 = Random.Range(0f, 1.5f);
		var r3 = Random.Range(0f, (1.5f + 0.4f));

		if(instatiateDetail){
			if(r1 <= 1.1f){
				// When r3 is below 1, about 53% of the time, the plant goes left and the seat
				// right; otherwise they swap. The children copy the rotation set above.
				go = Instantiate(((int) r3 == 0) ? plant : seat, transform.position, transform.rotation) as GameObject;
				pos = go.transform.position;
				pos.x += -1.78f;
				go.transform.position = pos;
				go.transform.parent = transform;
			}
			
			if(r2 <= 1.1f){
				go = Instantiate(((int) r3 == 0) ? seat : plant, transform.position, transform.rotation) as GameObject;
				pos = go.transform.position;
				pos.x += 1.78f;
				go.transform.position = pos;
				go.transform.parent = transform;
			}
		}

	}

}
