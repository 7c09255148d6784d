using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Turns its turret toward one target vehicle and fires a random number of shots, each of which
/// blows the target up.
/// </summary>
public class TankVengence : MonoBehaviour
{
	public Transform target;
	
	bool shootTimesUp;
	bool canShoot;
	
	int shotsToTake;
		
	public Transform turret;	
	public Renderer muzzleFlash;
	
	GameManager gameManager;
	
	bool targetNear;
	bool upright;
	
	// Use this for initialization
	void Start ()
	{
		GameObject gmo = GameObject.Find("Game Manager");
		gameManager = gmo.GetComponent<GameManager>();
		
		target = null;
		canShoot = true;
		shootTimesUp = false;
		muzzleFlash.enabled = false;
		
		targetNear = false;
		
		// The integer Range excludes its maximum, so this gives 2, 3 or 4 shots.
		shotsToTake = Random.Range(2,5);	// a random number of shots (no more than 5)
		
		upright = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reset every frame so IsTargetting reports only this frame's state.
		targetNear = false;
		upright = false;
		
		// Disables itself when there is no target or while a shot is pending. SetTarget and Shoot
		// enable it again.
		if(target == null || turret == null || !canShoot)
		{
			enabled = false;	// we shouldn't be processing
			return;
		}
			
		// get a direction to target, zero the y to take it out of equation
		Vector3 directionToTarget = target.position - turret.transform.position;
		
		//calculate for the y
		float targetY = directionToTarget.y;
		directionToTarget.y = 0.0f;		// take out of vector
		float dirMag = directionToTarget.magnitude;
		
		// A target closer than 10 units on the ground plane is not aimed at.
		if(dirMag < 10.0f)
			return;
			
		targetNear = true;
		
		// Aims only within about 8 degrees of upright, since the cosine is 0.99.
		if(Vector3.Dot(transform.up, Vector3.up) < 0.99f)
			return;
		
		upright = true;
		
		// if forward is directly towards target then shoot at it
		if(Vector3.Dot(turret.forward, directionToTarget.normalized) > 0.99f && shootTimesUp)
		{
			StartCoroutine(Shoot());
		}
		else
		{
			//	rotate towards new direction (over time, this should be sped up because of tank turret speed)
			Quaternion rotation = Quaternion.LookRotation(directionToTarget);	
			// Turns at most 90 degrees per second.
			turret.transform.rotation = Quaternion.RotateTowards(turret.transform.rotation, rotation, 90 * Time.deltaTime);
		}
	}
	
	public void SetTarget(Transform newTarget)
	{
		// Re-enabled even when an existing target is kept.
		enabled=true;
		
		// if we already have a target we can't attack another
		if(target != null)
			return;
		
		target = newTarget;

		StartCoroutine(WaitToShoot());
		
		Debug.Log("Tank targeting " + target.name);
	}
	
	public bool IsTargetting()
	{		
		if(enabled && target != null)
		{
			if(canShoot || shotsToTake > 0)
			{
				// target is close and tank is upright
				if(targetNear && upright)
					return true;
			}
		}
		return false;
	}
	
	IEnumerator MuzzleFlash()
	{
		muzzleFlash.enabled = true;
		yield return new WaitForSeconds(0.2f);
		muzzleFlash.enabled = false;
	}

	IEnumerator WaitToShoot()
	{
		shootTimesUp = false;
		
		yield return new WaitForSeconds(Random.Range(1.0f, 2.0f));
	
		// now we can shoot when needed
		shootTimesUp = true;
	}
	
	IEnumerator Shoot()
	{
		canShoot = false;
		
		yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
	
		VehicleController vc = target.gameObject.GetComponent<VehicleController>();
		
		// Without a VehicleController, or after the last shot, canShoot stays false and the tank
		// stays disabled.
		if(vc)
		{
			gameManager.PlayTankShoot();
			
			StartCoroutine(MuzzleFlash());
			vc.MakeItExplode(true,0.15f);
			shotsToTake--;
			
			if(shotsToTake > 0)
			{
				StartCoroutine(WaitToShoot());
				canShoot = true;
				enabled = true;
			}
		}
	}
}
