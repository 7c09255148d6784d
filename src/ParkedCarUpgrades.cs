/*
 * At scene start, if vehicle 5 is both unlocked and selected, each spawner in the first list is
 * deactivated and replaced by an instance of the "Vehicles/Italiano" resource at its position;
 * vehicle 2 does the same for the second list with "Vehicles/DasSporta".
 */
using UnityEngine;
using System.Collections.Generic;
using DallaVo;

public class ParkedCarUpgrades : MonoBehaviour 
{
	public List<GameObject> UpgradeListOne;
	public List<GameObject> UpgradeListTwo;
	// Use this for initialization
	void Start ()
	{
		if (TrafficShopItemHandler.Instance.IsVehicleUnlocked(5) && TrafficShopItemHandler.Instance.IsVehicleSelected(5))
		{
			foreach(GameObject spawner in UpgradeListOne)
			{
				spawner.SetActiveRecursively(false);
				// The spawner's rotation is not copied: each instance starts from identity and
				// then turns 270 degrees about the Y axis.
				GameObject go = (GameObject)Instantiate(Resources.Load("Vehicles/Italiano"), spawner.transform.position, Quaternion.identity);
				go.transform.Rotate(0, 270, 0);
			}
		}
		
		if (TrafficShopItemHandler.Instance.IsVehicleUnlocked(2) && TrafficShopItemHandler.Instance.IsVehicleSelected(2))
		{
			foreach(GameObject spawner in UpgradeListTwo)
			{
				spawner.SetActiveRecursively(false);
				GameObject go = (GameObject)Instantiate(Resources.Load("Vehicles/DasSporta"), spawner.transform.position, Quaternion.identity);
				go.transform.Rotate(0, 270, 0);
			}
		}
	}
}
