/*
 * Drives a looping firework. The rocket eases its local position toward target while its emitter
 * streams. Near the target it switches to the child burst objects, plays the fireworks sound once
 * and waits. It then restarts from its start position with a new random speed and launch delay.
 * Update runs the state machine, and the coroutines move it from Wait or Reset into Trail.
 */
using UnityEngine;
using System.Collections;

public class FireworksTrail : MonoBehaviour
{
	public Vector3 target;
	public float waitAtStart = 0.0f;
	
	private float timeToReset = 5.0f;
	private float waitToFire = 0.5f;
	private float speed = 1.0f;
	private Transform cachedTrans;
	
	Vector3 start;
	
	private float timer = 0.0f;
	
	private ParticleEmitter emitter;
	private bool sounded = false;
	
	private GameManager gameManager;
	
	private enum FireState
	{
		None,
		Reset,
		Trail,
		Explode,
		Wait
	}
	private FireState state = FireState.None;
	
	// Use this for initialization
	void Start ()
	{
		GameObject gmObject = GameObject.Find( "Game Manager" );
			gameManager = gmObject.GetComponent<GameManager>();
		
		cachedTrans = transform;
		emitter = GetComponent<ParticleEmitter>();
		
		start = cachedTrans.position;
		
		// The first ParticleEmitter found on this object or its children sets the pause between
		// burst and relaunch at twice its maxEnergy; for example, 3 gives 6 seconds.
		timeToReset = GetComponentInChildren<ParticleEmitter>().maxEnergy * 2.0f;
		
		sounded = false;
		
		EnableTrail ();
	}
	
	IEnumerator WaitToStart ()
	{
		yield return new WaitForSeconds( waitAtStart );
		state = FireState.Trail;
		sounded = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch( state )
		{
		case FireState.None:
			// Switching to Wait at once keeps this coroutine from being started again on the next
			// frame.
			StartCoroutine( WaitToStart() );
			state = FireState.Wait;
			break;
		
		case FireState.Reset:
			cachedTrans.position = start;
			
			speed = Random.Range( 1.0f, 2.0f);
			waitToFire = Random.Range( 0.7f, 1.5f );
			
			EnableTrail();
			
			sounded = false;
			
			break;
		case FireState.Trail:
			// Lerp alone only approaches the target, so the burst begins within 5 units of it.
			if ( Vector3.Distance( cachedTrans.localPosition, target ) > 5.0f )
			{
				speed *= 1.01f;
				// Each frame covers deltaTime × speed of the remaining gap, while speed grows by
				// 1% per frame; at 60 fps with speed 1, that is about a sixtieth of the gap.
				cachedTrans.localPosition = Vector3.Lerp( cachedTrans.localPosition, target, Time.deltaTime * speed);
			}
			else
			{
				DisableTrail();
				
				state = FireState.Explode;
				
				// The sounded flag limits the fireworks sound to one play per launch, and Reset
				// clears it.
				if (! sounded)
				{
					gameManager.PlayFireworks();
					sounded = true;
				}
			}
			break;
		case FireState.Explode:
			timer += Time.deltaTime;
			
			if ( timer >= timeToReset )
			{
				timer = 0.0f;
				state = FireState.Reset;
			}
			break;
		}
	}
	
	void EnableTrail ()
	{
		// Burst children stay hidden while the trail flies; DisableTrail shows them again.
		foreach( Transform child in cachedTrans )
			child.gameObject.active = false;
		
		StartCoroutine( WaitToEnable( waitToFire ) );
	}
	
	IEnumerator WaitToEnable( float time )
	{
		yield return new WaitForSeconds( time );
		
		emitter.emit = true;
		state = FireState.Trail;
	}
	
	void DisableTrail ()
	{
		foreach( Transform child in cachedTrans )
			child.gameObject.active = true;
		
		emitter.emit = false;
	}
}
