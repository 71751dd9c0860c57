/*
 * Spawns a limited number of random bird prefabs on a repeating timer, pausing when the object is
 * far from the camera. About half the spawners never start, because of a coin roll in Start.
 */
using UnityEngine;

public class InstantiatorBird : MonoBehaviour {

  public GameObject[] birds;
  public GameObject camera; // Cache the Main Camera's GameObject
  public bool instantiateBirds;
  public bool stopBirds;
  public bool lowResources;
  
  private float instantiatorTime; // Instantiate birds after this time
  private float instantiatorDelay; // Delay between bird instantiations
  private int index;
  private int counter;
  private int instantiateRoll;
  
  void Start () {
    Time.timeScale = 1;

    stopBirds = false;

    if(PlayerPrefs.GetInt("LowResources") == 1)
			lowResources = true;

    camera =  GameObject.Find ("Main Camera"); 

    instantiatorTime = Random.Range(Random.Range(0f, 2f), Random.Range(2f, 3f));
    // The repeat interval lies between 0 and 5 s, with the lower bound drawn from 0–2 and the
    // upper from 2–5.
    instantiatorDelay = Random.Range(Random.Range(0f, 2f), Random.Range(2f, 5f));
    // The upper bound is excluded, so each spawner makes at most 10 to 14 birds.
    counter = Random.Range(10, 15);
    // Gives 0 or 1; on a roll of 1, this spawner never schedules Spawn.
    instantiateRoll = Random.Range(0, 2);
    
    if(instantiateRoll != 1)
      if(PlayerPrefs.GetInt("InstantiateAllBirds") == 1 && instantiateBirds)
          InvokeRepeating("Spawn", instantiatorTime, instantiatorDelay);
  }
  
  void LateUpdate(){
    if(lowResources){
      if(camera.transform.position.y - 5f - camera.camera.orthographicSize < this.transform.position.y)
        if(camera.transform.position.y + 5f + camera.camera.orthographicSize > this.transform.position.y)
          stopBirds = false;
        else
          stopBirds = true;
      else
        stopBirds = true;
    }
  }
  
  void Spawn(){
    if(!stopBirds){
      // Once the budget reaches zero, the repeating calls go on but create nothing.
      if(counter > 0){
        counter--;
        
        index = Random.Range(0, birds.Length);
        GameObject go = (GameObject)Instantiate(birds[index], transform.position, birds[index].transform.rotation);
        go.transform.parent = transform;
      }
    }
  }
}
