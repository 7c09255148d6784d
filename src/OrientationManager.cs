/*
 * Survives scene loads and, every fixed step, turns the screen to landscape left or right when the
 * device reports that orientation. Any other device orientation leaves the screen unchanged.
 */
using UnityEngine;

public class OrientationManager : MonoBehaviour {

	DeviceOrientation orientation = DeviceOrientation.Unknown;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this);    
	}
	
	void FixedUpdate () {
		
		if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft){
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		
		if( Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight ){
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
}
