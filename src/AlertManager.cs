/*
 * Wraps the EtceteraAndroid alert dialog as a one-shot event. A caller registers a handler with
 * SetDelegate, then calls ShowAlert. The first button click is turned into AlertEventArgs, with
 * index 1 for the action button and 0 otherwise. After that click, both the platform subscription
 * and every registered handler are dropped, so each alert needs its handlers set again.
 */
using System;
using UnityEngine;
using DallaVo;

public class AlertEventArgs : EventArgs
{
	public string buttonTitle;
	public int buttonIndex;
	
	public AlertEventArgs(string buttonTitle, int buttonIndex)
	{
		this.buttonTitle = buttonTitle;
		this.buttonIndex = buttonIndex;
	}
}

public sealed class AlertManager : SingletonBase<AlertManager>
{
    public event EventHandler alertButtonClicked;
	public string actionTitle = null;
	
	private AlertManager() {}
	
	public static void SetDelegate(EventHandler ehandler)
	{
		Instance.alertButtonClicked += ehandler;
	}
	
	public static void ShowAlert(string title, string message, string buttonTitle1)
	{
		Instance.actionTitle = null;
		
		EtceteraAndroidManager.alertButtonClickedEvent += Instance.alertViewClickedButton;
		EtceteraAndroid.showAlert(title, message, buttonTitle1);
	}
	
	public static void ShowAlert(string title, string message, string buttonTitle0, string buttonTitle1)
	{
		Instance.actionTitle = buttonTitle1;
		
		EtceteraAndroidManager.alertButtonClickedEvent += Instance.alertViewClickedButton;
		EtceteraAndroid.showAlert(title, message, buttonTitle0, buttonTitle1);
	}
	
	public void alertViewClickedButton(string buttonTitle)
    {
		if(alertButtonClicked != null)
		{
			int actionIndex = 0;
			// Matching is by title, so in the two-button form a click on buttonTitle1 gives 1.
			// With actionTitle null, as in the one-button form, the index is always 0.
			if(actionTitle != null && actionTitle == buttonTitle)
				actionIndex = 1;
			
			AlertEventArgs e = new AlertEventArgs(buttonTitle, actionIndex);
			alertButtonClicked(this, e);
		}

        // remove the event handler
        EtceteraAndroidManager.alertButtonClickedEvent -= alertViewClickedButton;
        alertButtonClicked = null;
    }
}
