/*
 * Blinks a vehicle's headlight renderers once on request. Start switches them off and
 * FlashHeadlights arms the flasher. Update then toggles them after each half second until two
 * toggles, on then off, have run.
 */
using UnityEngine;

public class HeadlightFlasher : MonoBehaviour {

	public GameObject[] headlights;
	private const float FLASH_DURATION = 0.5f;
	private const int FLASHES_MAX = 2;
	
	private int flashes;
	private float timer;
	private float duration;
	private bool flashHeadlights;
	private bool on;
	
	// Use this for initialization
	void Start () {
		flashHeadlights = false;
		on = false;
		ShowLights(headlights, on);
		timer = 0f;
		duration = FLASH_DURATION;
	}
	
	// Update is called once per frame
	void Update () {
		if(!flashHeadlights) return;
		
		timer += Time.deltaTime;
		// flashes is never reset, so a later call to FlashHeadlights shows nothing more.
		if(timer > duration && flashes < FLASHES_MAX)
		{
			timer = 0f;
			on = !on;
			ShowLights(headlights, on);
			flashes++;
		}		
	}
	
	private void ShowLights(GameObject[] lights, bool on)
	{
		for(int i=0;i<lights.Length;i++)
		{
			lights[i].renderer.enabled = on;
		}
	}
	
	public void FlashHeadlights()
	{
		flashHeadlights = true;
	}
}
