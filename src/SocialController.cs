/*
 * Shares a message to Twitter or Facebook through the Android plugin bindings, choosing the text
 * by menuMode: options copy in the menu, otherwise the best score or best damage from the
 * GameManager. Start initialises both plugins and subscribes eight handlers to the plugin
 * managers' static events, and OnDestroy removes the same eight so a destroyed controller is not
 * called back. When the user is not logged in, a share only starts a login, and the login-success
 * handler calls the share again. A tweet brings in the loading panel, which the post success or
 * failure handler dismisses.
 */
using UnityEngine;
using DallaVo;


public class SocialController : MonoBehaviour
{
	private string twitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
	private string twitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
	private string facebookAppID = "YOUR_FACEBOOK_APP_ID";
	public SpriteText twitterCopy;

	public bool menuMode;
	public GameManager gm;

	private UIPanelBase loadingPanel;

	/// <summary>
	/// Set when ShareFacebook has to log in first; facebookLogin posts only while it is set and
	/// then clears it, so a login started elsewhere does not open a post dialog.
	/// </summary>
	private bool mustPostFacebook;
	private bool mustPostTwitter;
	private bool twitterInitialized;

	void Start()
	{
		// The loading panel comes from the menu or game navigator, so menuMode must match the
		// scene the controller sits in.
		if(menuMode)
		{
			loadingPanel = MenuNav.Instance.LoadingPanel;
		}
		else
		{
			loadingPanel = GameNav.Instance.LoadingPanel;
		}

		
		TwitterAndroid.init( twitterConsumerKey, twitterConsumerSecret );
		
		// facebook init requires the app Id
		FacebookAndroid.init( facebookAppID );

		TwitterAndroidManager.loginSucceededEvent += twitterLogin;
		TwitterAndroidManager.loginFailedEvent += twitterLoginFailed;
		TwitterAndroidManager.postSucceededEvent += twitterPost;
		TwitterAndroidManager.postFailedEvent += twitterPostFailed;
		FacebookAndroidManager.loginSucceededEvent += facebookLogin;
		FacebookAndroidManager.loginFailedEvent += facebookLoginFailed;
		FacebookAndroidManager.postSucceededEvent += facebookPost;
		FacebookAndroidManager.postFailedEvent += facebookPostFailed;

		if(menuMode)
		{
			// Only the menu shows the tweet text up front; in game mode twitterCopy is left
			// untouched.
			twitterCopy.Text = CopyScript.Instance.GetTwitter.optionsTweet;
		}
	}

	void OnDestroy()
	{
		TwitterAndroidManager.loginSucceededEvent -= twitterLogin;
		TwitterAndroidManager.loginFailedEvent -= twitterLoginFailed;
		TwitterAndroidManager.postSucceededEvent -= twitterPost;
		TwitterAndroidManager.postFailedEvent -= twitterPostFailed;
		FacebookAndroidManager.loginSucceededEvent -= facebookLogin;
		FacebookAndroidManager.loginFailedEvent -= facebookLoginFailed;
		FacebookAndroidManager.postSucceededEvent -= facebookPost;
		FacebookAndroidManager.postFailedEvent -= facebookPostFailed;
	}


	void twitterLogin()
	{
		// Unlike facebookLogin, this posts on every login success, with no pending flag checked.
		ShareTwitter();
	}


	void twoFieldPromptTextEntered( string userName, string password )
	{
		TwitterBinding.login( userName, password );
	}


	void twitterLoginFailed( string error )
	{
		// Concatenating with an empty string turns a null error into an empty message instead of
		// passing null on.
		AlertManager.ShowAlert("Login Failed", "" + error, "Ok");
	}


	void twitterPost()
	{
		AlertManager.ShowAlert("Twitter", "Posting Successful", "Ok");
		// The tweet achievement is reported only after the post is confirmed, whereas the Facebook
		// one is reported as soon as the dialog opens.
		ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDTwitterPost);
		loadingPanel.Dismiss();
	}


	void twitterPostFailed( string error )
	{
		AlertManager.ShowAlert("Posting Failed", "" + error, "Ok");
		loadingPanel.Dismiss();
	}

	void facebookLogin()
	{
		if(mustPostFacebook)
		{
			ShareFacebook();
			mustPostFacebook = false;
		}
	}

	
	void facebookLoginFailed( string error )
	{
		AlertManager.ShowAlert("Login Failed", error, "Ok");
	}

	
	void facebookPost()
	{
		AlertManager.ShowAlert("Facebook", "Posting Successful", "Ok");
	}
	
	
	void facebookPostFailed( string error )
	{
		AlertManager.ShowAlert("Posting failed", error, "Ok");
	}

	public void ShareFacebook()
	{
		if(!FacebookBinding.isLoggedIn())
		{
			mustPostFacebook = true;
			FacebookBinding.login();
			return;
		}

		if(menuMode)
		{
			FacebookBinding.showPostMessageDialogWithOptions("http://bit.ly/TP-3D", CopyScript.Instance.GetFacebook.optionsTitle, "http://scores.example/images/trafficpanic3d/trafficpanic3d_icon_facebook_75.png", CopyScript.Instance.GetFacebook.optionsPost);
			FlurryController.ReportPieChartEvent("Menu Sharing", "Share Pressed", "Facebook");
		}
		else if(gm.betterScore)
		{
			// For example, a best of 1234567 formats with N0 as 1,234,567 under an English
			// culture; the digit grouping follows the current culture.
			var bestString = gm. best.ToString("N0");
			FacebookBinding.showPostMessageDialogWithOptions("http://bit.ly/TP-3D", CopyScript.Instance.GetFacebook.pointHiScoreTitle1 + bestString + CopyScript.Instance.GetFacebook.pointHiScoreTitle2,  "http://scores.example/images/trafficpanic3d/trafficpanic3d_icon_facebook_75.png", CopyScript.Instance.GetFacebook.pointHiScore);
			FlurryController.ReportPieChartEvent("Game Sharing", "Share Pressed", "Facebook");
		}
		else
		{	
			// Damage is shown as money, so a bestDamage of 98000 becomes $98,000 under an English
			// culture.
			var bestString = "$"+gm.bestDamage.ToString("N0");
			FacebookBinding.showPostMessageDialogWithOptions("http://bit.ly/TP-3D", CopyScript.Instance.GetFacebook.damageHiScoreTitle1 + bestString + CopyScript.Instance.GetFacebook.damageHiScoreTitle2,  "http://scores.example/images/trafficpanic3d/trafficpanic3d_icon_facebook_75.png", CopyScript.Instance.GetFacebook.damageHiScore);
			FlurryController.ReportPieChartEvent("Game Sharing", "Share Pressed", "Facebook");
		}
		ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDFacebookPost);
	}

	public void ShareTwitter()
	{	
		// login check should always come first. If we aren't logged in it will show the login dialog and post the message after
		// the user logs in successfully
		if( !TwitterAndroid.isLoggedIn() )
		{
			mustPostTwitter = true;
			TwitterAndroid.showLoginDialog();
			return;
		}

		if(menuMode)
		{
			FlurryController.ReportPieChartEvent("Menu Sharing", "Share Pressed", "Twitter");
			TwitterAndroid.postUpdate(CopyScript.Instance.GetTwitter.optionsTweet);
		}
		else if(gm.betterScore)
		{
			var bestString = gm.best.ToString("N0");
			FlurryController.ReportPieChartEvent("Game Sharing", "Share Pressed", "Twitter");
			TwitterAndroid.postUpdate(CopyScript.Instance.GetTwitter.pointHiScore1 + bestString + CopyScript.Instance.GetTwitter.pointHiScore2);
		}
		else
		{
			FlurryController.ReportPieChartEvent("Game Sharing", "Share Pressed", "Twitter");
			var bestString = "$"+gm.bestDamage.ToString("N0");
			TwitterAndroid.postUpdate(CopyScript.Instance.GetTwitter.damageHiScore1 + bestString + CopyScript.Instance.GetTwitter.damageHiScore2);
		}
		// Shown after the post request and dismissed by twitterPost or twitterPostFailed; the
		// login path returns earlier and shows no panel.
		loadingPanel.BringIn();
	}



	public void TwitterLogout()
	{
		TwitterAndroid.logout();
	}

}
