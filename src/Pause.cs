/*
 * Each click toggles pause: timeScale 0 with texture 1 and the screen shown, or timeScale 1 with
 * texture 0 and the screen hidden.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	public Texture[] texture;
	public GameObject screen;
	public GUIText score, bestScore;
	public bool paused;

	void Start () {


	}

	void OnMouseDown() {

		if(!paused){
			Time.timeScale = 0;
			UpdatePoints();
			guiTexture.texture = texture[1];
			screen.SetActive(true);
			paused = true;
		}else{
			Time.timeScale = 1;
			guiTexture.texture = texture[0];
			screen.SetActive(false);
			paused = false;
		}
		
	}

	/// <summary>
	/// Shows the saved score and stores it as BestScore when it beats the stored best.
	/// </summary>
	void UpdatePoints(){
	
		var auxScore = PlayerPrefs.GetInt("Score");
		var auxBestScore = PlayerPrefs.GetInt("BestScore");

		score.guiText.text = "" + auxScore;

		if(auxScore > auxBestScore){
			PlayerPrefs.SetInt("BestScore", auxScore);
			auxBestScore = auxScore;
		}
		
		bestScore.guiText.text = "" + auxBestScore;

	}


}
