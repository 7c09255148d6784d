/*
 * Holds the fixed strings for the feedback mail, the review prompt, the share email, Twitter and
 * Facebook posts, and leaderboard and achievement status messages, with one struct per use. The
 * private constructor fills every field once, and the Get properties hand them out.
 */
using UnityEngine;

using DallaVo;

public sealed class CopyScript : SingletonBase<CopyScript>
{
	public struct Feedback
	{
		public string mailAddress;
		public string subject;
		public string body;
	}
	
	public struct Review
	{
		public string title;
		public string message;
		public string yes;
		public string no;
	}
	
	public struct ShareEmail
	{
		public string mailAddress;
		public string subject;
		public string body;
	}
	
	/// <summary>
	/// Fields ending in 1 and 2 form pairs: the first part ends with a space and the second starts
	/// with one. They read as the text before and after a score placed between them.
	/// </summary>
	public struct ShareTwitter
	{
		public string loginTitle;
		public string loginMessage;
		public string loginUsername;
		public string loginPassword;
		public string optionsTweet;
		public string damageHiScore1;
		public string damageHiScore2;
		public string pointHiScore1;
		public string pointHiScore2;
	}
	
	/// <summary>
	/// The Title1 and Title2 fields pair up the same way as in the Twitter struct. damageHiScore
	/// and pointHiScore hold the longer body text, which is identical to optionsPost.
	/// </summary>
	public struct ShareFacebook
	{
		public string optionsTitle;
		public string optionsPost;
		public string damageHiScoreTitle1;
		public string damageHiScoreTitle2;
		public string damageHiScore;
		public string pointHiScoreTitle1;
		public string pointHiScoreTitle2;
		public string pointHiScore;
	}
	
	/// <summary>
	/// Status text for each stage of fetching scores: in progress, network failure, login failure
	/// and an empty result.
	/// </summary>
	public struct Leaderboard
	{
		public string retrieving;
		public string failedToRetrieve;
		public string failedToLogin;
		public string noScoresFound;
	}
	
	/// <summary>
	/// Mirrors Leaderboard for achievements; failedToLogin carries the same text in both.
	/// </summary>
	public struct Achievements
	{
		public string retrieving;
		public string failedToRetrieve;
		public string failedToLogin;
		public string noAchievementsFound;
	}
	
	/// <summary>
	/// The structs are value types, so each Get property returns a copy, and changing a field on
	/// the returned value leaves the stored text unchanged.
	/// </summary>
	private Feedback feedback;
	private Review review;
	private ShareEmail email;
	private ShareTwitter twitter;
	private ShareFacebook facebook;
	private Leaderboard leaderboard;
	private Achievements achievements;
	
	/// <summary>
	/// Every field of every struct is assigned here. new on a struct leaves string fields null, so
	/// a field added to a struct must also be set here, or readers get null.
	/// </summary>
	private CopyScript()
	{
		feedback = new Feedback();
		feedback.mailAddress = "support@studio.example";
		feedback.subject = "Traffic Panic 3D Feedback (iPhone)";
		// Each \n\n pair is a paragraph break in the mail body.
		feedback.body = "Thanks for playing! If you've got any nice things to say, we'd love to hear your comments.\n\nOr, if there's a problem, we're really sorry, but please let us know and we'll try and sort it.";
		
		review = new Review();
		review.title = "Submit review";
		review.message = "Would you like to review Traffic Panic 3D? We'd love it if you did!";
		review.yes = "Yes";
		review.no = "No";
			
		email = new ShareEmail();
		email.mailAddress = string.Empty;
		email.subject = "Play Traffic Panic 3D for iPhone/iPad!";
		// The body uses \n for line breaks; mailAddress is set to string.Empty rather than left
		// null.
		email.body = "It's rush hour, but don't panic!\n\nTraffic Panic 3D brings you more decision-making destruction. Will you save the traffic or cause epic collisions?\n\nAvailable now on iPhone and iPad:\n\nhttp://www.studio.example/tp3d \n\nLike - http://www.studio.example/like\nFollow - http://www.studio.example/follow\n";
		
		twitter = new ShareTwitter();
		twitter.loginTitle = "Twitter";
		twitter.loginMessage = "Enter your Twitter details to tweet!";
		twitter.loginUsername = "username";
		twitter.loginPassword = "password";
		// optionsTweet is a whole message with no score slot, unlike the pairs that follow.
		twitter.optionsTweet = "It's rush hour, but don't panic! Traffic Panic 3D brings you more decision making destruction for iPhone/iPad! http://www.studio.example/tp3d";
		twitter.damageHiScore1 = "I just caused ";
		twitter.damageHiScore2 = " worth of damage in Traffic Panic 3D! Cause CARNAGE in this awesome iPhone/iPad game - http://www.studio.example/tp3d";
		twitter.pointHiScore1 = "I just scored ";
		twitter.pointHiScore2 = " in Traffic Panic 3D! Can you handle the RUSH HOUR in this awesome iPhone/iPad game? - http://www.studio.example/tp3d";
		
		facebook = new ShareFacebook();
		facebook.optionsTitle = "Prepare for rush hour in Traffic Panic 3D for iPhone/iPad";
		facebook.optionsPost = "Traffic Panic 3D brings you more decision making destruction! Keep the traffic flowing OR crash and cause carnage! How will you play? It's a fun and frantic game suitable for all!";
		facebook.pointHiScoreTitle1 = "I just scored ";
		facebook.pointHiScoreTitle2 = " in Traffic Panic 3D for iPhone/iPad!";
		facebook.pointHiScore = "Traffic Panic 3D brings you more decision making destruction! Keep the traffic flowing OR crash and cause carnage! How will you play? It's a fun and frantic game suitable for all!";
		facebook.damageHiScoreTitle1 = "I just caused ";
		facebook.damageHiScoreTitle2 = " worth of damage in Traffic Panic 3D!";
		facebook.damageHiScore = "Traffic Panic 3D brings you more decision making destruction! Keep the traffic flowing OR crash and cause carnage! How will you play? It's a fun and frantic game suitable for all!";
			
		leaderboard = new Leaderboard();
		leaderboard.retrieving = "LOADING SCORES...";
		leaderboard.failedToRetrieve = "FAILED TO LOAD SCORES, CHECK YOUR INTERNET CONNECTION";
		leaderboard.failedToLogin = "FAILED TO LOGIN TO GAMECENTER, PLEASE CHECK YOUR DETAILS";
		leaderboard.noScoresFound = "NO SCORES COULD BE FOUND, PLEASE TRY AGAIN LATER.";
		
		achievements = new Achievements();
		achievements.retrieving = "LOADING ACHIEVEMENTS...";
		achievements.failedToRetrieve = "FAILED TO LOAD ACHIEVEMENTS, CHECK YOUR INTERNET CONNECTION";
		achievements.failedToLogin = "FAILED TO LOGIN TO GAMECENTER, PLEASE CHECK YOUR DETAILS";
		achievements.noAchievementsFound = "NO ACHIEVEMENTS COULD BE FOUND, PLEASE TRY AGAIN LATER.";
	}
	
	/// <summary>
	/// Read-only properties with no setters, so the text can only change by editing the
	/// constructor.
	/// </summary>
	public Feedback GetFeedback { get { return feedback; } }
	public Review GetReview { get { return review; } }
	public ShareEmail GetEmail { get { return email; } }
	public ShareTwitter GetTwitter { get { return twitter; } }
	public ShareFacebook GetFacebook { get { return facebook; } }
	public Leaderboard GetLeaderboard { get { return leaderboard; } }
	public Achievements GetAchievements { get { return achievements; } }
}
