/*
 * Singleton that decides what the cameras look at and which special camera modes apply.
 * UpdateAverageCollisionLocation weighs CollisionObjects, moves the controller's collision cube to
 * their weighted centre, and refreshes somethingToSee and the wide flags. IsFireworks and
 * IsGasStation defer to somethingToSee. Matrix mode slows global time until MatrixModeUpdate,
 * called each frame, ends it. Controller must be set before the camera, shake and collision
 * methods run, and Reset clears the per-round flags and timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class CameraManager : DallaVo.SingletonBase<CameraManager>
{
	private CameraController controller;
	
	private List<GameObject> collisionObjects;	
	
	private float interestVolume;
	/// <summary>
	/// Once set, this stays true until Reset, whereas useReallyWide is recomputed on every
	/// non-empty update.
	/// </summary>
	private bool useWide;
	private bool useReallyWide;
	private int pumpsSetOff;

	private bool matrixModeOn;
	private GameObject matrixObject;
	private float matrixModeTime;
	private bool matrixModeDone;
	
	public bool somethingToSee;
	
	/// <summary>
	/// Sentinel meaning "not triggered yet". Time since level load never comes within 7 seconds of
	/// it, so the timed checks stay false until a start time is recorded.
	/// </summary>
	private const double INIT_CAM_TIME = -10.0;
	
	private double useFireworksStart = INIT_CAM_TIME;
	private double useGasStationStart = INIT_CAM_TIME;
	
	public const float matrixCamSpeed = 0.15f;
	public const float matrixCamTime = 0.4f;
	public const float matrixCamRadius = 20.0f;
	public const float matrixCamHeight = 7.0f;
	public const float matrixCamAngleSpeed = 500.0f;

	private CameraManager()
	{
		collisionObjects = new List<GameObject>();
	}
	
	public CameraController Controller
	{
		get { return this.controller; }
		set { this.controller = value; }
	}
	
	public List<GameObject> CollisionObjects
	{
		get { return this.collisionObjects; }
	}
		
	public void Reset()
	{
		this.useWide = false;
		this.useReallyWide = false;
		this.useFireworksStart = INIT_CAM_TIME;
		this.useGasStationStart = INIT_CAM_TIME;
		this.somethingToSee = false;
		this.pumpsSetOff = 0;
		this.matrixModeDone = false;
	}

	/// <summary>
	/// Enables only the camera at index and disables all others, then records it as current.
	/// Returns false, changing nothing, when that camera is already enabled.
	/// </summary>
	public bool SetActiveCamera(int index)
	{
		if (this.controller.cameraList[index].enabled)
		{
			return false;
		}

		for (int i = 0; i < this.controller.cameraList.Count; i++)
		{
			if (i != index)
			{
				this.controller.cameraList[i].enabled = false;
			}
			else
			{
				this.controller.cameraList[i].enabled = true;
				this.controller.currentCamera = this.controller.cameraList[i];
			}
		}

		return true;
	}

	public void UpdateAverageCollisionLocation()
	{
		Vector3 average = Vector3.zero;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		
		max.y = 1.0f;	// To allow the camera to naturally fall to the floor
		
		this.somethingToSee = false;
		
		if (collisionObjects.Count <= 0)
		{
			// With nothing tracked, the cube ends up at (0, 1, -50) after the clamp below, and the
			// wide flags keep their earlier values.
			average = new Vector3(0.0f, 0.0f, -50.0f);
			this.interestVolume = 0.0f;
		}
		else
		{
			float priority = 0.0f;
			for (int i = 0; i < collisionObjects.Count; i++)
			{
				Vector3 pos = collisionObjects[i].transform.position;
				
				// Weights are a base of 0.25, plus 0.75 if damaged, 100 if set to explode, 5 if on
				// fire, and 200 if a tank is targeting. For example, a plain object at x=0 (0.25)
				// and a damaged burning vehicle at x=10 (6.0) average to x = 60 / 6.25 = 9.6.
				float add = 0.25f;
				
				VehicleController vehicle = collisionObjects[i].GetComponent<VehicleController>();
				if (vehicle)
				{
					if (vehicle.damage > 0.0f)
					{
						add += 0.75f;
					}
					
					RandomExplosion randomExplosion = vehicle.gameObject.GetComponent<RandomExplosion>();
	
					if (randomExplosion != null)
					{
						if (randomExplosion.SetToExplode())
						{
							add += 100.0f;
							this.somethingToSee = true;
						}
						
					}
					
					if (vehicle.isOnFire) 
					{
						add += 5.0f;
					}
	
					TankVengence tank = vehicle.gameObject.GetComponent<TankVengence>();
					
					if (tank != null && tank.IsTargetting())
					{
						add += 200.0f;
						if (tank.target)
						{
							average += tank.target.position * 150.0f;
							priority += 150.0f;
						}

						this.somethingToSee = true;
					}
				}
				
				average += pos * add;
				if (pos.x < min.x)
				{
					min.x = pos.x;
				}
				if (pos.z < min.z)
				{
					min.z = pos.z;
				}
				if (pos.x > max.x)
				{
					max.x = pos.x;
				}
				if (pos.z > max.z) 
				{
					max.z = pos.z;
				}

				priority += add;
			}
			
			average /= priority;
			
			// Min and max start at zero, so the box always includes the origin. For example,
			// objects spanning x -50..60 and z 0..60 give 110 × 60 = 6600, which turns on useWide
			// but not useReallyWide.
			this.interestVolume = (max.x - min.x) * (max.z - min.z);
			
			this.useReallyWide = this.interestVolume > 11000.0f;
			if (this.interestVolume > 5000.0f)
			{
				this.useWide = true;
			}
		}
		
		average.y = Mathf.Clamp(average.y, 1.0f, 15.0f);
		
		controller.collisionCube.transform.position = average;
	}
	
	public bool IsMatrixMode()
	{
		return this.matrixModeOn;
	}
	
	public bool IsWideAngle()
	{
		return this.useWide;
	}

	public bool IsReallyWide()
	{
		return this.useReallyWide;
	}
	
	public void FireworksSetOff()
	{
		if (this.useFireworksStart == INIT_CAM_TIME)
		{
			this.useFireworksStart = Time.timeSinceLevelLoad;
		}
	}
	
	// Override fireworks cam if collision establishes we have something to see
	public bool IsFireworks()
	{
		if (this.somethingToSee)
		{
			return false;
		}
		// Before FireworksSetOff this is false. Afterwards the second test holds, so it stays true
		// until Reset whenever somethingToSee is false.
		return (Time.timeSinceLevelLoad - useFireworksStart < 7.0 || ((!this.somethingToSee) && this.useFireworksStart != INIT_CAM_TIME));
	}
	
	public void GasStationSetOff()
	{
		this.pumpsSetOff++;
		// The start time is recorded only on the second pump, for example calls one and two give
		// pumpsSetOff 1 then 2. Later calls keep the first start time.
		if (this.pumpsSetOff >= 2 && this.useGasStationStart == INIT_CAM_TIME)
		{
			this.useGasStationStart = Time.timeSinceLevelLoad;
		}
	}
	
	// Override gas station cam if collision establishes we have something to see
	public bool IsGasStation()
	{
		if (this.useGasStationStart == INIT_CAM_TIME)
		{
			return false;
		}
		if (this.somethingToSee)
		{
			return false;
		}
			
		return (Time.timeSinceLevelLoad - useGasStationStart < 7 || ((!this.somethingToSee) && this.useGasStationStart != INIT_CAM_TIME));
	}
	
	public void Shake()
	{
		if (controller.currentCamera == null)
		{
			return;
		}
		
		CameraShake shake = controller.currentCamera.GetComponent<CameraShake>();
		if (shake != null)
		{
			shake.Shake();
		}
	}
	
	public void MatrixModeOn(GameObject trackObject)
	{
		if (this.matrixModeOn)
		{
			return;
		}
		// matrixModeDone limits matrix mode to one run per Reset.
		if (this.matrixModeDone)
		{
			return;
		}
		this.matrixObject = trackObject;
		this.matrixModeOn = true;
		this.matrixModeTime = 0.0f;
		Time.timeScale = matrixCamSpeed;
		Time.fixedDeltaTime = 0.003f;
		this.matrixModeDone = true;
	}
	
	public GameObject MatrixModeObject()
	{
		if (!this.matrixModeOn)
			return null;
		return this.matrixObject;
	}
	
	public bool MatrixModeUpdate()
	{
		if (!this.matrixModeOn) 
		{
			return false;
		}
		
		// Time.deltaTime is scaled by timeScale, so the 0.4 s limit at speed 0.15 lasts about 2.7
		// real seconds. The method returns true only on the frame the mode ends and normal time is
		// restored.
		this.matrixModeTime += Time.deltaTime;
		if (this.matrixModeTime > matrixCamTime)
		{
			this.matrixModeOn = false;
			this.matrixModeTime = 0.0f;
			Time.timeScale = 1.0f;
			Time.fixedDeltaTime = 0.02f;
			return true;
		}
		
		return false;
	}
}
