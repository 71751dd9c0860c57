/*
 * Shows the screen resolution, such as 1280x800, in the assigned GUIText at start.
 */
using UnityEngine;

public class ScreenSize : MonoBehaviour {

    public GUIText text;

	// Use this for initialization
	void Start () {
        text.guiText.text = Screen.width.ToString() + "x" + Screen.height.ToString();
	}
}
