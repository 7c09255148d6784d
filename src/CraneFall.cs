/*
 * Drops a crane once total game damage passes a threshold, which is doubled when InsuranceFraud is
 * active. On that frame it releases the rigidbody and zeroes the hinge break limits so the joint
 * snaps. It also starts the fireworks camera, awards 250 damage and disables itself, so it fires
 * only once. Start needs an object named "Game Manager".
 */
using UnityEngine;

public class CraneFall : MonoBehaviour {

	public GameObject wire;
	
	public HingeJoint joint;
	
	public GameManager gameManager;
	
	public float damageFallAmount = 1000;
	
	private bool fallen;
	
	// Use this for initialization
	void Start () {
		GameObject gameManagerObject = GameObject.Find("Game Manager");
		gameManager = gameManagerObject.GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		float falldamage = damageFallAmount;
		if (DallaVo.TrafficShopItemHandler.Instance.InsuranceFraud)
		{
			falldamage *= 2.0f;
		}
		
		if (!fallen && gameManager.damage > falldamage)
		{
			rigidbody.isKinematic = false;
			joint.breakForce = 0.0f;
			joint.breakTorque = 0.0f;
			fallen = true;
			CameraManager.Instance.FireworksSetOff();
			this.enabled = false;
			gameManager.AwardDamage(250.0f);
		}
	}
}
