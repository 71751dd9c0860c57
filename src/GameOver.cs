using UnityEngine;

public class GameOver : MonoBehaviour {

	public Transform player;
	public Texture2D[] btnTexture;
	public GUIText score;
	public GUIText bestScore;
	public GUITexture playAgain;
	private Animator animator;

	// Use this for initialization
	void Start () {

		//recupera o componente da animacao do personagem
		animator = player.GetComponent<Animator>();

		//desabilita o modo pause do jogo ao reiniciar uma nova partida
		Time.timeScale = 1;

		//aciona a animação de brigar do personagem
		animator.SetBool("Fight", true);

		//reinicia a contagem da faixa de pedestre instanciada
		PlayerPrefs.SetInt("CrosswalkNumber", 0);

		//seta os pontos da partida e do recorde
		int _score = PlayerPrefs.GetInt("Score");
		int _bestScore = PlayerPrefs.GetInt("BestScore");

		score.guiText.text = _score.ToString();

		//se a pontuação da partida for maior que o recorde define o atual como o novo recorde
		if(_score > _bestScore){
			PlayerPrefs.SetInt("BestScore", _score);
			_bestScore = _score;
		}

		//seta o recorde na tela
		bestScore.guiText.text = _bestScore.ToString();

	}
}
