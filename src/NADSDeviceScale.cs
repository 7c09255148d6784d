using UnityEngine;
using DallaVo;

public class NADSDeviceScale : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Halves the local scale once per Start, e.g. (2,2,2) becomes (1,1,1).
		if( NPUtility.IsTablet() )
			transform.localScale /=2;
	}
}
