/*
 * On its first collision or trigger contact, the object runs one timed sequence that spawns smoke,
 * then fire, then an explosion, each after a random delay, at the position cached in Start. The
 * hit flag makes sure later contacts do not start a second sequence.
 */
using UnityEngine;
using System.Collections;
using DallaVo;

public class PetrolStationExplosion : MonoBehaviour
{
	/// <summary>
	/// Public, so setting it to true before any contact stops the sequence from ever starting.
	/// </summary>
	public bool hit = false;
	public GameObject explosion;
	public GameObject smoke;
	public GameObject fire;
	public float minSmokeTime;
	public float maxSmokeTime = 0.5f;
	public float minFireTime = 0.5f;
	public float maxFireTime = 1f;
	public float minExplosionTime = 1f;
	public float maxExplosionTime = 1.5f;
	
	private CameraShake cameraShake;
	private Transform cachedTrans;
	
	void Start()
	{
		cachedTrans = transform;
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (!hit)
		{
			hit = true;
			StartCoroutine(Effects());
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (!hit)
		{
			hit = true;
			StartCoroutine(Effects());
		}
	}
	
	/// <summary>
	/// The delays add up: with the defaults, smoke appears after 0 to 0.5 s, fire 0.5 to 1 s later
	/// and the explosion 1 to 1.5 s after that, so 1.5 to 3 s in all.
	/// </summary>
	IEnumerator Effects()
	{
		float smokeTime = Random.Range(minSmokeTime, maxSmokeTime);
		yield return new WaitForSeconds(smokeTime);
		Instantiate(smoke, cachedTrans.position, Quaternion.identity);
		
		float fireTime = Random.Range(minFireTime, maxFireTime);
		CameraManager.Instance.GasStationSetOff();
		yield return new WaitForSeconds(fireTime);
		Instantiate(fire, cachedTrans.position, Quaternion.identity);
				
		float explosionTime = Random.Range(minExplosionTime, maxExplosionTime);
		yield return new WaitForSeconds(explosionTime);
		CameraManager.Instance.Shake();
		GameObject explosionPrefab = (GameObject)Instantiate(explosion, cachedTrans.position, Quaternion.identity);
		// The Exploder on the spawned copy is switched on here, and the station hit counter rises
		// once per station.
		explosionPrefab.GetComponent<Exploder>().enabled = true;
		AchievementStorage.Instance.StationHit += 1;
	}
}
