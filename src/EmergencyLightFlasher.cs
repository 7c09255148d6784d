/*
 * Flashes groups of red and blue light objects in a repeating red, blue, blue, red, red, blue
 * pattern. Each lit step lasts FLASH_DURATION and is followed by a dark step of PAUSE_DURATION.
 * Update advances the state from the elapsed timer, then shows the matching group and hides the
 * other.
 */
using UnityEngine;

public class EmergencyLightFlasher : MonoBehaviour {
	
	public const float FLASH_DURATION = 0.1f;
	public const float PAUSE_DURATION = 0.1f;
	
	public GameObject[] redLights;
	public GameObject[] blueLights;
	
	private float timer = 0;
	private LIGHT_STATE lightState = LIGHT_STATE.RED_ONCE;
	
	/// <summary>
	/// NextState steps with ++, so the declared order is the sequence itself. START and FINISH each
	/// last one frame, giving a cycle of roughly 1.2 seconds plus two frames.
	/// </summary>
	private enum LIGHT_STATE {START,
											RED_ONCE, PAUSE_1,
											BLUE_TWICE_1, PAUSE_2, 
											BLUE_TWICE_2, PAUSE_3,
											RED_TWICE_1, PAUSE_4,
											RED_TWICE_2, PAUSE_5,
											BLUE_ONCE, PAUSE_6,
											FINISH};
											
	private enum LIGHT_MODE {RED, BLUE, OFF};
	
	void Start () 
	{
		ShowLights(redLights, false);
		ShowLights(blueLights, false);
		this.timer = 0;
	}
	
	void Update () 
	{
		this.timer += Time.deltaTime;
		
		UpdateLightState();
		
		switch (GetLightMode())
		{
		case LIGHT_MODE.RED:
			ShowLights(redLights, true);
			ShowLights(blueLights, false);
			break;
		case LIGHT_MODE.BLUE:
			ShowLights(redLights, false);
			ShowLights(blueLights, true);
			break;
		default:
			ShowLights(redLights, false);
			ShowLights(blueLights, false);
			break;
		}
		
	}
	
	private void UpdateLightState()
	{
		switch(this.lightState)
		{
		case LIGHT_STATE.RED_ONCE:
		case LIGHT_STATE.BLUE_TWICE_1:
		case LIGHT_STATE.BLUE_TWICE_2:
		case LIGHT_STATE.RED_TWICE_1:
		case LIGHT_STATE.RED_TWICE_2:
		case LIGHT_STATE.BLUE_ONCE:	
			
			if (this.timer >= FLASH_DURATION)
			{
				NextState();
			}
			break;
			
		case LIGHT_STATE.START:
		case LIGHT_STATE.FINISH:			
			NextState();
			break;
		default:
			if (this.timer >= PAUSE_DURATION)
			{
				NextState();
			}
			break;
		}
	}
	
	private void NextState()
	{
		if (this.lightState == LIGHT_STATE.FINISH)
		{
			this.lightState = LIGHT_STATE.START;
		} else {
			this.lightState++;
		}
		
		// Resetting to zero discards any overshoot, so each step lasts at least its duration,
		// rounded up to a whole frame.
		this.timer = 0;
	}
	
	private LIGHT_MODE GetLightMode()
	{
		switch (this.lightState)
		{
		case LIGHT_STATE.RED_ONCE:	
		case LIGHT_STATE.RED_TWICE_1:
		case LIGHT_STATE.RED_TWICE_2:	
			return LIGHT_MODE.RED;
			
		case LIGHT_STATE.BLUE_TWICE_1:
		case LIGHT_STATE.BLUE_TWICE_2:	
		case LIGHT_STATE.BLUE_ONCE:	
			return LIGHT_MODE.BLUE;
			
		default:
			return LIGHT_MODE.OFF;
		}
	}
	
	private void ShowLights(GameObject[] lights, bool on)
	{
		// Every element needs a renderer, while an empty array simply does nothing.
		for(int i=0; i< lights.Length; i++)
		{
			lights[i].renderer.enabled = on;
		}
	}
}
