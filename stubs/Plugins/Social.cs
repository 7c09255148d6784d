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

	/// <summary>Answers on a later frame: the success, or while the device is offline the failure.</summary>
	internal static bool Answer(Action succeeded, Action<string> failed)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Engine.Post(() => failed?.Invoke("no internet connection"));
			return false;
		}
		Engine.Post(() => succeeded?.Invoke());
		return true;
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
		if (SignInDialog.Answer(TwitterAndroidManager.loginSucceededEvent, TwitterAndroidManager.loginFailedEvent))
		{
			loggedIn = true;
			Console.WriteLine("[twitter] signed in");
		}
	}

	public static void postUpdate(string status)
	{
		if (SignInDialog.Answer(TwitterAndroidManager.postSucceededEvent, TwitterAndroidManager.postFailedEvent))
			Console.WriteLine("[twitter] posted: " + status);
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
		if (SignInDialog.Answer(FacebookAndroidManager.loginSucceededEvent, FacebookAndroidManager.loginFailedEvent))
		{
			loggedIn = true;
			Console.WriteLine("[facebook] signed in");
		}
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		if (SignInDialog.Answer(FacebookAndroidManager.postSucceededEvent, FacebookAndroidManager.postFailedEvent))
			Console.WriteLine("[facebook] posted: " + linkName + " | " + caption + " | " + link);
	}
}

public static class FacebookAndroidManager
{
	public static Action loginSucceededEvent;
	public static Action<string> loginFailedEvent;
	public static Action postSucceededEvent;
	public static Action<string> postFailedEvent;
}
