/*
 * Pins the left and right HUD groups to the screen edges at start.
 */
using UnityEngine;

public class HUDAlignment : MonoBehaviour {

	public Transform LeftElements;
	public Transform RightElements;
	
	void Start() {
		// Screen width in units of a 640-high view: for 1024x768 it is 1024*640/768 ≈ 853, so the
		// groups sit at about -427 and +427.
		float width = (Screen.width * 640f) / Screen.height;
		
		LeftElements.localPosition = new Vector3(-width * 0.5f, LeftElements.localPosition.y, 0);
		RightElements.localPosition = new Vector3(width * 0.5f, RightElements.localPosition.y, 0);
	}
}
