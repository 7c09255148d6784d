/*
 * Shows a leaderboard on Android and submits scores to it through a facade over the leaderboard
 * service. Start builds the facade and shows a login prompt. Update polls until the service is
 * initialised and the user is logged in, then calls GetData, which fetches the chosen board as a
 * Java list and raises tableUpdate. The following Update fills up to 20 ScoreItem rows.
 * ToggleCategory switches between the score and damage boards, and the static
 * ReportLeaderBoardScores submits both values.
 */
using UnityEngine;

/// <summary>
/// Holds the rank, name and score text for one row that Update creates in the scroll list.
/// </summary>
public class ScoreItem : MonoBehaviour
{
	public SpriteText rank;
	public SpriteText alias;
	public SpriteText score;
}

public class LeaderboardScript : MonoBehaviour
{
	private const string appName = @"Traffic Panic 3D";
	private const string id = @"YOUR_OPENFEINT_APP_ID";
	private const string key = @"YOUR_OPENFEINT_KEY";
	private const string secret = @"YOUR_OPENFEINT_SECRET";
	
	public GameObject buttonParent;
	public GameObject panelParent;
	public UIScrollList list;
	public GameObject itemObj;
	public SpriteText dialogue; 
	public static readonly string LeaderIDDamage = "com.dallavo.trafficpanic2.damage"; // same as key in leaderboards dictionary
	public static readonly string LeaderIDScore = "com.dallavo.trafficpanic2.score";
	public static readonly string AndroidLeaderIDScore = "996786";
	public static readonly string AndroidLeaderIDDamage = "996776";
	public GameObject openFeintButton;
	private int leaderBoardType = 0;
	private bool tableUpdate = false;
	private string boardName;
	
	/// <summary>
	/// Static so ReportLeaderBoardScores can use it. Each LeaderboardScript's Start makes a new one.
	/// </summary>
	static OpenFeintFacade openFeint = new OpenFeintFacade();
	AndroidJavaObject highscores;
	
	void Awake()
	{
		// Shifts the panel 130 units left along x once, before Start runs.
		panelParent.transform.position = new Vector3(panelParent.transform.position.x - 130, panelParent.transform.position.y, panelParent.transform.position.z);
	}
	
	void Start()
	{
		leaderBoardType = 0;
		openFeint = new OpenFeintFacade();
		Initialise();
	}
	
	void OnDestroy()
	{	
	}
	
	void Initialise()
	{
		buttonParent.SetActiveRecursively(false);
		if(!openFeint.isUserLoggedIn())
			dialogue.Text = "LOG IN TO OPEN FEINT TO RETRIEVE SCORES";
	}
	
	private void GetData(int leaderBoard)
	{
		list.ClearList(true);

		switch(leaderBoard)
		{
		// Values other than 0 and 1 leave boardName unchanged.
		case 0:	boardName = LeaderIDScore; break;
		case 1:	boardName = LeaderIDDamage; break;
		}
		
		if(openFeint.isInitialized() && openFeint.isUserLoggedIn())
			//LOAD STUFF
		{
			dialogue.Text = CopyScript.Instance.GetLeaderboard.retrieving;
			EtceteraAndroid.showProgressDialog("Loading Scores", "Loading the OpenFeint scores...");
			
			// The com.* identifiers only select the board here; fetching and submitting use the
			// numeric Android identifiers.
			if(boardName == LeaderIDDamage)
				highscores  = openFeint.GetHighScoresFromLeaderBoardId(AndroidLeaderIDDamage);
			else if(boardName == LeaderIDScore)
				highscores  = openFeint.GetHighScoresFromLeaderBoardId(AndroidLeaderIDScore);
			
			tableUpdate = true;
			EtceteraAndroid.hideProgressDialog();
		}
	}
	
	public void ToggleCategory()
	{
		// Flips between 0 and 1: |0-1| is 1 and |1-1| is 0.
		leaderBoardType = Mathf.Abs(leaderBoardType - 1);
		GetData (leaderBoardType);
	}
	
	public void OpenDashboard()
	{
		openFeint.OpenDashboard();
	}

	public void GetFriendsData()
	{
	}

	public void GetGlobalData()
	{
	}

	public void GetToday()
	{
	}

	public void GetWeekly()
	{
	}

	public void GetAll()
	{
	}

	void Update()
	{
		// Runs GetData once automatically; later fetches come only from ToggleCategory.
		if(!initialized && openFeint.isInitialized() && openFeint.isUserLoggedIn())
		{
			initialized = true;
			GetData (leaderBoardType);
		}
		
		if(tableUpdate)
		{
			// An empty result keeps the retrieving message, since GetData already cleared the
			// list.
			int length = highscores.Call<int>("size", new object[0]);
			if (length > 0)
			{            
				list.ClearList(true);
				dialogue.Text = string.Empty;
				for(int i = 0; i < Mathf.Min(20, length); i++)
				{
					IUIListObject content = list.CreateItem(itemObj, string.Empty);
					ScoreItem scoreItem = content.gameObject.GetComponent<ScoreItem>();

					AndroidJavaObject highscore = highscores.Call<AndroidJavaObject>("get", new object[] { i });
					scoreItem.rank.Text = (i+1).ToString();
					string name = highscore.Get<AndroidJavaObject>("user").Get<string>("name").ToUpper();
					// Names of 25 or more characters are cut to their first 24.
					if(name.Length < 25)
						scoreItem.alias.Text = name;
					else
						scoreItem.alias.Text = name.Substring(0, 24);
					// Damage scores get a dollar sign prefix.
					if(boardName == LeaderIDDamage)
						scoreItem.score.Text = "$" + highscore.Get<long>("score").ToString();
					else
						scoreItem.score.Text = highscore.Get<long>("score").ToString();
				}
			}

			// Cleared even when no rows came back, so each fetch fills the table at most once.
			tableUpdate = false;
		}
		
	}
	
	bool initialized = false;
	
	//for use in the game manager


	public static void ReportLeaderBoardScores(int score, int damage)
	{
		// Submits nothing unless the facade is initialised and a user is logged in; both values go
		// to their numeric Android boards.
		if(openFeint.isInitialized() && openFeint.isUserLoggedIn())
		{
			openFeint.SubmitScore(AndroidLeaderIDScore, score);
			openFeint.SubmitScore(AndroidLeaderIDDamage, damage);
		}
	}
	
}
