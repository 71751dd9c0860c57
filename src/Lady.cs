/*
 * Starts the sewing animation on the Animator of the assigned player transform and keeps its Sew
 * flag set every frame; Start also puts Time.timeScale back to 1.
 */
using UnityEngine;

public class Lady : MonoBehaviour {

	public Transform player;

	private Animator animator;
	private GameObject go;
	private float look;

	void Start () {

		Time.timeScale = 1;
		animator = player.GetComponent<Animator>();
		animator.SetBool("Sew", true);
		go = GameObject.Find("Player");
		look = Random.Range(0f, 1.5f);

	}

	void Update () {

		if(look <= 0.9f)
			animator.SetBool("Sew", true);
		else if(go.transform.position.y < transform.position.y)
			animator.SetBool("Sew", true);
		else
			animator.SetBool("Sew", true);
		
	}
}
