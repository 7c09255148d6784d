/*
 * Records the tag of the latest collider to enter this trigger, replacing any earlier value.
 */
using UnityEngine;

public class CollisionCube : MonoBehaviour {
	
	public string currentlyIn;
	
	void OnTriggerEnter (Collider other)
	{
		this.currentlyIn = other.gameObject.tag;
	}
}
