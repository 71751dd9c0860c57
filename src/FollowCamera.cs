using UnityEngine;

public class FollowCamera : MonoBehaviour {
	
	public Transform player;
	public Vector2 speed;
	public float smoothValue = 0.3f;
	public GameObject[] background;
	public bool playSound;
	public float startMoveCamera;
	public float timeDisplayBanner;
	public float timeIntervalBanner;
	public bool playAllSounds;
	public bool instantiateAllCars;
	public bool instantiateAllBikes;
	public bool instantiateAllBirds;
	public bool disableResources;
	public bool activateTimeBanner;
	private Vector3 pos;
	public static Vector3 newRoad;
	public static Vector3 lastRoad;
	public static string phase;
	private InstantiatorRules script;
	private GameObject bottom;
	private int minValue;
	private int index;
	private int counter;
	private int myRange;
	public static int currentRoadTrack;
	private int totalNormalRoad;
	private float newPosition;
	private float totalTracks;
	private float width;
	private float height;
	public static bool bikeWayTime;
	private float timeBanner;
	private bool showBanner;

	void Start () {

		//desabilita o modo pause do jogo ao reiniciar uma nova partida
		Time.timeScale = 1;

		//desabilita opcoes de Autorotação
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;

		//desabilita a rotacao da tela se o device esta no modo de paisagem e bloqueia a rotacao do objeto
		if(Screen.orientation == ScreenOrientation.LandscapeLeft){
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToLandscapeLeft = true;
		}else{
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToLandscapeLeft = false;
		}

		//inicia o playerpref de configuracoes de audio
		PlayerPrefs.SetInt("PlayAllSounds", playAllSounds ? 1 : 0);
		PlayerPrefs.SetInt("InstantiateAllCars", instantiateAllCars ? 1 : 0);
		PlayerPrefs.SetInt("InstantiateAllBikes", instantiateAllBikes ? 1 : 0);
		PlayerPrefs.SetInt("InstantiateAllBirds", instantiateAllBirds ? 1 : 0);
		PlayerPrefs.SetInt("LowResources", disableResources ? 1 : 0);

		//executa o audio do background quando o jogo inicia
		if(PlayerPrefs.GetInt("PlayAllSounds") == 1 && playSound){
			audio.Play();
		}

		//definimos as propriedades iniciais do trecho de rua
		pos = new Vector3(0, 0, 0);
		index = Random.Range(0, 2) == 0 ? 1 : 3; //definimos se o index inicial da pista sera o 1 ou 3
		phase = Random.Range(0, 4) < 2 ? "SP" : "RJ";
		myRange = Random.Range(5, 7);
		totalNormalRoad = Random.Range(3, 6);
		counter ++;
		GameObject go = (GameObject)Instantiate(background[index], pos, background[index].transform.rotation);
		script = go.GetComponent<InstantiatorRules>();
		totalTracks = script.totalTracks;
		currentRoadTrack = (int)totalTracks;
		lastRoad = newRoad;
		newRoad = go.transform.position;

		//define o objeto bottom como referência da posição da câmera
		bottom = GameObject.Find("Bottom");

		//define todas as fases do jogo
		SetupPhases();

	}

	void Awake(){

		//capta altura e largura do device
		width = Screen.width;
		height = Screen.height;

		//cálculo de posicionamento de cada device para a camera começar a andar para cima
		//quanto maior a altura ou largura menor é o valor distribuido
		startMoveCamera = 5.37f;
		if(width == 1579 && height == 987){
			startMoveCamera = 7;
		}
		if(width == 1446 && height == 964){
			startMoveCamera = 5.4f;
		}
		if(width == 1280 && height == 800){
			startMoveCamera = 6;
		}
		if(width == 1280 && height == 740){
			startMoveCamera = 5.37f;
		}
		if(width == 1024 && height == 600){
			startMoveCamera = 5.4f;
		}
		if(width == 1024 && height == 552){
			startMoveCamera = 5.4f;
		}
		if(width == 854 && height == 480){
			startMoveCamera = 5.37f;
		}
		if(width == 800 && height == 480){
			startMoveCamera = 5.8f;
		}
		if(width == 480 && height == 320){
			startMoveCamera = 6.4f;
		}
		if(width == 1293 && height == 970){
			startMoveCamera = 7f;
		}
		if(width == 1285 && height == 964){
			startMoveCamera = 7;
		}
		if(width == 1316 && height == 987){
			startMoveCamera = 7;
		}
		if(width == 960 && height == 640){
			startMoveCamera = 6.4f;
		}
		if(width == 1024 && height == 768){
			startMoveCamera = 7f;
		}
		if(width == 1579 && height == 987){
			startMoveCamera = 5.37f;
		}
		if(width == 1519 && height == 911){
			startMoveCamera = 5.37f;
		}
		if(width == 1519 && height == 854){
			startMoveCamera = 5.37f;
		}
		if(width == 1280 && height == 768){
			startMoveCamera = 5.37f;
		}
		if(width == 1280 && height == 720){
			startMoveCamera = 5.37f;
		}

		showBanner = true;

		PlayerPrefs.SetInt("CrosswalkNumber", 0); //esta numeração muda a faixa de pedestre em aberta em fechada
		PlayerPrefs.SetInt("MyRange", Random.Range(5, 7));
	}

	// Update is called once per frame
	void LateUpdate () {

		//movimenta a câmera
		if(player.position.y >= (bottom.transform.position.y + startMoveCamera)){

			//implementa o recurso de suavidade no movimento da camerapara a execução do frame
			newPosition = Mathf.SmoothDamp (transform.position.y, player.position.y, ref speed.y, smoothValue);
			transform.position = new Vector3 (transform.position.x, newPosition, transform.position.z);

			if(activateTimeBanner){
				timeBanner += Time.deltaTime;
				if(timeBanner <= (showBanner ? timeDisplayBanner : timeIntervalBanner)){
					if(showBanner){
						GoogleMobileAdsPlugin.ShowBannerView();
					}else{
						GoogleMobileAdsPlugin.HideBannerView();
					}
				}else{
					showBanner = !showBanner;
					timeBanner = 0;
				}
			}else{
				GoogleMobileAdsPlugin.ShowBannerView();
			}

		}else if(PlayerPrefs.GetInt ("BannerOnTop") == 0){
			GoogleMobileAdsPlugin.HideBannerView();
		}

		//checa se o player ultrapassou o comprimento do objeto atual da pista caso ultrapasse uma nova pista será instanciado
		if(player.position.y >= pos.y){
			InstantiateRoad();
		}

	}

	void OnDestroy(){
		GoogleMobileAdsPlugin.HideBannerView();
	}

	void InstantiateRoad(){

		//contador da quantidade de faixas de pedestre que vão sendo instanciadas (valor usado para fazer a classificação entre faixa aberta e faixa fechada)
		counter ++;
		PlayerPrefs.SetInt("CrosswalkNumber", counter);

		//valor que muda se o novo trecho de pista será uma bicicletaria ou não
		if(counter == PlayerPrefs.GetInt("MyRange")){
			bikeWayTime = true;
			int value = counter + Random.Range(3, 6);
			PlayerPrefs.SetInt("MyRange", value);
		}else{
			bikeWayTime = false;
		}

		//posição onde a pista será instanciada
		pos.y = pos.y + (script.totalTracks == 4 ? 10.75f : 15.2f); //ambas as faixas de pedestre tem tamanho de 4.45

		//mudança de pista entre normais e final para o perspectiva correta
		index = Random.Range(minValue, background.Length);

		//faz a instanciação de um dos sprites de pista
		GameObject go = (GameObject)Instantiate(background[index], pos, background[index].transform.rotation);
		script = go.GetComponent<InstantiatorRules>();
		totalTracks = script.totalTracks;
		currentRoadTrack = (int)totalTracks;
		lastRoad = newRoad;
		newRoad = go.transform.position;

	}

	void SetupPhases(){

		//pega o tempo de delay do trecho atual
		PlayerPrefs.SetString("CurrentPhase", "0");
		PlayerPrefs.SetInt("CurrentPointsPhase", 0);
		PlayerPrefs.SetFloat("CurrentStartPhase", 3);
		PlayerPrefs.SetFloat("CurrentDelayPhase", 3);
		PlayerPrefs.SetFloat("CurrentSpeedPhase", Random.Range(5.0f, 7.0f));
		PlayerPrefs.SetInt("CoringaPhase", 1000);
		PlayerPrefs.SetFloat("SpeedFast", Random.Range(8.0f, 12.0f));

		PlayerPrefs.SetInt("PointsPhase01", 20);

		PlayerPrefs.SetInt("PointsPhase02", 50);

		PlayerPrefs.SetInt("PointsPhase03", 100);

		PlayerPrefs.SetInt("PointsPhase04", 150);

		PlayerPrefs.SetInt("PointsPhase05", 200);

		PlayerPrefs.SetInt("PointsPhase06", 250);

		PlayerPrefs.SetInt("PointsPhase07", 300);

		PlayerPrefs.SetInt("PointsPhase08", 320);

		PlayerPrefs.SetInt("PointsPhase09", 400);

		PlayerPrefs.SetInt("PointsPhase10", 500);

		PlayerPrefs.SetInt("PointsPhaseLoop", 520);


		//pontos de delay de cada fase
		PlayerPrefs.SetFloat("DelayPhase01", 2);
		PlayerPrefs.SetFloat("DelayPhase02", 2);
		PlayerPrefs.SetFloat("DelayPhase03", 2);
		PlayerPrefs.SetFloat("DelayPhase04", 2);
		PlayerPrefs.SetFloat("DelayPhase05", 2);
		PlayerPrefs.SetFloat("DelayPhase06", 2);
		PlayerPrefs.SetFloat("DelayPhase07", 2);
		PlayerPrefs.SetFloat("DelayPhase08", 2);
		PlayerPrefs.SetFloat("DelayPhase09", 2);
		PlayerPrefs.SetFloat("DelayPhase10", 2);
		//velocidade das fases em ordem sequencial (como a velocidade nao interefere na programacao principal do jogo, cada 
		//item foi configurado com valores randomicos em cada inicialização)
		PlayerPrefs.SetFloat("SpeedPhase01", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase02", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase03", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase04", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase05", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase06", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase07", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase08", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase09", Random.Range(6.0f, 7.0f));
		PlayerPrefs.SetFloat("SpeedPhase10", Random.Range(6.0f, 7.0f));

	}

}
