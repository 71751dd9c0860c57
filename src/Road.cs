/*
 * Removes this road segment once the player is more than 19.5 units above it, first moving the
 * StillPlayer and Bottom objects below FollowCamera.lastRoad.
 */
using UnityEngine;

public class Road : MonoBehaviour {
    private GameObject bottom;
    private GameObject stillPlayer;
    private GameObject player;

    // Use this for initialization
    void Start () {
        player = GameObject.Find("Player");	
       bottom = GameObject.Find("Bottom");
       stillPlayer = GameObject.Find("StillPlayer");
	}
	
	// Update is called once per frame
    void Update()
    {

        if (player.transform.position.y > (transform.position.y + 19.5))
		{
            // StillPlayer goes 5.35 below lastRoad and Bottom 0.65 further down; a lastRoad y of
            // 40 gives 34.65 and 34.
            Vector3 stillPlayerPosition = FollowCamera.lastRoad;
            stillPlayerPosition.y += -5.35f;
            stillPlayer.transform.position = stillPlayerPosition;
            stillPlayerPosition.y += -0.65f;
            bottom.transform.position = stillPlayerPosition;
            Destroy(gameObject);
		}	
    }
}
