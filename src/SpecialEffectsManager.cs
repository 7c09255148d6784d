using System;
using UnityEngine;
using DallaVo;

/// <summary>
/// Flames and smoke come from fixed pools that are handed out once and never returned; explosions
/// are instantiated fresh every time.
/// </summary>
public class SpecialEffectsManager : MonoBehaviour
{
	// define pool size
	const int NUMBER_FLAME_EFFECTS = 5;
	const int NUMBER_SMOKE_EFFECTS = 5;
	const int NUMBER_EXPLOSIONS = 2;

	// define templates
	public UnityEngine.Object flameEffect;
	public UnityEngine.Object smokeEffect;
	public UnityEngine.Object explosionEffect;

	public GameObject damageItems;
	
	// define pools
	GameObject[] flamePool;
	int flameInstances;
	
	GameObject[] smokePool;
	int smokeInstances;

	// special flag to create an explosion
	public bool makeExplosion;

	int explosionInstances;
	
	// private stuff for cranes
	private bool craneAvailable;
	private bool craneStart;
	private HingeJoint craneJoint;
	
	CameraShake cameraShake;
	GameManager gameManager;
	
	// Use this for initialization
	void Start()
	{
		// Needs an object named "Game Manager" in the scene.
		GameObject gameManagerObject = GameObject.Find("Game Manager");
		gameManager = gameManagerObject.GetComponent<GameManager>();
		
		// create the pools
		InitialisePool(ref flamePool, NUMBER_FLAME_EFFECTS, flameEffect);
		flameInstances = 0;

		InitialisePool(ref smokePool, NUMBER_SMOKE_EFFECTS, smokeEffect);
		smokeInstances = 0;		
	}
	
	/// <summary>
	/// The pool is passed by ref so the new array replaces the field. Each effect starts at this
	/// object with emission off.
	/// </summary>
	void InitialisePool(ref GameObject[] pool, int numberInPool, UnityEngine.Object template)
	{
		// initialise pool
		pool = new GameObject[numberInPool];
		
		// best get some eggs :)
		for(int i=0; i < numberInPool; i++)
		{
			// Create an egg, by instantiating it from the template.
			GameObject effect = (GameObject) Instantiate(template, transform.position, Quaternion.identity);
			effect.particleEmitter.emit = false;
			pool[i] = effect;
		}		
	}

	public bool AddFlames(GameObject parentObject)
	{
		return AddEffect(ref parentObject, ref flamePool, ref flameInstances);
	}

	public bool AddSmoke(GameObject parentObject)
	{
		return AddEffect(ref parentObject, ref smokePool, ref smokeInstances);
	}	

	/// <summary>
	/// The first explosion after the crane is found opens its hinge limit to 180, and craneStart
	/// keeps that to once. Two reward drops spawn over the parent's x and z, at heights 3 and 10.
	/// </summary>
	public bool AddExplosion(GameObject parentObject)
	{
		// if we are a crane then setup the lift motor
		if(craneAvailable && !craneStart)
		{
			craneStart = true;
			
			JointLimits jLim = new JointLimits();
			jLim.max = 180;
			craneJoint.limits = jLim;
		}
		
		//	Shake the camera
		CameraManager.Instance.Shake();
		gameManager.DoneExplosion();	
		
		// create a reward
		Vector3 itemSpawn = new Vector3(parentObject.transform.position.x, 3.0f, parentObject.transform.position.z);
		Instantiate(damageItems, itemSpawn, Quaternion.identity);
	
		itemSpawn = new Vector3(parentObject.transform.position.x, 10.0f, parentObject.transform.position.z);
		Quaternion rotation = new Quaternion(UnityEngine.Random.Range(0,360), UnityEngine.Random.Range(0,360), UnityEngine.Random.Range(0,360), 1);
		Instantiate(damageItems, itemSpawn, Quaternion.identity);
		
		// now instantiate another explosion
		Instantiate(explosionEffect, parentObject.transform.position, Quaternion.identity);
		explosionInstances++;

		return true;
	}
	
	private bool AddEffect(ref GameObject parentObject, ref GameObject[] pool, ref int noInstances)
	{
		// noInstances is both the count in use and the index of the next free effect. Once all are
		// used, false is returned and nothing is recycled.
		if(noInstances < pool.Length)
		{
			// reparent the effect to the object
			pool[noInstances].transform.parent=parentObject.transform;
			pool[noInstances].transform.localPosition = Vector3.zero;
			pool[noInstances].particleEmitter.emit = true;
			noInstances++;
			return true;
		}
		return false;
	}
	
	
	// Update is called once per frame
	void Update()
	{
		// The crane joint is looked up only once, after building 3 is unlocked and selected. An
		// object tagged "Crane" must exist by then.
		if(TrafficShopItemHandler.Instance.IsBuildingUnlocked(3) && TrafficShopItemHandler.Instance.IsBuildingSelected(3) && !craneAvailable)
		{
			craneAvailable = true;
				
			// get the crane
			craneJoint = GameObject.FindWithTag("Crane").GetComponent<HingeJoint>();
		}
			
		// One-shot flag, cleared after spawning an explosion at this object.
		if(makeExplosion)
		{
			Instantiate(explosionEffect, transform.position, Quaternion.identity);
			makeExplosion = false;
		}
	}
}
