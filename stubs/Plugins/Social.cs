// Stand-ins for the Twitter and Facebook plug-ins: signed out at first; the sign-in dialog waits for
// the player (the example's `login`), posting prints the post. Events come on a later frame, and
// with the device offline sign-in and posting fail.
using System;
using UnityEngine;

/// <summary>The open sign-in dialog, which the player completes.</summary>
public static class SignInDialog
{
	/// <summary>"Twitter", "Facebook" or null.</summary>
	public static string open;

	internal static void Show(string service)
	{
		open = service;
		Console.WriteLine("[" + service.ToLowerInvariant() + "] sign-in dialog: waiting for login");
	}

	/// <summary>The player signs in to the open dialog's service.</summary>
	public static bool Complete()
	{
		string service = open;
		open = null;
		if (service == "Twitter")
			TwitterAndroid.SignIn();
		else if (service == "Facebook")
			FacebookBinding.SignIn();
		return service != null;
	}

	internal static bool Online
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}
}

public static class TwitterAndroid
{
	static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret) { }

	public static bool isLoggedIn() { return loggedIn; }

	public static void showLoginDialog() { SignInDialog.Show("Twitter"); }

	internal static void SignIn()
	{
		if (!SignInDialog.Online)
		{
			Engine.Post(() => TwitterAndroidManager.loginFailedEvent?.Invoke("no internet connection"));
			return;
		}
		loggedIn = true;
		Console.WriteLine("[twitter] signed in");
		Engine.Post(() => TwitterAndroidManager.loginSucceededEvent?.Invoke());
	}

	public static void postUpdate(string status)
	{
		if (!SignInDialog.Online)
		{
			Engine.Post(() => TwitterAndroidManager.postFailedEvent?.Invoke("no internet connection"));
			return;
		}
		Console.WriteLine("[twitter] posted: " + status);
		Engine.Post(() => TwitterAndroidManager.postSucceededEvent?.Invoke());
	}

	public static void logout()
	{
		loggedIn = false;
		Console.WriteLine("[twitter] signed out");
	}
}

public static class TwitterBinding
{
	public static void login(string username, string password) { TwitterAndroid.SignIn(); }
}

public static class TwitterAndroidManager
{
	public static Action loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action postSucceededEvent;
	public static Action<string> postFailedEvent;
}

public static class FacebookAndroid
{
	public static void init(string appId) { }
}

public static class FacebookBinding
{
	static bool loggedIn;

	public static bool isLoggedIn() { return loggedIn; }

	public static void login() { SignInDialog.Show("Facebook"); }

	internal static void SignIn()
	{
		if (!SignInDialog.Online)
		{
			Engine.Post(() => FacebookAndroidManager.loginFailedEvent?.Invoke("no internet connection"));
			return;
		}
		loggedIn = true;
		Console.WriteLine("[facebook] signed in");
		Engine.Post(() => FacebookAndroidManager.loginSucceededEvent?.Invoke());
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		if (!SignInDialog.Online)
		{
			Engine.Post(() => FacebookAndroidManager.postFailedEvent?.Invoke("no internet connection"));
			return;
		}
		Console.WriteLine("[facebook] posted: " + linkName + " | " + caption + " | " + link);
		Engine.Post(() => FacebookAndroidManager.postSucceededEvent?.Invoke());
	}
}

public static class FacebookAndroidManager
{
	public static Action loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action postSucceededEvent;
	public static Action<string> postFailedEvent;
}
