// Stand-in for the alert, web view, mail composer and activity views plug-in (Etcetera). It prints
// what the player would see; an alert stays open until the player presses one of its buttons, and
// the answer comes on a later frame.
using System;
using System.Linq;
using UnityEngine;

public static class EtceteraAndroid
{
	/// <summary>The open alert's title, message and buttons, or null.</summary>
	public static string[] openAlert;

	public static void showAlert(string title, string message, string positiveButton)
	{
		Show(title, message, positiveButton);
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Show(title, message, positiveButton, negativeButton);
	}

	static void Show(string title, string message, params string[] buttons)
	{
		openAlert = new[] { title, message }.Concat(buttons).ToArray();
		Console.WriteLine("[alert] " + title + " | " + message + " | " + string.Join(" / ", buttons));
	}

	/// <summary>The player presses the open alert's button of that title.</summary>
	public static bool PressAlertButton(string button)
	{
		if (openAlert == null || Array.IndexOf(openAlert, button, 2) < 0)
			return false;
		openAlert = null;
		Engine.Post(() => EtceteraAndroidManager.alertButtonClickedEvent?.Invoke(button));
		return true;
	}

	public static void showWebView(string title, string url)
	{
		Console.WriteLine("[web] " + title + " | " + url);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		mailOpen = true;
		Console.WriteLine("[mail] to " + toAddress + " | " + subject + " | " + text.Replace("\n", " "));
	}

	public static bool mailOpen;

	/// <summary>The player closes the mail composer.</summary>
	public static bool CloseMailComposer()
	{
		if (!mailOpen)
			return false;
		mailOpen = false;
		Console.WriteLine("[mail] closed");
		Engine.Post(() => EtceteraManager.mailComposerFinished?.Invoke("closed"));
		return true;
	}

	public static void showProgressDialog(string title, string message)
	{
		Console.WriteLine("[progress] " + title + " | " + message);
	}

	public static void hideProgressDialog()
	{
		Console.WriteLine("[progress] hidden");
	}
}

public static class EtceteraAndroidManager
{
	public static Action<string> alertButtonClickedEvent;
}

public static class EtceteraManager
{
	public static Action<string> mailComposerFinished;
}

public static class EtceteraBinding
{
	public static void showBezelActivityViewWithLabel(string label)
	{
		Console.WriteLine("[activity] " + label);
	}

	public static void hideActivityView()
	{
		Console.WriteLine("[activity] hidden");
	}
}
