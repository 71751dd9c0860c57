using UnityEngine;

public class Tree : MonoBehaviour {

    public Sprite[] tree;

	// Use this for initialization
	void Start () {
        GetComponent<SpriteRenderer>().sprite =  tree[0];
	}
}
