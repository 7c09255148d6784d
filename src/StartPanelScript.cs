using UnityEngine;

public class StartPanelScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Only logs the collision; nothing else reacts here.
	/// </summary>
	void OnCollisionEnter(Collision other)
	{
		Debug.Log("StartPanel collided");
	}
}
