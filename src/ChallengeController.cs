/*
 * Opens the OpenFeint leaderboard or achievement screens. When offline, both methods show an
 * alert. Otherwise they log an analytics event, then open the dashboard for a user who is not
 * logged in, or the requested screen for one who is. They rely on Start having created the shared
 * facade.
 */
using UnityEngine;

public class ChallengeController : MonoBehaviour {
	
	private static OpenFeintFacade openFeint = null;
	
	
	public void OpenLeaderboards()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			AlertManager.ShowAlert("Not Connected", "Connect to the internet to retrieve leaderboard information.", "Okay");
		}
		else
		{
			FlurryController.ReportSingleEvent("Leaderboards Pressed");
			if(openFeint.isUserLoggedIn() == false)
			{
				openFeint.OpenDashboard();
			}
			else
			{
				openFeint.LaunchLeaderboards();
			}
		}
	}
	public void OpenAchievements()
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			AlertManager.ShowAlert("Not Connected", "Connect to the internet to retrieve leaderboard information.", "Okay");
		}
		else
		{
			FlurryController.ReportSingleEvent("Achievements Pressed");
			if(openFeint.isUserLoggedIn() == false)
			{
				openFeint.OpenDashboard();
			}
			else
			{
				openFeint.LaunchAchievements();
			}
		}
	}
	
	/// <summary>
	/// Each Start replaces the static facade shared by every instance of this component.
	/// </summary>
	void Start () {
		
		openFeint = new OpenFeintFacade();
	}
	
	void OnDestroy()
	{
	}
}
