/*
 * Spawns cars from one spawner object on a per-level pattern, with all spawners of a scene sharing
 * the timing through statics and PlayerPrefs. Awake builds a random 54-entry track table before
 * Start runs. Start then either repeats Spawn on a fixed six-second timer or launches the
 * InstantiateCars coroutine. LateUpdate keeps a clock that wraps every 12 seconds and, in
 * low-resource mode, pauses spawning while the spawner is outside the camera's view. The coroutine
 * compares the whole second of that clock against this spawner's row of the track to decide when
 * Spawn runs.
 */
using System.Collections;
using UnityEngine;

public class Instantiator : MonoBehaviour {
       
	/// <summary>
	/// Prefabs to pick from at random; Spawn needs each one to have a Cars component and a first
	/// child carrying a SpriteRenderer.
	/// </summary>
	public GameObject[] cars;
	public GameObject player; // Cache the Player's GameObject
	public GameObject camera; // Cache the Main Camera's GameObject

	private Vector3 newPos;

	public int orderLayer;
	public float intervalInitial;
	public float intervalFinal;
	private float maxDelay = 3f;
	/// <summary>
	/// Used as the coroutine's loop count, so in practice the coroutine keeps running for as long
	/// as the object lives.
	/// </summary>
	private int maxCars = 9999999;
	public bool instantiateCars;
	public bool instantiateCarFixedDelay;
	public bool speedFast;
	public bool stopCars;
	public bool lowResources;
	public string side;
	private int index;
	private int iSpeed;
	/// <summary>
	/// Static, so every spawner in the scene shares it: each non-fixed Start flips it between 0 and
	/// 1, giving alternating spawners different start times.
	/// </summary>
	public static int beginSide;
	public static int alternateSide;
	public static int carOrderLayer;

	public static float instantiatorDelay;
	public static float speed;
	public static bool fixedDelay;
	
	private bool emptyTrack;
	private float startTime;
	private float timeDelay;
	/// <summary>
	/// Seconds since the last wrap, kept in [0, 12) by LateUpdate; InstantiateCars and Spawn both
	/// read it.
	/// </summary>
	private float counter;
	/// <summary>
	/// Nine entries per orderLayer from 18 down to 13: layer 18 reads entries 0–8, 17 reads 9–17,
	/// and so on down to 13, which reads 45–53.
	/// </summary>
	private int[] track;
	private static int sideCount;
		
	/// <summary>
	/// The table is built here so it is filled before Start can launch the coroutine that reads it.
	/// </summary>
	void Awake(){
		RollTrack ();
	}
	
	void Start () {
		// Resets the time scale so the deltaTime-based timers below advance.
		Time.timeScale = 1;

		stopCars = false;

		// Every spawner writes this key, so it holds the layer of whichever spawner's Start ran
		// last.
		PlayerPrefs.SetInt ("OrderLayer", this.orderLayer);

		if(PlayerPrefs.GetInt("LowResources") == 1){
			lowResources = true;
		}

		player = GameObject.Find ("Player");
		camera =  GameObject.Find ("Main Camera"); 

		// The fixed-delay mode skips all the per-phase timing below and only repeats Spawn.
		if (instantiateCarFixedDelay) {

			// First call at once, then every 6 seconds, but only when the global PlayerPrefs
			// switch is on and this spawner is enabled.
			if (PlayerPrefs.GetInt ("InstantiateAllCars") == 1 && instantiateCars)
				InvokeRepeating ("Spawn", 0.0f, 6.0f);

		} else {

			if(speedFast) {
				
				// The first spawner to get here reads beginSide 0 and gets 2.2 s before flipping
				// it to 1; the next one reads 1 and gets 0 s, and flips it back.
				startTime = (beginSide == 0) ? 2.2f : 0f;
				beginSide = (beginSide == 0) ? 1 : 0;

				// A stored speed from 9 to 11.5 inclusive gives the longer 1.5 s delay; any other
				// value, 12 for example, gives 0.8 s.
				if (PlayerPrefs.GetFloat ("SpeedFast") >= 9f && PlayerPrefs.GetFloat ("SpeedFast") <= 11.5f)
					timeDelay = 1.5f;
				else
					timeDelay = 0.8f;
			}

			else {
				
				PlayerPrefs.SetString("SpeedCar", "0");
				
				// When the score does not match the stored "CoringaPhase" value, the schema from
				// InstantiatorRules decides the timing; on a match, the random branch below runs
				// instead.
				if(Score.scorePoint != PlayerPrefs.GetInt("CoringaPhase")){

					if(InstantiatorRules.instantiateSchema == 1 || InstantiatorRules.instantiateSchema == 2 || InstantiatorRules.instantiateSchema == 3 || InstantiatorRules.instantiateSchema == 4 || InstantiatorRules.instantiateSchema == 7 || InstantiatorRules.instantiateSchema == 8){
						// Same alternation as the fast path, with the stored phase start time
						// taking the place of the fixed 2.2 s.
						startTime = (beginSide == 0) ? PlayerPrefs.GetFloat ("CurrentStartPhase") : 0f;
						beginSide = (beginSide == 0) ? 1 : 0;

						// The cast truncates, so a stored 3.9 counts as 3 and is used unchanged,
						// while 4.0 or more falls through to the DelayPhase04 rule.
						if((int)PlayerPrefs.GetFloat ("CurrentDelayPhase") < 4)
							timeDelay = PlayerPrefs.GetFloat ("CurrentDelayPhase");
						
						else
							timeDelay = (beginSide == 0) ? PlayerPrefs.GetFloat ("DelayPhase04") : PlayerPrefs.GetFloat ("DelayPhase04") + 2f;
					}

					if(InstantiatorRules.instantiateSchema == 5 || InstantiatorRules.instantiateSchema == 6){
						// Only spawners that read beginSide 0 get a start delay: 0.9–2.0 s when
						// the stored speed is at most 7, and 0.1–0.2 s when it is above 7.
						startTime = (beginSide == 0) ? (PlayerPrefs.GetFloat ("CurrentSpeedPhase") <= 7f) ? 
										Random.Range (0.9f, 2.0f) : Random.Range (0.1f, 0.2f) : 0f;

						beginSide = (beginSide == 0) ? 1 : 0;
						// This schema also flips a second shared toggle, which other code can
						// read.
						alternateSide = (alternateSide == 0) ? 1 : 0;

						if((int)PlayerPrefs.GetFloat ("CurrentDelayPhase") < 4)
							timeDelay = ((fixedDelay) ? PlayerPrefs.GetFloat ("CurrentDelayPhase") : Random.Range (2f, 4f));
						else
							timeDelay = (beginSide == 0) ? PlayerPrefs.GetFloat ("DelayPhase04") : Random.Range (0.1f, 0.2f);
					}

				} else {
					// The nested ranges first pick random bounds and then pick between them, so
					// the start time always falls between 0 and 3 s and the delay between 3 and 7
					// s.
					startTime = Random.Range (Random.Range (0f, 2f), Random.Range (2f, 3f));
					timeDelay = Random.Range (Random.Range (3f, 4f), Random.Range (5f, 7f));
					// Adds 25 to the stored value, so the score has to match a new value before
					// this branch runs again.
					PlayerPrefs.SetInt("CoringaPhase", PlayerPrefs.GetInt("CoringaPhase") + 25);
				}

			}

			// The coroutine checks the track every 2.2 s; neither startTime nor timeDelay is
			// passed to it.
			if (PlayerPrefs.GetInt ("InstantiateAllCars") == 1 && instantiateCars)
				StartCoroutine (InstantiateCars (maxCars, 2.2f));
		}					
	}
	
	void LateUpdate(){

		// Wraps every 12 seconds, so (int)counter takes the whole numbers 0 through 11, the range
		// the track entries are compared against.
		counter += Time.deltaTime;
		if (counter >= 12f)
			counter = 0;

		if(lowResources){
			// Spawning runs only while the spawner's y is between the camera's bottom edge and 6
			// units above its top edge; with camera y 10 and size 5, that means between 5 and 21.
			if(camera.transform.position.y - camera.camera.orthographicSize < this.transform.position.y)
				if(camera.transform.position.y + 6f + camera.camera.orthographicSize > this.transform.position.y)
					stopCars = false;
				else
					stopCars = true;
			else
				stopCars = true;
		}
	}

	void RollTrack(){
		
		// The integer overload excludes its upper bound, so this gives a value from 1 to 5.
		int trackType = Random.Range (1, 6);
		// Allocated before the blocks below, so any entry a block does not set stays 0.
		track = new int[54];
		
		if (trackType == 1) {
			
			track [0] = 0; track [1] = 2; track [2] = 3; track [3] = 5; track [4] = 7; track [5] = 8; track [6] = 10; track [7] = 11; track [8] = 12;
			track [9] = 0; track [10] = 1; track [11] = 4; track [12] = 5; track [13] = 6; track [14] = 8; track [15] = 9; track [16] = 10; track [17] = 11;
			track [18] = 0; track [19] = 2; track [20] = 5; track [21] = 6; track [22] = 7; track [23] = 8; track [24] = 0; track [25] = 11; track [26] = 12;
			track [27] = 0; track [28] = 1; track [29] = 3; track [30] = 5; track [31] = 6; track [32] = 7; track [33] = 9; track [34] = 10; track [35] = 11;
			track [36] = 1; track [37] = 2; track [38] = 4; track [39] = 5; track [40] = 0; track [41] = 7; track [42] = 9; track [43] = 11; track [44] = 12;
			track [45] = 0; track [46] = 1; track [47] = 3; track [48] = 4; track [49] = 6; track [50] = 8; track [51] = 0; track [52] = 10; track [53] = 11;
		
		}

		if (trackType == 2) {
			
			track [0] = 0; track [1] = 3; track [2] = 4; track [3] = 5; track [4] = 6; track [5] = 8; track [6] = 9; track [7] = 10; track [8] = 11;
			track [9] = 0; track [10] = 2; track [11] = 3; track [12] = 5; track [13] = 7; track [14] = 8; track [15] = 10; track [16] = 11; track [17] = 12;
			track [18] = 0; track [19] = 1; track [20] = 3; track [21] = 5; track [22] = 6; track [23] = 7; track [24] = 9; track [25] = 10; track [26] = 11;
			track [27] = 0; track [28] = 4; track [29] = 5; track [30] = 6; track [31] = 7; track [32] = 8; track [33] = 2; track [34] = 11; track [35] = 12;
			track [36] = 2; track [37] = 1; track [38] = 3; track [39] = 4; track [40] = 6; track [41] = 8; track [42] = 0; track [43] = 10; track [44] = 11;
			track [45] = 1; track [46] = 2; track [47] = 4; track [48] = 5; track [49] = 0; track [50] = 7; track [51] = 9; track [52] = 11; track [53] = 12;
		}
		
		if (trackType == 3) {
			
			track [45] = 0; track [46] = 3; track [47] = 4; track [48] = 5; track [49] = 6; track [50] = 8;  track [51] = 9; track [52] = 10; track [53] = 11;
			track [36] = 0; track [37] = 2; track [38] = 3; track [39] = 5; track [40] = 7; track [41] = 8; track [42] = 10; track [43] = 11; track [44] = 12;
			track [27] = 0; track [28] = 1; track [29] = 3; track [30] = 5; track [31] = 6; track [32] = 7; track [33] = 9; track [34] = 10; track [35] = 11;
			track [18] = 2; track [19] = 4; track [20] = 5; track [21] = 6; track [22] = 7; track [23] = 8; track [24] = 10; track [25] = 11; track [26] = 12;
			track [9] = 0; track [10] = 1; track [11] = 3; track [12] = 4; track [13] = 6; track [14] = 8; track [15] = 9; track [16] = 10; track [17] = 11;
			track [0] = 1; track [1] = 2; track [2] = 4; track [3] = 5; track [4] = 0; track [5] = 7; track [6] = 9; track [7] = 11; track [8] = 12;
		}

		if (trackType == 4) {
			
			track [0] = 0; track [1] = 3; track [2] = 4; track [3] = 5; track [4] = 6; track [5] = 8;  track [6] = 9; track [7] = 10; track [8] = 11;
			track [9] = 0; track [10] = 2; track [11] = 3; track [12] = 5; track [13] = 7; track [14] = 8; track [15] = 10; track [16] = 11; track [17] = 12;
			track [18] = 0; track [19] = 1; track [20] = 3; track [21] = 5; track [22] = 6; track [23] = 7; track [24] = 9; track [25] = 10; track [26] = 11;
			track [27] = 2; track [28] = 4; track [29] = 5; track [30] = 6; track [31] = 7; track [32] = 8; track [33] = 10; track [34] = 11; track [35] = 12;
			track [36] = 0; track [37] = 1; track [38] = 3; track [39] = 4; track [40] = 6; track [41] = 8; track [42] = 9; track [43] = 10; track [44] = 11;
			track [45] = 0; track [46] = 2; track [47] = 4; track [48] = 5; track [49] = 0; track [50] = 7; track [51] = 9; track [52] = 11; track [53] = 12;
		}

		if (trackType == 5) {
			
			track [0] = 0; track [1] = 3; track [2] = 4; track [3] = 5; track [4] = 6; track [5] = 8;  track [6] = 9; track [7] = 10; track [8] = 11;
			track [9] = 0; track [10] = 1; track [11] = 3; track [12] = 5; track [13] = 7; track [14] = 8; track [15] = 10; track [16] = 11; track [17] = 12;
			track [18] = 0; track [19] = 2; track [20] = 3; track [21] = 5; track [22] = 6; track [23] = 7; track [24] = 9; track [25] = 10; track [26] = 11;
			track [27] = 2; track [28] = 4; track [29] = 5; track [30] = 6; track [31] = 7; track [32] = 8; track [33] = 9; track [34] = 11; track [35] = 12;
			track [36] = 0; track [37] = 1; track [38] = 3; track [39] = 4; track [40] = 6; track [41] = 8; track [42] = 9; track [43] = 10; track [44] = 11;
			track [45] = 0; track [46] = 2; track [47] = 4; track [48] = 5; track [49] = 0; track [50] = 7; track [51] = 9; track [52] = 11; track [53] = 12;
		}

		if (trackType == 6) {
			
			track [0] = 0; track [1] = 3; track [2] = 4; track [3] = 5; track [4] = 6; track [5] = 8;  track [6] = 9; track [7] = 10; track [8] = 11;
			track [9] = 0; track [10] = 2; track [11] = 3; track [12] = 5; track [13] = 7; track [14] = 8; track [15] = 10; track [16] = 11; track [17] = 12;
			track [18] = 0; track [19] = 1; track [20] = 3; track [21] = 5; track [22] = 6; track [23] = 7; track [24] = 9; track [25] = 10; track [26] = 11;
			track [27] = 2; track [28] = 4; track [29] = 5; track [30] = 6; track [31] = 7; track [32] = 8; track [33] = 9; track [34] = 11; track [35] = 12;
			track [36] = 0; track [37] = 1; track [38] = 3; track [39] = 4; track [40] = 6; track [41] = 8; track [42] = 9; track [43] = 10; track [44] = 11;
			track [45] = 0; track [46] = 2; track [47] = 4; track [48] = 5; track [49] = 0; track [50] = 7; track [51] = 9; track [52] = 11; track [53] = 12;
		}
	}
	
	/// <summary>
	/// Checks Cars.hit once on entry; after that, each pass spawns at most one car and then waits
	/// `delay` seconds.
	/// </summary>
	IEnumerator InstantiateCars(int count, float delay){

		if(!Cars.hit){
			
			for (int i = 0; i < count; i++){

				// Each orderLayer tests only its own nine entries. Example: layer 17 with counter
				// 5.4 gives 5, and track type 1 row 9–17 holds 0,1,4,5,6,8,9,10,11, so Spawn runs.
				// A layer outside 13–18 never spawns here.
				if((this.orderLayer == 18 && ((int)counter == track[0] || (int)counter == track[1])) ||
				   (this.orderLayer == 18 && ((int)counter == track[2] || (int)counter == track[3])) ||
				   (this.orderLayer == 18 && ((int)counter == track[4] || (int)counter == track[5])) ||
				   (this.orderLayer == 18 && ((int)counter == track[6] || (int)counter == track[7])) ||
				   (this.orderLayer == 18 && ((int)counter == track[8])) ||
				   
				   (this.orderLayer == 17 && ((int)counter == track[9] || (int)counter == track[10])) ||
				   (this.orderLayer == 17 && ((int)counter == track[11] || (int)counter == track[12])) ||
				   (this.orderLayer == 17 && ((int)counter == track[13] || (int)counter == track[14])) ||
				   (this.orderLayer == 17 && ((int)counter == track[15] || (int)counter == track[16])) ||
				   (this.orderLayer == 17 && ((int)counter == track[17])) ||
				   
				   (this.orderLayer == 16 && ((int)counter == track[18] || (int)counter == track[19])) ||
				   (this.orderLayer == 16 && ((int)counter == track[20] || (int)counter == track[21])) ||
				   (this.orderLayer == 16 && ((int)counter == track[22] || (int)counter == track[23])) ||
				   (this.orderLayer == 16 && ((int)counter == track[24] || (int)counter == track[25])) ||
				   (this.orderLayer == 16 && ((int)counter == track[26])) ||
				   
				   (this.orderLayer == 15 && ((int)counter == track[27] || (int)counter == track[28])) ||
				   (this.orderLayer == 15 && ((int)counter == track[29] || (int)counter == track[30])) ||
				   (this.orderLayer == 15 && ((int)counter == track[31] || (int)counter == track[32])) ||
				   (this.orderLayer == 15 && ((int)counter == track[33] || (int)counter == track[34])) ||
				   (this.orderLayer == 15 && ((int)counter == track[35])) ||
				   
				   (this.orderLayer == 14 && ((int)counter == track[36] || (int)counter == track[37])) ||
				   (this.orderLayer == 14 && ((int)counter == track[38] || (int)counter == track[39])) ||
				   (this.orderLayer == 14 && ((int)counter == track[40] || (int)counter == track[41])) ||
				   (this.orderLayer == 14 && ((int)counter == track[42] || (int)counter == track[43])) ||
				   (this.orderLayer == 14 && ((int)counter == track[44])) ||
				   
				   (this.orderLayer == 13 && ((int)counter == track[45] || (int)counter == track[46])) ||
				   (this.orderLayer == 13 && ((int)counter == track[47] || (int)counter == track[48])) ||
				   (this.orderLayer == 13 && ((int)counter == track[49] || (int)counter == track[50])) ||
				   (this.orderLayer == 13 && ((int)counter == track[51] || (int)counter == track[52])) ||
				   (this.orderLayer == 13 && ((int)counter == track[53]))){

					Spawn();
				}
				
				// Waits frame by frame, adding each frame's deltaTime until the total reaches
				// `delay`, so the wait also ends on the first frame past it.
				float timer = 0;
				while (timer < delay) {
					yield return 0;
					timer += Time.deltaTime;
				}
			}
		}
	}

	// makes one car at this position unless the cars are stopped
	void Spawn(){

		if(!stopCars){
			
			// The integer overload excludes cars.Length, so every prefab can be picked.
			index = Random.Range(0,cars.Length);
			GameObject go = Instantiate(cars[index], transform.position, cars[index].transform.rotation) as GameObject;

			// During the first nine-plus seconds of each 12-second cycle, the car gets a random
			// sideways offset: layers 18 and 17 move right by up to 3, 16 and 15 move left by up
			// to 3, and 14 and 13 move right by up to 1.
			if(counter >= 0f && counter <= 9f){
				if(this.orderLayer == 18){
					Vector3 newPos = go.transform.position;
					newPos.x += Random.Range(0f, 3f);
					go.transform.position = newPos;
				}
				
				if(this.orderLayer == 17){
					Vector3 newPos = go.transform.position;
					newPos.x += Random.Range(0f, 3f);
					go.transform.position = newPos;
				}
				
				if(this.orderLayer == 16){
					Vector3 newPos = go.transform.position;
					newPos.x += Random.Range(-3f, 0f);
					go.transform.position = newPos;
				}
				
				if(this.orderLayer == 15){
					Vector3 newPos = go.transform.position;
					newPos.x += Random.Range(-3f, 0f);
					go.transform.position = newPos;
				}
				
				if(this.orderLayer == 14){
					Vector3 newPos = go.transform.position;
					newPos.x += Random.Range(0f, 1f);
					go.transform.position = newPos;
				}
				
				if(this.orderLayer == 13){
					Vector3 newPos = go.transform.position;
					newPos.x += Random.Range(0f, 1f);
					go.transform.position = newPos;
				}
			}
			
			// Parented to the spawner, so the car is grouped under it in the hierarchy.
			go.transform.parent = transform;
			
			Cars car = go.GetComponent<Cars>();
			// Copies this spawner's fast flag onto the car.
			car.speedCar = speedFast;
			
			GameObject sprite = go.transform.GetChild(0).gameObject;
			// The sprite takes its draw order from the spawner's layer.
			sprite.GetComponent<SpriteRenderer>().sortingOrder = this.orderLayer;
			
			// A static, so it only holds the layer of the most recent car spawned by any spawner.
			carOrderLayer = this.orderLayer;
			
		}
	}
}
