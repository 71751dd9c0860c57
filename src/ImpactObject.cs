using UnityEngine;

public class ImpactObject : MonoBehaviour {

	private AudioSource[] audioSource;
	private float timeLife;
	// Use this for initialization
	void Start () {

		//recupera todos os componentes de audiosource do objeto
		audioSource = gameObject.GetComponents<AudioSource>();
		
		//reproduz o audio do acidente
		if(PlayerPrefs.GetInt("PlayAllSounds") == 1 && !audioSource[0].isPlaying){
			audioSource[0].Play();
		}

	}

	void Update(){
		timeLife += Time.deltaTime;
		if(timeLife > 0.55f){
			Destroy(gameObject);
			timeLife = 0;
		}
	}
	
}
