/*
 * Spawns random bike prefabs from this object on a repeating timer with random start and interval,
 * pausing when the object is far from the camera or a bike hit has been flagged, and tells each
 * bike which side it belongs to.
 */
using UnityEngine;

public class InstantiatorBike : MonoBehaviour {
  
  public GameObject[] bikes;
  public GameObject camera; // Cache the Camera's GameObject
	public int orderLayer;
  public string sideBike;
  public bool instantiateBikes;
  public bool stopBikes;
  public bool lowResources;
  public static int carOrderLayer;
  
  private float instantiatorTime;
  private float instantiatorDelay;
  private int index;
  
  private Biker script;
	
	void Start () {
		Time.timeScale = 1;
    
    stopBikes = false;

    if(PlayerPrefs.GetInt("LowResources") == 1){
			lowResources = true;
		}

    camera =  GameObject.Find ("Main Camera"); 

    // Nested ranges choose bounds first, so the first spawn comes at 0–3 s and each repeat follows
    // after 5–10 s.
    instantiatorTime = Random.Range(Random.Range(0f, 1f), Random.Range(2f, 3f));
    instantiatorDelay = Random.Range(Random.Range(5f, 7f), Random.Range(8f, 10f));
    
    // Needs more than one crosswalk, the global bike switch and this spawner's own flag, or no
    // bikes spawn.
    if(PlayerPrefs.GetInt("CrosswalkNumber") > 1 && PlayerPrefs.GetInt("InstantiateAllBikes") == 1 && instantiateBikes)
      InvokeRepeating("Spawn", instantiatorTime, instantiatorDelay);
	}
  
  void LateUpdate(){
    if(lowResources){
      // Bikes spawn only while the spawner is within 5 units beyond the camera's top or bottom
      // edge.
      if(camera.transform.position.y - 5f - camera.camera.orthographicSize < this.transform.position.y)
        if(camera.transform.position.y + 5f + camera.camera.orthographicSize > this.transform.position.y)
          stopBikes = false;
        else
          stopBikes = true;
      else
        stopBikes = true;
    }
  }
	
	void Spawn(){
    if(!stopBikes){
      // Skips spawning while the shared Biker hit flag is set.
      if(!Biker.hitBike){
        index = Random.Range(0,bikes.Length);
        GameObject go = Instantiate(bikes[index], transform.position, bikes[index].transform.rotation) as GameObject;
        
        go.transform.parent = transform;
        carOrderLayer = this.orderLayer;

        script = go.GetComponent<Biker>();
        // The new bike's Biker script gets this spawner's side string.
        script.bikeSide = this.sideBike;
      }
    }
	}
}
