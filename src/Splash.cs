/*
 * Counts time in Update and hides the splash object after three seconds. It rewrites
 * ReleaseBackgroundSound every frame, as 0 before that point and 1 after.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

    public GameObject splash;
    public float timeLife;

	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("ReleaseBackgroundSound", 0);
	}
	
	// Update is called once per frame
	void Update () {
        timeLife += Time.deltaTime;
	    if (timeLife > 3)
	    {
	        splash.SetActive(false);
            PlayerPrefs.SetInt("ReleaseBackgroundSound", 1);
	    }
        else
            PlayerPrefs.SetInt("ReleaseBackgroundSound", 0);
	}
}
