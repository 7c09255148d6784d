/*
 * When goBangNow is set, the next Update plays an explosion sound once. It then takes every nearby
 * vehicle off lane control and pushes each rigidbody outward from a point five units above this
 * object.
 */
using UnityEngine;

public class Exploder : MonoBehaviour {
		
	public bool goBangNow;
	
	public float power = 100.0f;
	public float upAmount = 1.0f;
	public float radius = 0.0f;
	private GameManager gameManager;

	// Use this for initialization
	void Start ()
	{
		GameObject gmObject = GameObject.Find( "Game Manager" );
			gameManager = gmObject.GetComponent<GameManager>();
		
		transform.rotation = Quaternion.identity;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (goBangNow)
		{
			// Clearing the flag first makes each set produce exactly one explosion.
			goBangNow = false;
			
			gameManager.PlaySound( SOUND.EXPLOSION );
			
			Vector3 explodePos = transform.position + ( Vector3.up * 5.0f );
			Collider[] colliders = Physics.OverlapSphere( explodePos, radius );
			
			// Take vehicles off lane control and push everything with a rigidbody
			foreach (Collider hit in colliders)
			{
				if (hit.gameObject == gameObject)
				{
					continue;
				}
				VehicleController deadCar = hit.gameObject.GetComponent<VehicleController>();
				if (deadCar != null)
				{
					// Lane control is dropped before the rigidbody check, so a vehicle without a
					// rigidbody is still released.
					deadCar.isUnderLaneControl = false;
				}
				if (!hit.rigidbody)
					continue;
				
				// Force scales with mass, so bodies of any mass get a similar push; for example,
				// power 100 on mass 2 gives 200.
				float tempPower = power * hit.rigidbody.mass;
				// The upward modifier is upAmount × radius / 1000; for example, 1 × 50 / 1000 =
				// 0.05.
				hit.rigidbody.AddExplosionForce (tempPower, explodePos, radius, upAmount * radius / 1000.0f);
			}
		}
	}
}
