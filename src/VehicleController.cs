/*
 * Drives one vehicle's setup and crash reactions. Start caches the transform and spawn heading,
 * then Initialise picks a random material, finds the GameManager, loads an alarm clip and lowers
 * the centre of mass. A collision with a vehicle in another lane, any vehicle once the game is
 * over, or a wrecking ball marks the vehicle crashed and frees it from lane control. It also ends
 * the game and starts the crash sound, smoke, indicators and alarm. After game over, each impact's
 * speed adds to damage, and crossing explosionDamageThreshold attaches a RandomExplosion once.
 * Update keeps uncrashed trailers on their spawn heading, sets fire to damaged wrecks and stops
 * the alarm.
 */
using UnityEngine;
using DallaVo;

public class VehicleController : MonoBehaviour
{
	public float damageMultiplier = 1f;
	private Transform cachedTrans;
	public Material[] materialList;
	public Material materialDestroyed;
	public int maxPoints;
	public int minPoints;
	public int laneIndex;
	public bool isUnderLaneControl = true;
	public string accelerateSound;
	public float damage;
	public float waited;
	public float currentSpeed;
	public float acceleration;
	public float lastPosition;
	public float position;
	public bool isStopping;
	public bool stoppedForLight;
	public bool isGoingForGreen;
	public bool playedAccelerate;
	public bool survived;
	public GameManager gameManager;
	public IndicatorFlasher indicatorFlasher;
	public Exploder exploder;
	/// <summary>
	/// Scales impact speed into score: a speed of 20 with multiplier 1 awards 20 * 1 / 10 = 2.
	/// </summary>
	private float damageScoreDivisor = 10f;
	public RandomExplosion explosionObject;
	public AudioSource audioSource;
	public bool isOnFire;
	private bool isSmoking;
	public float centerOfGravityOffset = -1f;
	public bool hasExploded;
	private SOUND alarmSound;
	public bool caravan;

	public bool trailer;

	public bool tank;

	public bool truck;

	public bool bus;

	public bool fuelTanker;

	public bool police;

	public bool fireTruck;

	public bool taxi;

	public bool ambulance;
	/// <summary>
	/// With the default of 500, crashed vehicles catch fire from 100 damage, the alarm stops above
	/// 250, and an explosion is attached at 500.
	/// </summary>
	public float explosionDamageThreshold = 500f;
	private bool crashed;
	private bool collisionLocationUpdated;
	private Vector3 tankStartingVelocity = Vector3.zero;
	private Vector3 spawn = Vector3.zero;
	/// <summary>
	/// Distance along the forward axis from spawn, drawn as the stop marker in OnDrawGizmos.
	/// </summary>
	public float stopPoint = LaneController.DEFAULT_STOP_POINT;
	public bool isAlarmOn = true;
	public float stopGapFront;
	public float stopGapBehind;
	/// <summary>
	/// Zero means the alarm has not played yet, so PlayAlarm starts it at most once.
	/// </summary>
	private double alarmStartTime;
	private Vector3 direction = Vector3.zero;
	private float tankSlowSpeed = 1f;

	/// <summary>
	/// These five values are passed straight to RandomExplosion.Detonate.
	/// </summary>
	public float minimumTimeToExplode = 1.5f;
	public float maximumTimeToExplode = 3f;
	public int percentageToExplode = 50;
	public int force = 3000;
	public int radius = 20;

	//VEHICLE CONTROLLER
	//core vehicle class controls vehicle controller basics
	//***INIT AND UPDATE***

	private void Start ()
	{
		cachedTrans = transform;
		// Heading captured at spawn; Update forces trailers back onto it until they crash.
		direction = cachedTrans.forward;
		if (gameObject.tag != "Vehicle") {
			Debug.LogError ("Vehicle " + name + " not tagged as a vehicle");
		}
		// Vehicles on layer 10 have their Rigidbody removed.
		if (gameObject.layer == 10) {
			Object.Destroy (GetComponent<Rigidbody>());
		}
		Initialise();
	}

	protected virtual void Initialise ()
	{
		if (materialList.Length > 0) {
			renderer.material = materialList [Random.Range (0, materialList.Length)];
		}
		// Requires a scene object named "Game Manager" carrying a GameManager component.
		gameManager = GameObject.Find ("Game Manager").GetComponent<GameManager> ();
		isGoingForGreen = false;
		indicatorFlasher = gameObject.GetComponent<IndicatorFlasher> ();
		alarmSound = gameManager.GetAlarm ();
		audioSource = GetComponent<AudioSource> ();
		if (audioSource != null) {
			audioSource.clip = gameManager.GetAudioClip (alarmSound);
		}
		exploder = gameObject.GetComponent<Exploder>();
		spawn = transform.position;
		// Centre of mass height is the offset plus the box collider's centre y: the default -1
		// with a centre y of 0.8 gives (0, -0.2, 0). Without a BoxCollider, the offset alone is
		// used.
		if (centerOfGravityOffset != 0f) {
			float colliderCenterY = 0f;
			BoxCollider boxCollider = GetComponent<BoxCollider>();
			if (boxCollider != null) {
				colliderCenterY = boxCollider.center.y;
			}
			rigidbody.centerOfMass = new Vector3 (0f, centerOfGravityOffset + colliderCenterY, 0f);
		}

	}

	private void Update ()
	{
		if (crashed==false && trailer) {
			cachedTrans.forward=direction;
		}

		// Runs every frame while crashed; AddFlames keeps retrying until the effects manager
		// reports success.
		if (crashed && damage >= explosionDamageThreshold/5) {
			AddFlames ();
		}

		// The alarm stops three seconds after it started, or sooner once damage exceeds half the
		// explosion threshold.
		if (audioSource!=null && alarmStartTime!=0 && audioSource.isPlaying) {
		   if (Time.timeSinceLevelLoad-alarmStartTime>3) {
				audioSource.Stop();
			}
			if (damage>explosionDamageThreshold*.5f) {
				audioSource.Stop();
			}
		}
	}

	/// <summary>
	/// Draws a yellow cube at the stop point while stopping, plus a 3-unit-wide outline sized by
	/// GetHalfLength, green when moving and red when stopping.
	/// </summary>
	private void OnDrawGizmos ()
	{
		if (isStopping) {
			Vector3 stopPosition = spawn + transform.forward * stopPoint;
			Gizmos.color = new Color(1f, 1f, 0f, 1f);
			Gizmos.DrawCube(stopPosition, Vector3.one);
		}
		Vector3 frontLeft = Vector3.zero;
		frontLeft.z += GetHalfLength (true);
		Vector3 frontRight = frontLeft;
		frontLeft.x -= 1.5f;
		frontRight.x += 1.5f;
		frontLeft = transform.TransformPoint (frontLeft);
		frontRight = transform.TransformPoint (frontRight);
		Vector3 backLeft = Vector3.zero;
		backLeft.z -= GetHalfLength (false);
		Vector3 backRight = backLeft;
		backLeft.x -= 1.5f;
		backRight.x += 1.5f;
		backLeft = transform.TransformPoint (backLeft);
		backRight = transform.TransformPoint (backRight);
		if (!isStopping) {
			Gizmos.color = new Color (0f, 1f, 0f, 1f);
		} else {
			Gizmos.color = new Color (1f, 0f, 0f, 1f);
		}
		Gizmos.DrawLine (frontRight, frontLeft);
		Gizmos.DrawLine (frontLeft, backLeft);
		Gizmos.DrawLine (backLeft, backRight);
		Gizmos.DrawLine (backRight, frontRight);
	}

	private void OnCollisionEnter (Collision other)
	{
		// Vehicles in the same lane only count once the game is over, so touches between queued
		// cars are ignored beforehand.
		if ((other.gameObject.tag == "Vehicle" || other.gameObject.tag == "WreckingBall") && ((other.gameObject.tag == "Vehicle" && (other.gameObject.GetComponent<VehicleController>().laneIndex != laneIndex || gameManager.GameOver)) || other.gameObject.tag == "WreckingBall")) {
			if(other.gameObject.tag == "WreckingBall") {
				AchievementStorage.Instance.CraneHit++;
			}
			crashed = true;
			if (trailer) {
				AchievementStorage.Instance.CaravanHit++;
				// A trailer hit releases its parent vehicle from lane control too.
				transform.parent.GetComponent<VehicleController>().isUnderLaneControl=false;
			}

			if (tank) {
				AchievementStorage.Instance.TankHit++;
				TankVengence tVeng=GetComponent<TankVengence>();
				if (tVeng) {
					tVeng.SetTarget(other.gameObject.transform);
				}
			}

			isUnderLaneControl = false;
			// Registers the vehicle with the camera manager only on its first qualifying crash.
			if (!collisionLocationUpdated) {
				collisionLocationUpdated = true;
				CameraManager.Instance.CollisionObjects.Add (gameObject);
			}
			if (other.gameObject.tag == "Vehicle" && other.contacts.Length >= 1 && rigidbody != null && !gameObject.name.Contains("Trailer") && !other.gameObject.name.Contains("Trailer")) {
				// Upward kick is between 0.05 and 0.1 times sqrt(mass) times impact speed. For
				// example, mass 1600 (sqrt 40) at speed 10 gives 20 to 40, applied at the first
				// contact point.
				float kickForce = 0.1f * Mathf.Sqrt (rigidbody.mass) * Random.Range (0.5f * other.relativeVelocity.magnitude, other.relativeVelocity.magnitude);
				rigidbody.AddForceAtPosition (Vector3.up * kickForce, other.contacts [0].point);
			}
			gameManager.GameOver = true;
			gameManager.PlayCrash (other.relativeVelocity.magnitude);
			AddSmoke ();
			if (isAlarmOn) {
				FlashIndicators ();
				PlayAlarm ();
			}
		}
		if (other.gameObject.tag == "ExplosiveObject") {
			crashed = true;
			if (!hasExploded) {
				AddExplosion ();
			}
		}
		// Ground contacts contribute no damage or score.
		float impactSpeed = 0f;
		if (other.gameObject.tag != "Ground") {
			impactSpeed = other.relativeVelocity.magnitude;
		}
		if (gameManager) {
			if (gameManager.GameOver) {
				// Damage accumulates only after game over, but the award below applies to every
				// non-ground impact.
				damage += impactSpeed;
				if(damage >= explosionDamageThreshold && hasExploded == false) {
					hasExploded = true;
					RandomExplosion re=gameObject.AddComponent<RandomExplosion>();
					// FuelTankerHit counts only when Detonate returns true on a fuel tanker.
					if(re.Detonate(gameManager, gameObject, minimumTimeToExplode, maximumTimeToExplode, percentageToExplode, force, radius) && fuelTanker) {
						AchievementStorage.Instance.FuelTankerHit++;
					}
				}
			}
			gameManager.AwardDamage (impactSpeed * damageMultiplier / damageScoreDivisor);
		}
	}

	/// <summary>
	/// Immediate mode sets both timing bounds to the delay with a 100 percent chance. Otherwise the
	/// configured window is shifted by the delay. Setting hasExploded also stops the collision path
	/// from adding a second RandomExplosion.
	/// </summary>
	public void MakeItExplode (bool immediate, float delay)
	{
		hasExploded = true;
		RandomExplosion re=gameObject.AddComponent<RandomExplosion>();
		if (immediate) {
			re.Detonate(gameManager, gameObject, 0 + delay,0 + delay, 100, force, radius);
		} else {
			re.Detonate(gameManager, gameObject, minimumTimeToExplode + delay, maximumTimeToExplode + delay, percentageToExplode, force, radius);
		}
	}
	/// <summary>
	/// Keeps the previous value in lastPosition: at speed 10 and deltaTime 0.02, position advances
	/// by 0.2.
	/// </summary>
	public void UpdatePosition ()
	{
		lastPosition = position;
		position += currentSpeed * Time.deltaTime;
	}

	public void AddDamageScore (int score)
	{
		// Out-of-range scores are logged but still awarded.
		if (score > 100000 || score < 0) {
			Debug.LogError ("Damage problem: " + score + " (" + name + ")");
		}
		gameManager.AwardDamage (score);
	}

	private void AddFlames ()
	{
		if (!isOnFire) {
			// The effects manager's result sets the flag, so a failed request is retried on the
			// next call.
			isOnFire = gameManager.sfxManager.AddFlames (gameObject);
			if (isOnFire) AchievementStorage.Instance.VehiclesOnFire++;
		}
	}

	private void AddSmoke ()
	{
		if (!isSmoking) {
			isSmoking = gameManager.sfxManager.AddSmoke (gameObject);
		}
	}

	private void AddExplosion ()
	{
		if (!hasExploded) {
			hasExploded = gameManager.sfxManager.AddExplosion (gameObject);
		}
	}

	private void FlashIndicators ()
	{
		if (indicatorFlasher == null) {
			return;
		}
		indicatorFlasher.FlashIndicators ();
	}
	/// <summary>
	/// Plays at volume 0.15 and records the start time that Update uses to stop it.
	/// </summary>
	private void PlayAlarm()
	{
		//if alarm clip is set up and we haven't already playued it...
		if (audioSource != null && alarmStartTime == 0) {
			audioSource.volume = .15f;
			audioSource.Play();
			alarmStartTime = Time.timeSinceLevelLoad;
		}
	}

	public bool AlarmOn {
		get {
			return isAlarmOn;
		}
		set {
			isAlarmOn = value;
		}
	}

	/// <summary>
	/// The front is extents.z + center.z + stopGapFront; the back is extents.z - center.z +
	/// stopGapBehind; both are scaled by localScale.z. With extents 2, centre 0.5, front gap 1 and
	/// back gap 0.5 at scale 1, the front is 3.5 and the back is 2. Requires a BoxCollider.
	/// </summary>
	public float GetHalfLength (bool frontHalf)
	{
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		float halfLength = boxCollider.extents.z;
		if (frontHalf) {
			halfLength += stopGapFront;
			halfLength += boxCollider.center.z;
		} else {
			halfLength -= boxCollider.center.z;
			halfLength += stopGapBehind;
		}
		halfLength *= transform.localScale.z;
		return halfLength;
	}

	/// <summary>
	/// Does nothing when no Exploder component was found in Initialise.
	/// </summary>
	public void Explode()
	{
		if (exploder!=null) {
			exploder.goBangNow = true;
		}
	}

}
