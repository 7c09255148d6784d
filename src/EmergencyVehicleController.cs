/*
 * Vehicle that starts its siren, chosen by its service type, in Start. It also tells the game
 * manager whenever it enters or leaves a collider tagged "EmergencyCollider", adding on entry and
 * removing on exit.
 */
using UnityEngine;

public class EmergencyVehicleController : VehicleController {
	
	public enum EMERGENCY_SERVICE{POLICE, AMBULANCE, FIRE};
	public EMERGENCY_SERVICE service;
	
	private SOUND siren;
	

	// Use this for initialization
	void Start () 
	{
		this.Initialise();
		this.InitialiseSiren();
		this.gameManager.PlaySound(this.siren);
	}
	
	private void InitialiseSiren()
	{
		switch (service)
		{
		case EMERGENCY_SERVICE.POLICE:
			this.siren = SOUND.SIREN_POLICE;
			break;
		case EMERGENCY_SERVICE.AMBULANCE:
			this.siren = SOUND.SIREN_AMBULANCE;
			break;
		case EMERGENCY_SERVICE.FIRE:
			this.siren = SOUND.SIREN_FIRE;
			break;
		}
	}
	
	void OnTriggerEnter (Collider other) 
	{
		if (other.tag == "EmergencyCollider")
		{
			this.gameManager.AddEmergencyVehicleInTriggerZone();
		}
	}
	
	/// <summary>
	/// Pairs with OnTriggerEnter, so each exit undoes one earlier enter.
	/// </summary>
	void OnTriggerExit (Collider other) 
	{
		if (other.tag == "EmergencyCollider")
		{
			this.gameManager.RemoveEmergencyVehicleFromTriggerZone();
		}
	}

}
