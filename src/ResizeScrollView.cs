/*
 * On tablets, reassigns the transform its own current x, y and z.
 */
using UnityEngine;

public class ResizeScrollView : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		if(DallaVo.NPUtility.IsTablet()){
			transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);	
		}
	}
}
