/*
 * Gives an object a chance-based delayed explosion: Detonate stores its settings, rolls a
 * percentage and, on success, starts a coroutine that waits a random time and then calls
 * DoExplode. DoExplode pushes every rigidbody in range, releases hit vehicles from lane control,
 * and may start matrix mode based on the total force applied. explode means an explosion is
 * pending and exploded means it has happened.
 */
using UnityEngine;
using System.Collections;

public class RandomExplosion : MonoBehaviour
{
	public float timeToExplode = 0;
	private int force;
	private int radius;
	
	public bool explode = false;
	public bool exploded = false;
	
	private GameManager gm;
	GameObject explosionObject;
	
	public bool HasExploded()
	{
		return exploded;
	}
	
	/// <summary>
	/// True only while an explosion is scheduled and has not yet gone off.
	/// </summary>
	public bool SetToExplode()
	{
		if (exploded)
			return false;
		return explode;
	}
	
	public bool Detonate(GameManager gameManager, GameObject thisObject, float minimumTimeToExplode, float maximumTimeToExplode, int percentageToExplode, int force, int radius)
	{
		gm = gameManager;
		explosionObject = thisObject; 
		this.force = force;
		this.radius = radius;
		
		// The integer overload excludes its upper bound, so chance is 0 to 100; a percentage of 30
		// passes on 31 of the 101 values, and 100 always passes.
		int chance = Random.Range(0, 101);
		
		if (chance <= percentageToExplode)
		{
			timeToExplode = Random.Range(minimumTimeToExplode, maximumTimeToExplode);
			StartCoroutine(Explode());
			explode = true;
			return true;
		}

		return false;
	}
	
	IEnumerator Explode()
	{
		yield return new WaitForSeconds(timeToExplode);
		gm.sfxManager.AddExplosion(explosionObject);
		DoExplode();
	}
	
	private void DoExplode()
	{
		float totalExplosionForce = 0; //used for tracking when car chain reaction is big enough to trigger a matrix effect
		// Clearing explode and setting exploded first ensures this body runs once per scheduled
		// explosion.
		if (explode)
		{
			explode = false;
			exploded = true;
			
			gm.PlaySound(SOUND.EXPLOSION);
			
			//change override color to show it has exploded
			VehicleController vehicle = GetComponent<VehicleController>();
			if (vehicle != null && vehicle.materialDestroyed)
				renderer.material = vehicle.materialDestroyed;
			
			// The blast centre is shifted at random from the object: 0 to 10 units down, up to 5
			// sideways and up to 10 forward or back.
			Vector3 explosionPos = explosionObject.transform.position +
				Vector3.down * Random.Range(0f, 10f) +
				Vector3.left * Random.Range(-5f, 5f) +
				Vector3.forward * Random.Range(-10f, 10f);
				
			Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
			
			foreach(Collider hit in colliders)
			{
				VehicleController hitVehicle = hit.gameObject.GetComponent<VehicleController>();
				if (hitVehicle != null)
					hitVehicle.isUnderLaneControl = false;
				
				if (hit.rigidbody && hit.name != "wrecking ball")
				{
					float multiplier = 1;
					// Force grows with the square root of mass, e.g. force 1000 on a 400 kg body
					// gives 0.025 × 1000 × 20 = 500.
					float f = 0.025f * force * Mathf.Sqrt(hit.rigidbody.mass);
					
					// The exploding object's own lift term is doubled, e.g. radius 20 gives 0.005
					// for others and 0.01 for itself.
					if (hit.gameObject == this.gameObject)
						multiplier = 2;
					
					hit.rigidbody.AddExplosionForce(f, explosionPos, radius, radius/4000f * multiplier, ForceMode.Impulse);
					totalExplosionForce += f;
				}
			}
			
			// Determine whether to set off a matrix effect
			float totalExpForcePercent = Mathf.Clamp01(totalExplosionForce/7000);
			if (totalExpForcePercent > 0.1f) {
				float r = Random.Range(0f,1f);
				if (r <= totalExpForcePercent) {
					if (Random.Range(0f,1f) < 0.1f) {
						CameraManager.Instance.MatrixModeOn(gameObject);
					}
				}
			}
		}
	}
}
