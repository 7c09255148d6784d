/*
 * Taxi variant of VehicleController that beeps on spawn and halves its upward speed each frame
 * above height 10 once free of lane control. While held in a lane, it honks and flashes its
 * headlights once after waiting past 0.5.
 */
using UnityEngine;

public class TaxiController : VehicleController
{
	public HeadlightFlasher headlightFlasher;
	public bool headlightsFlashed;
	
	private const float TAXI_PATIENCE_TIME = 0.5f;

	void Start()
	{
		Initialise();
		
		// find the headlight flasher
		headlightFlasher = GetComponent<HeadlightFlasher>();
		
		gameManager.PlaySound(SOUND.BEEP_BEEP);
	}

	void Update()
	{
		if(!isUnderLaneControl)
		{
			Vector3 vehPos = transform.position;
			Vector3 velocity = rigidbody.velocity;
			
			// let it go high but slow it down
			if(vehPos.y >= 10.0f && velocity.y > 0.0f)
			{
				velocity.y *= 0.5f;
				rigidbody.velocity = velocity;
			}
			
		}
		else
		{
			if(waited > TAXI_PATIENCE_TIME && !headlightsFlashed)
			{
				gameManager.PlaySound(SOUND.BEEEEEEEP);
				headlightFlasher.FlashHeadlights();
				headlightsFlashed = true;
			}
		}
	}
}
