/*
 * Runs one traffic lane: it spawns vehicles at a randomized interval and moves every vehicle along
 * the lane's local x axis each frame, handling light stops, following distance and removal at the
 * far end. Start must run before Update, because it finds the Game Manager, derives the lane
 * geometry and builds the spawn lists. The SpawnTrucks coroutine later unlocks the last two base
 * entries for spawning. The vehicles list is kept in spawn order, so index 0 is farthest along and
 * the last entry sits nearest the spawn point. On player-controlled lanes, each vehicle is scored
 * once as it nears the end, and a blocked spawn ends the game as a traffic jam.
 */
using UnityEngine;
using System.Collections;
using DallaVo;

public class LaneController : MonoBehaviour 
{
	/// <summary>
	/// Seconds after Start before SpawnTrucks lets GetVehicle pick the last two base vehicle
	/// entries.
	/// </summary>
	public float truckSpawnTime = 5;
	/// <summary>
	/// Speed each vehicle is spawned at and accelerates back up to; after game over it decays
	/// towards zero.
	/// </summary>
	public float topSpeed = 30;
	public float minimumSpawnTime = 2;
	public float maximumSpawnTime = 5;
	public int maxVehicles = 10;
	/// <summary>
	/// Countdown after game over before topSpeed starts falling at 50 per second; with the default
	/// 30 it reaches zero 0.6 seconds later.
	/// </summary>
	public float brakeReactionTime = 1.5f;
	
	private const float MIN_VEHICLE_GAP = 6; // in unity units
	/// <summary>
	/// Units per second squared, used for both accelerating and braking. At 60 frames per second
	/// that is about 8.3 per frame, so a stopped vehicle regains a top speed of 30 within four
	/// frames.
	/// </summary>
	private const float VEHICLE_ACCEL = 500;
	private const float MINIMUM_PARKING_SEPARATION = 0;
	private const float MINIMUM_TRAFFIC_LIGHT_SEPARATION = 7.5f; // in unity units
	/// <summary>
	/// Far beyond any lane's length, so a lane left at this value never makes a vehicle reach its
	/// light stop position.
	/// </summary>
	public const float DEFAULT_STOP_POINT = 99999;
	private const float EMERGENCY_STOP_POINT_BUFFER = 10;
	
	private ArrayList allowedVehicles;
	private ArrayList allowedVehiclesNoEmergency;
	/// <summary>
	/// Count of Game Manager vehicles kept after exclusions. Those entries fill the first
	/// baseVehicleCount slots of both lists, which GetVehicle's index arithmetic relies on.
	/// </summary>
	private int baseVehicleCount;
	public VehicleController[] excludedVehicles;
	public bool playerControlled = false;
	public float laneStopPoint = DEFAULT_STOP_POINT;
	
	private bool spawnTrucks;
	
	private float emergencyStopPoint;
	/// <summary>
	/// Seconds that must pass after an emergency vehicle spawns before one can be picked again;
	/// AddPaidForVehicles overwrites this initial value.
	/// </summary>
	private float minEmergencyTime = 10;
	
	public float nextSpawnTime;
	public Vector3 spawnPoint;
	public Vector3 direction;
	public float laneLength;
	public ArrayList vehicles;
	public int laneIndex = 0;
	public GameManager gameManager;
	/// <summary>
	/// Level time of the most recent police car, ambulance or fire truck spawn, compared against
	/// minEmergencyTime.
	/// </summary>
	private float lastEmergencyTime = 0;
	
	void Start () 
	{
		GameObject gameManagerObject = GameObject.Find("Game Manager");
		gameManager = gameManagerObject.GetComponent<GameManager>();
		
		// Position 0 on the lane is local x -0.5, and positions grow along local +x; a vehicle
		// counts as past the far end once its position exceeds laneLength.
		spawnPoint = this.transform.TransformPoint(new Vector3(-0.5f,-2,0));
		laneLength = this.transform.localScale.x;
		direction = this.transform.TransformDirection(new Vector3(1,0,0));
		
		// Only read by OnDrawGizmos for the cyan marker.
		emergencyStopPoint = laneStopPoint - gameManager.stoppingDistance - EMERGENCY_STOP_POINT_BUFFER;
		
		this.renderer.enabled = false;
		
		// Must run before any spawn, since GetVehicle reads the lists and the baseVehicleCount
		// this fills.
		BuildAllowedVehiclesList(ref gameManager);
		
		vehicles = new ArrayList();
		// The first spawn comes within half the minimum spawn time, e.g. within one second for the
		// default of 2.
		nextSpawnTime = Random.Range(0, minimumSpawnTime * 0.5f);
		StartCoroutine(SpawnTrucks());
	}
	
	void Update () 
	{
		if(gameManager.GameOver)
		{
			brakeReactionTime -= Time.deltaTime;
			
			if(brakeReactionTime < 0)
			{
				topSpeed -= Time.deltaTime * 50;
				if(topSpeed < 0)
					topSpeed = 0;
			}
		}
		
		nextSpawnTime -= Time.deltaTime;
		if(nextSpawnTime < 0)
		{
			SpawnVehicle();	
			
			// Worked values for non-player lanes: +0.5 at 0 s, +0.25 at 7.5 s, 0 from 15 s to 60
			// s. After 60 s it falls, reaching -0.25 at 90 s and -0.5 from 120 s on, which moves
			// the whole spawn range earlier. Player lanes only get up to +0.2 in the first 15 s.
			float delayIndex = 0;
			
			if(playerControlled == false)
			{
				// Compute the in-level spawn time modifier using a backwards linear interpolation equation.
				// With the constants I expect to be trying for, the first 15 seconds should have a 50% delay added.
				delayIndex = Mathf.Clamp01((15 - Time.timeSinceLevelLoad)/15) * 0.5f;
				// If we're 60 seconds into the level, start taking that back off.
				if(Time.timeSinceLevelLoad > 60)
				{
					// Compute a linear interpolation starting from 60 seconds; 100% of this delay subtracted by 60 seconds at a rate of 0.0166% per second.
					float firstMinuteEffect = 1 - Mathf.Clamp01((60 - (Time.timeSinceLevelLoad-60))/60 * 1);
					// Take the difference from the first interpolation equation. Use it as the amount we desire to back off on in this stage of the level.
					delayIndex -= 0.5f * firstMinuteEffect;
				}
			}
			else 
			{
				delayIndex = Mathf.Clamp01((15 - Time.timeSinceLevelLoad)/15) * 0.2f;
			}
			
			// With the defaults 2 and 5 and a delay of -0.5, the next spawn falls between 1.5 and
			// 4.5 seconds.
			nextSpawnTime = Random.Range(minimumSpawnTime + delayIndex, maximumSpawnTime + delayIndex);
		}
		
		
		
		if(vehicles != null && vehicles.Count > 0)
		{
			VehicleController lastVehicle = null;
			float lastPosition = 0;
			
			// Walks from the newest vehicle to the oldest, so RemoveAt(i) never shifts an entry
			// still to be visited; vehicles[i-1] is the vehicle ahead of vehicles[i].
			for(int i = vehicles.Count - 1; i >= 0; i--)
			{
				VehicleController vehicle = (VehicleController)vehicles[i];
				
				if(i > 0) lastVehicle = (VehicleController)vehicles[i-1];
				else lastVehicle = null;
				
				// Vehicles not under lane control are neither moved nor removed here.
				if(vehicle.isUnderLaneControl)
				{
					lastPosition = vehicle.lastPosition;
					
					// During game over, vehicles stay in the list even past the end of the lane.
					if(vehicle.position > this.laneLength && gameManager.GameOver == false)
					{
						// remove the vehicle
						vehicles.RemoveAt(i);
						Destroy(vehicle.gameObject);
					}
					else
					{
						// Each vehicle is scored once, when its position passes about 71% of the
						// lane, e.g. 71.5 on a 100-unit lane.
						if(vehicle.position > this.laneLength/1.4f && !vehicle.survived)
						{
							vehicle.survived = true;
							this.VehicleSurvived(ref vehicle);
						}
						
						// default shouldstop to stopforlight
						bool shouldStop = gameManager.ShouldStop(this);
						
						// During game over, a vehicle already braking keeps braking whatever the
						// light says.
						if(vehicle.isStopping && gameManager.GameOver)
							shouldStop = true;
						
						// Braking for following distance is recomputed every frame; only a light
						// stop carries over from earlier frames.
						if(!vehicle.stoppedForLight)
							vehicle.isStopping = false;
						
						if(shouldStop)
						{
							// e.g. a stop point of 50, a stopping distance of 5 and a front half
							// length of 2 give 43.
							float toStopPos = this.laneStopPoint - gameManager.stoppingDistance - vehicle.GetHalfLength(true);
							
							// True only on the frame the vehicle would cross toStopPos. Vehicles
							// already past it when the light changes carry on, and vehicles short
							// of it keep driving until they reach it.
							bool justStoppedForLight = vehicle.position < toStopPos 
								&& vehicle.position + vehicle.currentSpeed * Time.deltaTime >= toStopPos;
							
							if(justStoppedForLight)
							{
								vehicle.isStopping = true;
								
								if(!vehicle.stoppedForLight)
								{
									vehicle.stoppedForLight = true;
									
									gameManager.PlaySkid();
								}
							}
						}
						else if(vehicle.stoppedForLight)
						{
							vehicle.isStopping = false;
							vehicle.stoppedForLight = false;
							
							// The accelerate sound only plays for vehicles that had fully stopped.
							if(vehicle.currentSpeed == 0)
							{
								gameManager.PlayAccelerate(vehicle.accelerateSound);
							}
						}
						
						// if there is a preceding vehicle
						// and it is going slower
						if(lastVehicle != null && lastVehicle.currentSpeed <= vehicle.currentSpeed * 0.5f)
						{
							// check the distance between the two vehicles
							float dist =  Mathf.Abs(vehicle.position - lastVehicle.position);
							// e.g. half lengths of 2 and 2.5 give a minDist of 10.5. Below 10.5
							// the vehicle brakes normally. Below 7.5 it also loses an extra
							// VEHICLE_ACCEL per second this frame, doubling the deceleration.
							float minDist = MIN_VEHICLE_GAP + (lastVehicle.GetHalfLength(false) + vehicle.GetHalfLength(true));
							
							if(dist < minDist)
							{
								vehicle.isStopping = true;
							}
							if(dist < minDist - 3.0f)
							{
								vehicle.currentSpeed -= VEHICLE_ACCEL * Time.deltaTime;
								if(vehicle.currentSpeed < 0)
								{
									vehicle.currentSpeed = 0;
								}
							}
						}
						
						// Speeds above topSpeed are clamped here, so a falling topSpeed after game
						// over pulls moving vehicles down with it.
						if(vehicle.isStopping == false && vehicle.currentSpeed != topSpeed)
						{
							vehicle.currentSpeed += VEHICLE_ACCEL * Time.deltaTime;
							if(vehicle.currentSpeed > topSpeed)
							{
								vehicle.currentSpeed = topSpeed;
							}
						}
						
						if(vehicle.isStopping && vehicle.currentSpeed != 0)
						{
							vehicle.currentSpeed -= VEHICLE_ACCEL * Time.deltaTime;
							if(vehicle.currentSpeed < 0)
							{
								vehicle.currentSpeed = 0;
							}
						}
						
						// Accumulates time spent below top speed, which VehicleSurvived turns into
						// lost points.
						if(vehicle.currentSpeed < topSpeed)
							vehicle.waited += Time.deltaTime;
						
						vehicle.UpdatePosition();
						// The transform is placed directly from the lane coordinate; velocity is
						// also assigned so the rigidbody carries the same motion.
						vehicle.transform.position = spawnPoint + direction * vehicle.position ;
						vehicle.transform.forward = direction;
						
						vehicle.rigidbody.velocity = (direction * vehicle.currentSpeed);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Draws three markers along the lane's up axis: green at the spawn point, red at laneStopPoint
	/// and cyan at the emergency stop point.
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(0,1,0,1);
		Gizmos.DrawLine(spawnPoint,  spawnPoint + this.transform.up * EMERGENCY_STOP_POINT_BUFFER);
		
		Gizmos.color = new Color(1,0,0,1);
		Vector3 stopPoint = spawnPoint + this.transform.right * laneStopPoint;
		Gizmos.DrawLine(stopPoint,  stopPoint + this.transform.up * EMERGENCY_STOP_POINT_BUFFER);
		
		Gizmos.color = new Color(0,1,1,1);
		Vector3 emergencyStopPoint = spawnPoint + this.transform.right * this.emergencyStopPoint;
		Gizmos.DrawLine(emergencyStopPoint,  emergencyStopPoint + this.transform.up * EMERGENCY_STOP_POINT_BUFFER);
	}
	
	void VehicleSurvived(ref VehicleController vehicle)
	{
		if(playerControlled)
		{
			// e.g. a maxWaitTime of 10 and 4 seconds waited give 0.6, so maxPoints of 100 yields
			// 60 points, raised to minPoints if lower. Waiting 10 seconds or more gives 0.
			float remainingWaitPercentage = 1.0f - Mathf.Min(gameManager.maxWaitTime, vehicle.waited)/gameManager.maxWaitTime;
			
			float initialRewardPoints = remainingWaitPercentage * vehicle.maxPoints;
			
			if(initialRewardPoints < vehicle.minPoints)
				initialRewardPoints = vehicle.minPoints;
			
			bool noStop = false;
			
			// Only a vehicle that never dropped below top speed reaches this, since it spawns at
			// topSpeed and waited stays 0; it scores double and counts towards the no-stop
			// achievements.
			if(remainingWaitPercentage == 1)
			{
				initialRewardPoints *= 2;
				noStop = true;
				if (vehicle.truck) AchievementStorage.Instance.LorryNoStop++;
				if (vehicle.police) AchievementStorage.Instance.PoliceNoStop++;
				if (vehicle.fireTruck) AchievementStorage.Instance.FireTruckNoStop++;
				if (vehicle.taxi) AchievementStorage.Instance.TaxiNoStop++;
				if (vehicle.ambulance) AchievementStorage.Instance.AmbulanceNoStop++;
				AchievementStorage.Instance.TotalNoStop++;
			}

			gameManager.AwardPoints((int)initialRewardPoints, laneIndex, noStop);
			
			// Clears the flags GetVehicle sets, so another truck or bus may spawn on a player
			// lane.
			if(vehicle.truck)
				gameManager.playerTruck = false;
			
			if(vehicle.bus)
				gameManager.playerBus = false;
		}
	}
	
	/// <summary>
	/// Returns true only when a new vehicle was appended to the list.
	/// </summary>
	bool SpawnVehicle()
	{
		if(gameManager.GameOver || vehicles == null || vehicles.Count >= maxVehicles)
			return false;
		
		VehicleController vehicleToSpawn = GetVehicle();
		
		if(vehicleToSpawn == null)
			return false;
		
		// On a player lane a blocked spawn point sets TrafficJam and GameOver; other lanes just
		// skip this spawn.
		if(!CanSpawn(ref vehicleToSpawn))
		{
			if(playerControlled)
			{
				gameManager.TrafficJam = true;
				gameManager.GameOver = true;
			}
			
			return false;
		}
		
		VehicleController result = (VehicleController)Instantiate(vehicleToSpawn, spawnPoint, Quaternion.LookRotation(direction));
		result.laneIndex = this.laneIndex;
		// New vehicles start at full speed, so waited stays 0 unless they slow down later.
		result.currentSpeed = topSpeed;
		result.isStopping = false;
		result.stoppedForLight = false;
		result.AlarmOn = false;
		
		vehicles.Add(result);
		
		result.gameManager = gameManager;
		
		// This function add the laneIndex to a truck
		if(result.caravan == true)
		{
			// Only direct children are visited; each child holding a VehicleController gets the
			// lane index.
			foreach(Transform child in result.transform)
			{
				if(child.gameObject.GetComponent<VehicleController>())
				{
					child.gameObject.GetComponent<VehicleController>().laneIndex = laneIndex;
				}
			}
		}
		
		// Starts the cooldown that GetVehicle checks against minEmergencyTime.
		if(result.police == true || result.ambulance == true || result.fireTruck == true)
		{
			lastEmergencyTime = Time.timeSinceLevelLoad;
		}
		
		return true;
	}
	
	IEnumerator SpawnTrucks()
	{
		// Runs once per lane; trucks stay enabled for the rest of the level.
		yield return new WaitForSeconds(truckSpawnTime);
		
		spawnTrucks = true;
	}
	
	bool IsEmergencyVehicle(ref VehicleController vehicle)
	{
		return vehicle.Equals(gameManager.policeCar);
	}
	
	VehicleController GetVehicle()
	{
		// Emergency vehicles are left out until minEmergencyTime has passed since the last one
		// spawned.
		ArrayList list = allowedVehiclesNoEmergency;
		float timePassed = Time.timeSinceLevelLoad - lastEmergencyTime;
		
		if(timePassed > minEmergencyTime)
			list = allowedVehicles;
		
		if(list == null || list.Count == 0)
			return null;
		
		VehicleController result;
		
		int index = 0;
		if (spawnTrucks == true)
		{
			// Random.Range with ints excludes the upper bound. Before trucks are enabled, the last
			// two entries of the base list, the truck and the bus, are never picked.
			index = Random.Range(0, list.Count);
			result = (VehicleController)list[index];
		}
		else
		{
			// e.g. with a baseVehicleCount of 5 and a list.Count of 7, Range(0, 5) yields 0 to 4,
			// and 3 and 4 are shifted to 5 and 6, skipping base slots 3 and 4.
			index = Random.Range(0, list.Count - 2);
			if(index >= baseVehicleCount - 2) index += 2;
			result = (VehicleController)list[index];
		}
		
		// On a player lane only one bus and one truck can be out at a time. When one is already
		// out, the entry one slot earlier (bus) or two slots earlier (truck) is used instead,
		// without setting any flag.
		if(playerControlled)
		{	if(index == baseVehicleCount-1)
			{
				if(!gameManager.playerBus)
				{
					gameManager.playerBus = true;
				}
				else
				{
					result = (VehicleController)list[index-1];
				}
			}
			else if(index == baseVehicleCount-2)
			{
				if(!gameManager.playerTruck)
				{
					gameManager.playerTruck = true;
				}
				else
				{
					result = (VehicleController)list[index-2];
				}
			}
		}
		return result;
	}
	
	void BuildAllowedVehiclesList(ref GameManager gameManager)
	{
		allowedVehicles = new ArrayList();
		
		// Keeps the Game Manager's order, so excluded entries simply drop out.
		for(int i = 0; i < gameManager.allowedVehicles.Length; i++)
		{
			if(!IsVehicleExcluded(ref gameManager.allowedVehicles[i]))
				allowedVehicles.Add(gameManager.allowedVehicles[i]);
		}
		
		// Both lists start identical, so base vehicles sit at the same indices in each; paid
		// vehicles are appended after them.
		allowedVehiclesNoEmergency = new ArrayList(allowedVehicles);
		baseVehicleCount = allowedVehicles.Count;
		
		AddPaidForVehicles();
	}
	
	/// <summary>
	/// Appends the shop vehicles that are both unlocked and selected, by shop slot 0 to 8. Police
	/// car, ambulance and fire truck go only into allowedVehicles; the others go into both lists.
	/// </summary>
	void AddPaidForVehicles()
	{
		int emergencyVehicleCount = 0;
		
		if(gameManager.taxi != null && !IsVehicleExcluded(ref gameManager.taxi) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(0) && TrafficShopItemHandler.Instance.IsVehicleSelected(0))
		{
			allowedVehicles.Add(gameManager.taxi);
			allowedVehiclesNoEmergency.Add(gameManager.taxi);
		}
		
		if(gameManager.trailer != null && !IsVehicleExcluded(ref gameManager.trailer) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(1) && TrafficShopItemHandler.Instance.IsVehicleSelected(1))
		{
			allowedVehicles.Add(gameManager.trailer);
			allowedVehiclesNoEmergency.Add(gameManager.trailer);
		}
		
		if(gameManager.dassporta != null && !IsVehicleExcluded(ref gameManager.dassporta) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(2) && TrafficShopItemHandler.Instance.IsVehicleSelected(2))
		{
			allowedVehicles.Add(gameManager.dassporta);
			allowedVehiclesNoEmergency.Add(gameManager.dassporta);
		}
		
		if(gameManager.policeCar != null && !IsVehicleExcluded(ref gameManager.policeCar) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(3) && TrafficShopItemHandler.Instance.IsVehicleSelected(3))
		{
			allowedVehicles.Add(gameManager.policeCar);
			emergencyVehicleCount++;
		}
		
		if(gameManager.ambulance != null && !IsVehicleExcluded(ref gameManager.ambulance) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(4) && TrafficShopItemHandler.Instance.IsVehicleSelected(4))
		{
			allowedVehicles.Add(gameManager.ambulance);
			emergencyVehicleCount++;
		}
		
		if(gameManager.italiano != null && !IsVehicleExcluded(ref gameManager.italiano) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(5) && TrafficShopItemHandler.Instance.IsVehicleSelected(5))
		{
			allowedVehicles.Add(gameManager.italiano);
			allowedVehiclesNoEmergency.Add(gameManager.italiano);
		}
		
		if(gameManager.fireTruck != null && !IsVehicleExcluded(ref gameManager.fireTruck) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(6) && TrafficShopItemHandler.Instance.IsVehicleSelected(6))
		{
			allowedVehicles.Add(gameManager.fireTruck);
			emergencyVehicleCount++;
		}
		
		if(gameManager.fuelTanker != null && !IsVehicleExcluded(ref gameManager.fuelTanker) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(7) && TrafficShopItemHandler.Instance.IsVehicleSelected(7))
		{
			// Added twice, so the fuel tanker is twice as likely to be picked as any single entry.
			allowedVehicles.Add(gameManager.fuelTanker);
			allowedVehicles.Add(gameManager.fuelTanker);
			
			allowedVehiclesNoEmergency.Add(gameManager.fuelTanker);
			allowedVehiclesNoEmergency.Add(gameManager.fuelTanker);
		}
		
		if(gameManager.tank != null && !IsVehicleExcluded(ref gameManager.tank) && TrafficShopItemHandler.Instance.IsVehicleUnlocked(8) && TrafficShopItemHandler.Instance.IsVehicleSelected(8))
		{
			allowedVehicles.Add(gameManager.tank);
			allowedVehiclesNoEmergency.Add(gameManager.tank);
		}

		// e.g. all three emergency vehicles selected gives a 3-second gap; with none selected it
		// is 6, but then neither list holds an emergency vehicle.
		minEmergencyTime = 6 - emergencyVehicleCount;
	}
	
	bool IsVehicleExcluded(ref VehicleController vehicle)
	{
		// Compares each excluded prefab with Equals; an empty array excludes nothing.
		for(int i = 0; i < excludedVehicles.Length; i++)
		{
			if(excludedVehicles[i].Equals(vehicle)) return true;
		}
		
		return false;
	}
	
	bool CanSpawn(ref VehicleController proposedVehicle)
	{
		// if there are no vehicles to compare the length with, it does not matter how big this one is
		if(vehicles.Count == 0)
			return true;
		
		// e.g. a front half length of 2 and a stopping distance of 3 need 5 units. A last vehicle
		// at position 7 with a rear half length of 1.5 leaves 5.5, so the spawn goes ahead.
		float proposedDist = proposedVehicle.GetHalfLength(true) + gameManager.stoppingDistance;
		
		// The newest vehicle is the one nearest the spawn point.
		VehicleController lastVehicle = (VehicleController)vehicles[vehicles.Count-1];
		
		float remainder = lastVehicle.position - lastVehicle.GetHalfLength(false);
		
		if(proposedDist < remainder)
			return true;
		else
			return false;
	}
}
