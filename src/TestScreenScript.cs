using UnityEngine;

public class TestScreenScript : MonoBehaviour
{
	public bool checkBoxOn = true;	// We'll show the default, its a lucky checkbox ;-)
	
	public void Button_Clicked()
	{
		Debug.Log("Button clicked");
	}
	
	public void Checked()
	{
		// Flipped before logging, so the log shows the new state, starting from on.
		checkBoxOn = !checkBoxOn;	// Toggle value of the checkbox
	
		if(checkBoxOn)	
			Debug.Log("Checked");
		else
			Debug.Log("Unchecked");
	}
	
}
