/*
 * Reacts to the first contact, by collision or by trigger, from a Vehicle-tagged object that is
 * not on layer 11. If fireworks is set, it reports the show-time achievement and sets off the
 * camera fireworks. If showroom is set, it counts a showroom hit. It then adds extraDamage to the
 * vehicle's damage score and shows the particle effects. Once emitting is set, every later contact
 * is ignored.
 */
using UnityEngine;

using DallaVo;

	
public class ExplosiveObject : MonoBehaviour
{
	private bool emitting = false;
	public GameObject particleParent;
	public bool fireworks;
	public bool showroom;

	// Use this for initialization
	void Start ()
	{
		// Particles stay hidden until a qualifying hit.
		particleParent.SetActiveRecursively( false );
	}
	
	public int extraDamage = 1000;
	void OnCollisionEnter( Collision other )
	{
		if(other.gameObject.tag == "Vehicle"
			&& other.gameObject.layer != 11
			&& emitting == false )
		{
			if ( fireworks )
			{
				ChallengeData.Instance.ReportAchievement( ChallengeData.AchievementIDShowTime );
				CameraManager.Instance.FireworksSetOff();
			}
			if ( showroom )
			{
				AchievementStorage.Instance.ShowroomHit++;
			}
			
			emitting = true;
			// Assumes every Vehicle-tagged object carries a VehicleController.
			other.gameObject.GetComponent<VehicleController>().AddDamageScore( extraDamage );
			if ( particleParent )
				particleParent.SetActiveRecursively( true );
		}
	}
	
	void OnTriggerEnter( Collider other )
	{
		if(other.gameObject.tag == "Vehicle" 
			&& other.gameObject.layer != 11
			&& emitting == false )
		{
			if ( fireworks )
			{
				ChallengeData.Instance.ReportAchievement( ChallengeData.AchievementIDShowTime );
				CameraManager.Instance.FireworksSetOff();
			}
			if ( showroom )
			{
				AchievementStorage.Instance.ShowroomHit++;
			}
			
			emitting = true;

			other.gameObject.GetComponent<VehicleController>().AddDamageScore( extraDamage );
			if ( particleParent )
				particleParent.SetActiveRecursively( true );
		}
	}
}
