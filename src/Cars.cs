using UnityEngine;

public class Cars : MonoBehaviour {

	public Transform player;
	public GameObject ImpactHit;
	public GameObject angryDriver;
	public string startSide;
	public AudioClip soundCar;
	public AudioClip soundHornShort;
	public AudioClip soundHornLong;
	public AudioClip soundCarBraked;
	public AudioClip soundAngryDriver;
	public AudioClip soundDrunkHit;
	public bool playSound;
	public bool showAngryDriver;
	public bool fixedSpeed;
	public bool speedCar;
	public bool asyncSpeed;
	public float speed;
	public static string carSide;
	public static Vector3 carPosition;
	public static bool hit = false;
	private float timeLife;
	private float timeSpeed;
	private GameObject drunk;
	private Vector2 sidePos;
	private Animator animator;
	private AudioSource[] audioSource;
	private Braked braked;

	void Start () {

		//desabilita o modo pause do jogo ao reiniciar uma nova partida
		Time.timeScale = 1;

		braked = GetComponentInChildren<Braked>();
		
		//define a velocidade fixa de cada carro
		if(fixedSpeed){
			speed = speedCar ? Random.Range(PlayerPrefs.GetFloat("SpeedFast"), PlayerPrefs.GetFloat("SpeedFast") + 5) : PlayerPrefs.GetFloat("CurrentSpeedPhase");
		}

		//recupera o componente da animacao do personagem
		animator = player.GetComponent<Animator>();

		//recupera todos os componentes de audiosource do objeto
		audioSource = gameObject.GetComponents<AudioSource>();
		
		//reproduz o audio do ao aparecer o carro na tela
		if(PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound){
			PlayAudio(0, soundCar, false);
		}
	}

	void FixedUpdate(){

		//checa de que lado o carro inicia a movimentacao
		sidePos = startSide == "L" ? Vector2.right : -Vector2.right;

		//checa se o carro bateu no player, trava sua movimentacao e interrompe a animacao
		if(hit){

			speed = 0;
			animator.SetBool("Run", false);

		}else{

			//define velocidade assincorna
			if(asyncSpeed){
				int myRange = Random.Range(0, 5);
				if(PlayerPrefs.GetString("CurrentPhase") == "0" || PlayerPrefs.GetString("CurrentPhase") == "1" || PlayerPrefs.GetString("CurrentPhase") == "2" || PlayerPrefs.GetString("CurrentPhase") == "3"){
					if(myRange == 0){
						speed = Random.Range(PlayerPrefs.GetFloat("SpeedFast") - 1, PlayerPrefs.GetFloat("SpeedFast") + 2);
					}
					if(myRange == 1){
						speed = Random.Range(PlayerPrefs.GetFloat("SpeedFast") - 2, PlayerPrefs.GetFloat("SpeedFast") + 3);
					}
					if(myRange == 2){
						speed = Random.Range(PlayerPrefs.GetFloat("SpeedFast") - 1, PlayerPrefs.GetFloat("SpeedFast") + 4);
					}
					if(myRange == 3){
						speed = Random.Range(PlayerPrefs.GetFloat("SpeedFast") - 2, PlayerPrefs.GetFloat("SpeedFast") + 5);
					}
					if(myRange == 4){
						speed = Random.Range(PlayerPrefs.GetFloat("SpeedFast") - 1, PlayerPrefs.GetFloat("SpeedFast") + 6);
					}
					if(myRange == 5){
						speed = Random.Range(PlayerPrefs.GetFloat("SpeedFast") - 2, PlayerPrefs.GetFloat("SpeedFast") + 7);
					}
				}else{
					if(myRange == 0){
						speed = Random.Range(PlayerPrefs.GetFloat("CurrentSpeedPhase") - 4, PlayerPrefs.GetFloat("CurrentSpeedPhase"));
					}
					if(myRange == 1){
						speed = Random.Range(PlayerPrefs.GetFloat("CurrentSpeedPhase") - 4.5f, PlayerPrefs.GetFloat("CurrentSpeedPhase"));
					}
					if(myRange == 2){
						speed = Random.Range(PlayerPrefs.GetFloat("CurrentSpeedPhase") - 5.5f, PlayerPrefs.GetFloat("CurrentSpeedPhase"));
					}
					if(myRange == 3){
						speed = Random.Range(PlayerPrefs.GetFloat("CurrentSpeedPhase") - 5f, PlayerPrefs.GetFloat("CurrentSpeedPhase"));
					}
					if(myRange == 4){
						speed = Random.Range(PlayerPrefs.GetFloat("CurrentSpeedPhase") - 6f, PlayerPrefs.GetFloat("CurrentSpeedPhase"));
					}
					if(myRange == 5){
						speed = Random.Range(PlayerPrefs.GetFloat("CurrentSpeedPhase") - 7, PlayerPrefs.GetFloat("CurrentSpeedPhase"));
					}
				}
			}else{
				//velocidade crescente a cada 0.2s
				timeSpeed += Time.deltaTime;
				if(timeSpeed < 0.2f){
					if(timeLife < 0.2f)
						speed = speedCar ? Random.Range(PlayerPrefs.GetFloat("SpeedFast"), PlayerPrefs.GetFloat("SpeedFast")) : PlayerPrefs.GetFloat("CurrentSpeedPhase");
				}else{
					speed += 2;
					timeSpeed = 0;
				}
			}

			 //desloca o carro para cima e para baixo dependendo se o lado de origem eh o 'L' ou 'R'
			transform.Translate(sidePos * (braked.collided ? braked.syncSpeed : speed) * Time.deltaTime);
			transform.eulerAngles = new Vector2(0, 0);
			animator.SetBool("Run", true);

		}

		timeLife += Time.deltaTime;
		if(timeLife > 8){
			Destroy(gameObject);
			timeLife = 0;
		}

	}

	void PlayAudio(int source, AudioClip audioClip, bool loop){
		audioSource[source].clip = audioClip;
		audioSource[source].loop = loop;
		audioSource[source].volume = 0.5f;
		if(!audioSource[source].isPlaying){
			audioSource[source].Play();
		}
	}

	void StopAudio(int source, AudioClip audioClip){
		audioSource[source].clip = audioClip;
		if(audioSource[source].isPlaying){
			audioSource[source].Stop();
		}
	}

	void InstantiateImpactHit(){

		float angle = 0;
		float yAngle = 0;
		drunk = GameObject.Find("Player");
		Vector3 pos = drunk.transform.position;

		//o objeto sera instanciado na posicao do personagem e posicionado em um angulo adequado dependendo de onde o carro bate no personagem
		if(pos.y > transform.position.y + 0.8){
			angle = 270;
		}else if(pos.y < transform.position.y - 0.8){
			angle = 90;
		}else{
			angle = startSide == "L" ? 180 : 0;
		}

		Quaternion rotation = Quaternion.Euler(drunk.transform.rotation.x, drunk.transform.rotation.y, angle);

		//instancia o sprite de impacto ao acontecer um atropelamento
		Instantiate(ImpactHit, pos, rotation);

		if (transform.gameObject.tag != "Motocycle" && transform.gameObject.tag != "Car03"  && showAngryDriver) {

			//caso o carro seja maior que uma motocicleta e a flag 'showAngryDriver' esteja liberada o angry driver será instanciado
			yAngle = startSide == "L" ? 180 : 0;
			Vector3 to = transform.position;

			//validacao para ajustar posicao do angry driver dependendo do tamanho do carro
			if(transform.gameObject.tag == "Car01"){
				to.x = startSide == "L" ? transform.position.x - 0.2f : transform.position.x + 0.2f;
				to.y = transform.position.y - 0.1f;
			}
			if(transform.gameObject.tag == "Bus"){
				to.x = startSide == "L" ? transform.position.x + 0.8f : transform.position.x - 0.4f;
				to.y = transform.position.y - 0.4f;
			}
			if(transform.gameObject.tag == "Car02"){
				to.x = startSide == "L" ? transform.position.x - 0.15f : transform.position.x + 0.15f;
				to.y = transform.position.y - 0.03f;
			}

			//instancia o objeto na posição ajustada anteriormente logo a frente do carro
			GameObject go = Instantiate (angryDriver, to, Quaternion.Euler(transform.rotation.x, yAngle, transform.rotation.z)) as GameObject;

			//colocado o angry driver como filho do carro
			go.transform.parent = transform;


		}






	}

	void OnCollisionEnter2D(Collision2D col){

		//caso o objeto receba colisao frontal de outro objeto ele será destruido
		if (col.gameObject.tag == "Killer") {
			Destroy(this.gameObject);
			System.GC.Collect ();
		}

		//caso o objeto bata no Player os sons do objeto serão executados e o movimento e instanciado o sprite de impacto
		if (col.gameObject.tag == "Player") {
			hit = true;
			if (PlayerPrefs.GetInt ("PlayAllSounds") == 1 && playSound) {
				PlayAudio (1, soundDrunkHit, false);
			}
			animator.SetBool ("Run", false);
			InstantiateImpactHit ();
			carSide = startSide;
			carPosition = gameObject.transform.position;
		}

		//tranfere a velocidade deste objeto para o objeto que recebeu o impacto
		if (col.gameObject.tag == "Bus" || col.gameObject.tag == "Car01" || col.gameObject.tag == "Car02" || col.gameObject.tag == "Car03" || col.gameObject.tag == "Motocycle") {
			Cars carro = col.gameObject.GetComponent<Cars> ();
			carro.speed = speed + 5;
		}
	}
}
