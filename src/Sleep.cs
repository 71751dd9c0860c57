/*
 * On start, restores normal time scale and sets the Sleep bool on the player's Animator.
 */
using UnityEngine;

public class Sleep : MonoBehaviour {

	public Transform player;
	private Animator animator;
	
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
		animator = player.GetComponent<Animator>();
		animator.SetBool("Sleep", true);
	}
}
