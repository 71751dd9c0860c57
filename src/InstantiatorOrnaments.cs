/*
 * Places one randomly chosen ornament prefab at this object at startup, first moving the object
 * one unit sideways when the prefab at index 3 is chosen.
 */
using UnityEngine;

public class InstantiatorOrnaments : MonoBehaviour {

	public GameObject[] ornaments;
  public bool instantiateOrnaments;
  public string sideSprite;

  private ParkSeat script;

	void Start () {
    int index = Random.Range(0, ornaments.Length);

    if(index == 3){
      Vector3 newPos = transform.position;
      // "L" shifts one unit left; any other value shifts one unit right. The move happens before
      // Instantiate, so the ornament takes the new position.
      newPos.x += (sideSprite == "L") ? -1.0f : 1.0f;
      transform.position = newPos;
    }

    GameObject go = (GameObject)Instantiate(ornaments[index], transform.position, transform.rotation);
		go.transform.parent = transform;
    
	}
}
