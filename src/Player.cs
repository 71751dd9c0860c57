/*
 * Controls the player character during a run. FixedUpdate counts down a two-second start delay
 * while switching between two intro textures, then calls Movement. Movement turns tilt or
 * vertical-axis input into a speed, moves the transform forward or back, and sets Animator bools.
 * While the static Cars.hit or Biker.hitBike flag is set, Movement also slides the player
 * sideways, plays a knockdown, spawns an effect once, and loads the GameOver scene when counter
 * reaches timeInveigh. Trigger callbacks add points through the tagged Score object, move the
 * score trigger ahead and play horn and brake clips; AudioSources are used by index 0 to 3, so at
 * least four must be attached.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    public Transform player;
    public GUITexture[] startGame;
    public GUIText textInformation;
    public GameObject Inveigh;
    public GameObject ImpactHit;

    public AudioClip drunkWalking;
    public AudioClip drunkHit;
    public AudioClip drunkRunning;
    public AudioClip drunkStep;
    public AudioClip[] drunkInveigh;
    public AudioClip scorePoint;
    public AudioClip scoreBonus;
    public AudioClip soundHornCar01;
    public AudioClip soundHornCar02;
    public AudioClip soundHornBus;
    public AudioClip soundHornMoto;
    public AudioClip soundCarBraked;

    public float speed = 2f;
    public float move;
    public float trackDistance = 2.1f;
    public float levelDistance =  14.75f;
    /// <summary>
    /// Tilt value that splits forward from backward motion in acceleration mode; a reading exactly
    /// equal to it moves the player neither way.
    /// </summary>
    private float idlePosition = -0.75f;
    public bool acceleration;
    public bool playSound;
    public float timeFly;
    public float timeInveigh;
    /// <summary>
    /// Seconds left before input is read. The first start texture shows while this is above 0.9,
    /// and the second shows from 0.9 down to 0.
    /// </summary>
    private float countdown = 2f;

    private Vector2 sidePos;
    private Animator animator;
    public  Banner banner;
    private AudioSource[] audioSource;
    /// <summary>
    /// Seconds since Start or since the last counted bonus pickup; a pickup within 10 seconds is
    /// worth 3 points.
    /// </summary>
    private float timeBonus;
    private float lastTime;
    /// <summary>
    /// Seconds spent in the hit state. Passing timeFly ends the sideways slide and freezes speed at
    /// 0; reaching timeInveigh ends the game.
    /// </summary>
    private float counter;
    private int counterTracks;
    /// <summary>
    /// Clip index picked once in Start. Random.Range with ints excludes its upper bound and gives 0
    /// to 3, so drunkInveigh needs four clips.
    /// </summary>
    private int inveigh;
    private Score score;
    private GameObject scorePosition;
    /// <summary>
    /// Updated only while the player is inside the StillPlayer trigger, so its last value lingers
    /// after leaving. When it is true, backing up in tilt mode does not set WalkBack.
    /// </summary>
    private bool stillPlayer;
    private bool instantiateInveigh;
    private bool instantiateImpactHit;

    // Use this for initialization
    void Start () {
        // The deltaTime timers below would not advance at a zero time scale, so normal speed is
        // restored when the scene starts.
        Time.timeScale = 1;
		animator = player.GetComponent<Animator>();
		audioSource = gameObject.GetComponents<AudioSource>();
        textInformation.guiText.enabled = false;
        startGame[0].guiTexture.enabled = false;
        startGame[1].guiTexture.enabled = false;
        inveigh = Random.Range(0, 4);
	}
	
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so both timers advance once
    /// per physics step.
    /// </summary>
    void FixedUpdate()
    {
        countdown -= Time.deltaTime;
        timeBonus += Time.deltaTime;

        if (countdown <= 0)
        {
            startGame[0].guiTexture.enabled = false;
            startGame[1].guiTexture.enabled = false;
            Movement();

        }
        else
        {
			// enables the images after a time
			startGame[0].guiTexture.enabled = (countdown <= 0.9f) ? false : true;
            startGame[1].guiTexture.enabled = (countdown <= 0.9f) ? true : false;
        }
    }

    void Movement()
    {
        // Tilt mode reads the device's y acceleration; otherwise the value comes from the
        // "Vertical" input axis, in the range -1 to 1.
        move = (acceleration) ? Input.acceleration.y : Input.GetAxis("Vertical");

		// These tests run in order, and later matches overwrite earlier ones. While counter is
		// within timeFly, move -0.5 gives 2 and then 3, and move -0.2 gives 5. Move -0.9 matches
		// none and keeps the previous frame's speed.
		if (counter > timeFly)
		{
			speed = 0;
		}

		if (move > idlePosition && counter <= timeFly)
		{
			speed = 2f;
		}
		
		if (move > -0.6f && move < -0.4f && counter <= timeFly)
		{
			speed = 3f;
		}
		
		if (move > -0.4f && counter <= timeFly)
		{
			speed = 5f;
		}		
		
		// Tilt mode moves forward above idlePosition and back below it. The RunFast animation is
		// used only at speed 5.
		if (acceleration)
		{
			if (move > idlePosition)
			{			
				transform.Translate(Vector2.up * speed * Time.deltaTime);
				if (speed < 5)
				{
	        		animator.SetBool("Walk", true);
	        		animator.SetBool("WalkBack", false);
	        		animator.SetBool("RunFast", false);
				}
				else
				{
	        		animator.SetBool("Walk", false);
	        		animator.SetBool("WalkBack", false);
	        		animator.SetBool("RunFast", true);
	      		}
      		}
			if (move < idlePosition)
			{			
				transform.Translate(-Vector2.up * speed * Time.deltaTime);
				animator.SetBool("WalkBack", (!stillPlayer) ? true : false);
				animator.SetBool("Walk", false);
			}
		
		}
		else
		{
			// Keyboard mode uses only the sign of move; only an exact zero clears the walk bools
			// and stops source 0.
			if (move > 0)
			{
				transform.Translate(Vector2.up * speed * Time.deltaTime);
				animator.SetBool("Walk", true);
			}
			if (move < 0)
			{
				transform.Translate(-Vector2.up * speed * Time.deltaTime);
	        	animator.SetBool("WalkBack", true);
			}
			if (move == 0)
			{
	        	animator.SetBool("Walk", false);
	        	animator.SetBool("WalkBack", false);
	        	StopAudio(0, drunkWalking);
	        	StopAudio(0, drunkRunning);
			}
		}
		

		// While either static flag is set, this block runs every physics step on top of normal
		// movement. Each step it clears the CrosswalkNumber and MyRange preferences and
		// FollowCamera.bikeWayTime.
		if (Cars.hit || Biker.hitBike)
		{
			animator.SetBool("Hit", true);
			StopAudio(0, drunkWalking);
			StopAudio(0, drunkRunning);
            PlayerPrefs.SetInt("CrosswalkNumber", 0);
            PlayerPrefs.SetInt("MyRange", 0);
            FollowCamera.bikeWayTime = false;

            counter += Time.deltaTime;
			// A car on side "L" pushes the player right and turns it 180 degrees about y; any
			// other side pushes it left with no turn.
			sidePos = (Cars.carSide == "L") ? Vector2.right : -Vector2.right;
			float rotationAngle = (Cars.carSide == "L") ? 180 : 0; 
			float rotationAngleInveigh = 0f;		
		
			// First phase: the player slides 2 units per second sideways until counter passes
			// timeFly, at which point speed also drops to 0.
			if (counter <= timeFly)
			{
				transform.Translate(sidePos * 2f * Time.deltaTime);
			}
			else
			{
				// Leans 320 degrees when more than one unit above the car and 50 when more than
				// one below; otherwise stays upright.
				if (transform.position.y > Cars.carPosition.y + 1f)
					rotationAngleInveigh = 320f;
				if (transform.position.y < Cars.carPosition.y - 1f)
					rotationAngleInveigh = 50f;

				animator.SetBool("Inveigh", true);
				if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
					PlayAudio(2, drunkInveigh[inveigh], false);
					
				transform.eulerAngles = new Vector3(0, rotationAngle, rotationAngleInveigh);

				if (!instantiateInveigh)
					InstantiateInveigh();
			
				// The hit flags are static and outlive the scene, so they and the Animator bools
				// are cleared before GameOver loads.
				if (counter >= timeInveigh)
				{
					Cars.hit = false;
					Biker.hitBike = false;
					animator.SetBool("Hit", false);
					animator.SetBool("Inveigh", false);
					animator.SetBool("Walk", false);
					animator.SetBool("WalkBack", false);
					animator.SetBool("RunFast", false);
				
					banner.HideBanner();
					banner.DestroyBanner();
                    Application.LoadLevel("GameOver");
				}
		
			}
		}
    }
	
	/// <summary>
	/// Replaces the clip and loop setting on the chosen source, and calls Play only when that
	/// source is idle.
	/// </summary>
	void PlayAudio(int source, AudioClip audioClip, bool loop)
	{
		audioSource[source].clip = audioClip;	
		audioSource[source].loop = loop;
		
		if (!audioSource[source].isPlaying)
			audioSource[source].Play();
	}
	
	/// <summary>
	/// Replaces the clip and stops the source if it is playing; every call in this class uses
	/// source 0.
	/// </summary>
	void StopAudio(int source, AudioClip audioClip)
	{
		audioSource[source].clip = audioClip;
		
		if (audioSource[source].isPlaying)
			audioSource[source].Stop();
	}

	/// <summary>
	/// Spawns the Inveigh prefab 1.5 units right of and above the player with the prefab's own
	/// rotation. The flag set here keeps it to one spawn.
	/// </summary>
	void InstantiateInveigh()
	{
		Vector3 spawnPosition = transform.position;
		spawnPosition.y = transform.position.y + 1.5f;
		spawnPosition.x = transform.position.x + 1.5f;
		Instantiate(Inveigh, spawnPosition, Inveigh.transform.rotation);
		instantiateInveigh = true;
	}

	void InstantiateImpactHit()
	{
		Vector3 spawnPosition = transform.position;
		float rotationZ = 0f;
		
		if (transform.position.y > Cars.carPosition.y + 0.8)
			rotationZ = 270f;
		else if (transform.position.y < Cars.carPosition.y - 0.8)
			rotationZ = 90f;
		else
			rotationZ = (Cars.carSide == "L") ? 180 : 0; 
		
		Quaternion spawnRotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotationZ);
		Instantiate(ImpactHit, spawnPosition, spawnRotation);
		instantiateImpactHit = true;
	}

	/// <summary>
	/// Touching the object named "Bottom" forces the Animator straight into the Idle state.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col)
	{

		if(col.gameObject.name == "Bottom")
		{
			animator.Play("Idle");
		}
		
	}
	
	/// <summary>
	/// Leaving "Bottom" forces the Walk state back.
	/// </summary>
	void OnCollisionExit2D(Collision2D col)
	{
	
		if(col.gameObject.name == "Bottom")
		{
			animator.Play("Walk");
		}
	}
    void OnTriggerEnter2D(Collider2D col)
    {
        // Looked up by tag on every trigger entry, so a tagged Score object must exist in the
        // scene. The name tests below need exact names, so copies named with "(Clone)" match none
        // of them.
        score = GameObject.FindGameObjectWithTag("Score").GetComponent<Score>();

        if (col.gameObject.name == "Score")
        {
        	score.AddPoint(1);
        	
			if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
				PlayAudio(1, scorePoint, false);        	
        }

        if (col.gameObject.name == "ScoreBonus")
        {
			// A bonus counts only after more than one crosswalk. For example, a pickup 8 s after
			// the last one gives +3 and the bonus clip on source 2, then resets the timer; a
			// pickup 12 s later gives +1.
			if (PlayerPrefs.GetInt("CrosswalkNumber") > 1)
			{
                if (timeBonus <= 10f)
                {
                    score.AddPoint(3);
                    if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
                        PlayAudio(2, scoreBonus, false);
                }
                else
                {
                    score.AddPoint(1);
                    if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
                        PlayAudio(1, scorePoint, false);
                }

                timeBonus = 0;

			}        	
		}
		
		if (col.gameObject.name == "BusDrunkDetect")
		{
			if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
				PlayAudio(3, soundHornBus, false);
		}
		
		if (col.gameObject.name == "Car01DrunkDetect")
		{
			if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
				PlayAudio(3, soundHornCar01, false);
		}

		if (col.gameObject.name == "Car02DrunkDetect")
		{
			if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
				PlayAudio(3, soundHornCar02, false);
		}

		if (col.gameObject.name == "Car03DrunkDetect")
		{
			if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
				PlayAudio(3, soundHornCar02, false);
		}

		if (col.gameObject.name == "MotoDrunkDetect")
		{
			if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
				PlayAudio(3, soundHornMoto, false);
		}

		if (col.gameObject.name == "Braked")
		{
			if (PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound)
				PlayAudio(3, soundCarBraked, false);
		}
    }

    void OnTriggerExit2D(Collider2D col)
    {
        // Moving the score trigger up by trackDistance lets the next crossing score again; at 2.1,
        // a trigger at y 10 moves to 12.1. GameObject.Find returns some object named "Score", not
        // necessarily the one just left.
        if (col.gameObject.name == "Score")
		{
            scorePosition = GameObject.Find("Score");
            Vector3 targetPosition = scorePosition.transform.position;
            targetPosition.y += trackDistance;
            scorePosition.transform.position = targetPosition;
        }
        // A passed bonus is destroyed, so it scores only once.
        if (col.gameObject.name == "ScoreBonus")
            Destroy(col.gameObject);
	
    }
    
	void OnTriggerStay2D(Collider2D col)
	{
		// While the player is inside, walking audio is stopped each physics step and stillPlayer
		// records whether input points backward past idlePosition.
		if (col.gameObject.name == "StillPlayer")
		{
			StopAudio(0, drunkWalking);
			StopAudio(0, drunkRunning);
			
			if (move < idlePosition)
				stillPlayer = true;
			else
				stillPlayer = false;
		}
	}
}
