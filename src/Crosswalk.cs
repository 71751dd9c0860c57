using UnityEngine;

public class Crosswalk : MonoBehaviour {

	public GameObject[] instantiator;
	public GameObject culvert;
	public GameObject parkSeat;
	public GameObject player;
	public Sprite[] crosswalk;
	public bool trackInverse;

	void Start () {

		//desabilita o modo pause do jogo ao reiniciar uma nova partida
		Time.timeScale = 1;

		//iniciando variaveis
		Vector3 to = transform.position;
		Vector3 toL = transform.position;
		Vector3 toR = transform.position;
		float value = Random.Range(0.0f, 1.5f);
		float valueX = Random.Range(0.0f, 1.5f);
		float valueXY = Random.Range(0.0f, 1.5f);
		float culvertX = Random.Range(-8.9f, 8.9f);
		float roadValue = -6.75f;
		float bikeTopLeftValue = -11f;
		float bikeDownLeftValue = -0.75f;
		float bikeValueYTopLeft = -0.25f;
		float whatTrack = Random.Range(0.0f, 1.5f);
		toL.y = toL.y + 1.29f;
		toR.y = toR.y - 1.29f;
		if(PlayerPrefs.GetInt("CrosswalkNumber") <= 1){
			if((int)whatTrack == 2){
				whatTrack = FollowCamera.phase == "RJ"? 0 : 1;
			}
		}
		whatTrack = FollowCamera.bikeWayTime ? 2 : FollowCamera.phase == "RJ"? 0 : 1;
		GetComponent<SpriteRenderer>().sprite = crosswalk[(int)whatTrack];
		//valor que pode ser usado para definir o lado que farão os cotovelos
		if((int)valueX == 0){

			//valor que pode ser usado para definir o lado que farão os cotovelos
			if((int)value == 0){
				toL.x = 8.8f + transform.position.x;
			}else{
				toL.x = -8.8f + transform.position.x;
			}
			if((int)valueXY == 0){
				toR.x = 8.8f + transform.position.x;
			}else{
				toR.x = -8.8f + transform.position.x;
			}

		}else{

			toL.x = (int)culvertX + transform.position.x;
			culvertX = Random.Range(-8.9f, 8.9f);
			toR.x = (int)culvertX + transform.position.x;

		}

		//definição da posição do cotovelo esquerdo
		GameObject go = (GameObject)Instantiate (culvert, toL, Quaternion.Euler(0, transform.rotation.y, transform.rotation.z));

		//colocado o cotovelo como filho do objeto
		go.transform.parent = transform;

		//definição do cotovelo direito, ele ficara inverso ao cotovelo esquerdo
		go = (GameObject)Instantiate (culvert, toR, Quaternion.Euler(180, transform.rotation.y, transform.rotation.z));

		//colocado o cotovelo como filho do objeto
		go.transform.parent = transform;

		if((int)whatTrack != 2){
			//posição da esquerda
			to.x = roadValue + transform.position.x;

			//instancia o objeto de indice 0 que ficara posicionado a esquerda
			go = (GameObject)Instantiate (instantiator[0], to, transform.rotation);

			//colocado o SemiRoad como filho do objeto
			go.transform.parent = transform;

			//posição da direita
			to.x = Mathf.Abs(roadValue) + transform.position.x;

			//instancia o objeto de índice 1 que ficara posicionado a direita
			go = (GameObject)Instantiate (instantiator[1], to, transform.rotation);

			//colocado o SemiRoad como filho do objeto
			go.transform.parent = transform;
		}else{
			float value1 = Random.Range(0.0f, 1.5f);
			//posiciona o objeto de indice 2 a direita
			to.x = Mathf.Abs(bikeTopLeftValue) + transform.position.x;
			to.y = (value1 <= 0.9 ? Mathf.Abs(bikeDownLeftValue) : bikeValueYTopLeft) + transform.position.y;
			//instancia o objeto de índice 2 que ficara posicionado a direita
			go = (GameObject)Instantiate (instantiator[2], to, transform.rotation);

			//colocado o SemiRoad como filho do objeto
			go.transform.parent = transform;

			//posiciona o objeto de indice 2 a esquerda
			to.x = bikeTopLeftValue + transform.position.x;
			to.y = (value1 <= 0.9 ? bikeValueYTopLeft : Mathf.Abs(bikeDownLeftValue)) + transform.position.y;

			//instancia o objeto de índice 2 que ficara posicionado a esquerda
			go = (GameObject)Instantiate (instantiator[2], to, transform.rotation);

			//colocado o SemiRoad como filho do objeto
			go.transform.parent = transform;

			//atribui o lado do bicicletaria
			InstantiatorBike ib = go.GetComponent<InstantiatorBike>();
			ib.sideBike = "L";

		}

	}

}
