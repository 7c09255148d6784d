/*
 * Keeps both share buttons inactive by switching them off at start and again every frame.
 */
using UnityEngine;

public class ShareDisplay : MonoBehaviour 
{
	public GameObject twitterButton;
	public GameObject facebookButton;
	
	void Start () 
	{
		twitterButton.SetActive(false);
		facebookButton.SetActive(false);
	}
	
	
	void Update () 
	{
		twitterButton.SetActive(false);
		facebookButton.SetActive(false);
	}
}
