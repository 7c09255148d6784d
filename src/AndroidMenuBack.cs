/*
 * Handles the Android back key, read as Escape. On the panel named Menu it asks before quitting;
 * on any other panel it returns to the menu.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class AndroidMenuBack : MonoBehaviour {
	
	private UIPanelManager pm;
	
	// Use this for initialization
	void Start () {
		pm = this.GetComponent<UIPanelManager>();
	}
	
	void Update()
	{
		// Check if Back was pressed
	    if(Input.GetKeyDown(KeyCode.Escape))
	    {
			if(pm.CurrentPanel.name == "Menu")
			{
				AlertManager.SetDelegate(new System.EventHandler(Alert_AndroidBack));
				AlertManager.ShowAlert("Quit Traffic Panic 3D", "Are you sure you want to quit?", "No", "Yes");
			}
			else
			{
				// Navigate Back in your App
				MenuNav.Instance.BringInMenu();
			}
	    }
	}
	
	void Alert_AndroidBack(object sender, EventArgs e)
	{
		AlertEventArgs ae = (AlertEventArgs)e;
		// Index 1 is the second button, Yes. Prefs are saved first because the process is killed
		// straight after.
		if(ae.buttonIndex == 1)
		{
			PlayerPrefs.Save();
			Process.GetCurrentProcess().Kill();
		}
	}
}
