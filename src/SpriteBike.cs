using UnityEngine;

public class SpriteBike : MonoBehaviour {


	// Use this for initialization
	void Start () {
        GetComponent<SpriteRenderer>().sortingOrder = InstantiatorBike.carOrderLayer;
	}
}
