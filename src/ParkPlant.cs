/*
 * When instatiateDetail is set, places up to two plant copies mirrored about this object, each
 * with about a 73% chance.
 */
using UnityEngine;

public class ParkPlant : MonoBehaviour {

	public GameObject plant;
	public bool instatiateDetail;

	void Start () {

		GameObject go; Vector3 pos;
		var r = Random.Range(0f, 1.5f);
		var r1 = Random.Range(0f, 1.5f);
		var d = Random.Range(0f, (1.5f + 0.4f));

		// The gap is 1.78 when d is at least 1.2, which happens about 37% of the time, and 1.2
		// otherwise; both plants use the same gap.
		var gap = (d >= 1.2f) ? -1.78f : -1.2f;

		if(instatiateDetail){
			if(r <= 1.1f){
				go = Instantiate(plant, transform.position, transform.rotation) as GameObject;
				pos = go.transform.position;
				pos.x += gap;
				go.transform.position = pos;
				go.transform.parent = transform;
			}
			
			if(r1 <= 1.1f){
				go = Instantiate(plant, transform.position, transform.rotation) as GameObject;
				pos = go.transform.position;
				pos.x += Mathf.Abs(gap);
				go.transform.position = pos;
				go.transform.parent = transform;
			}
		}

	}

}
