/*
 * On tablets with Landscape set, this grows the orthographic size 1.125-fold, for example from 4
 * to 4.5.
 */
using UnityEngine;

public class ResizeCamera : MonoBehaviour 
{
	public bool Landscape;	
	
	void Awake () 
	{
		if((DallaVo.NPUtility.IsTablet()) && (Landscape == true)){
			GetComponent<Camera>().orthographicSize *= 1.125f;
		}
	}
}
