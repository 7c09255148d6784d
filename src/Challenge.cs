using UnityEngine;

/// <summary>
/// Empty behaviour; Start and Update do no work.
/// </summary>
public class Challenge : MonoBehaviour {

	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
