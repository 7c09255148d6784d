/*
 * Each test runs the game from the start command with a typed script and checks the social
 * features in the printed output. These cover achievements, leaderboards, the two social sign-ins
 * and posts, mail and ad behaviour. The network on and network off steps switch the connection
 * mid-run, so each test can reach both the success and the offline path of the same button in one
 * run.
 */
using Xunit;

namespace Tests
{
	/// <summary>Achievements, leaderboards, sharing, mail and ads, from the menu and the round, run from
	/// the start command.</summary>
	public class SocialJobs
	{
		/// <summary>
		/// The saved flag here is enough to skip the first-start tutorial.
		/// </summary>
		const string Played = "{\"FirstTime\": 1}";

		[Fact]
		public void AchievementsAreReportedAndListed()
		{
			// Buying the Taxi unlocks an achievement, which the Achievements panel then lists.
			// With the network off, the dashboard button shows the Not Connected alert, and once
			// the network is back the same press opens the dashboard.
			Host.Run run = Host.Play("press Start; press Shop; press Taxi; alert Buy; press Back; press Achievements; wait 0.5; show; network off; "
				+ "press OpenFeint; alert Okay; network on; press OpenFeint", "{\"FirstTime\": 1, \"CurrencyManager_Currency\": 3000}");

			run.InOrder("> alert Buy", "[openfeint] achievement unlocked: 1384632", "> press Achievements", "[panel] Achievements",
				"[text] Title: Achievement 1384632", "[text] Description: Unlocked", "> press OpenFeint",
				"[alert] Not Connected | Connect to the internet to retrieve leaderboard information. | Okay", "> press OpenFeint",
				"[openfeint] achievements dashboard");
			// The unlocked achievement keeps its own icon, not the locked one.
			Assert.Contains("Icon [Achievement]", run.After("> show"));
			// The check covers the whole output, so at no point does the locked icon appear.
			Assert.DoesNotContain("Icon [LOCKED]", run.Output);
		}

		[Fact]
		public void TheLeaderboardsShowTheRoundsScoresOnEitherBoard()
		{
			// With seed 12 the round scores 212 and then ends. Both boards get a submission: 212
			// on one, and 0 damage on the other. The Toggle switches the panel to the damage
			// board, which shows $0.
			Host.Run run = Host.Play("press Start; press Play; wait 4; tap; wait 2; tap; wait 30; tap; wait 1; press Menu; wait 1; press Leaderboards; wait 0.5; "
				+ "press Toggle; wait 0.5; press Dashboard; press OpenFeint", "{\"FirstTime\": 1, \"FirstJam\": 1}", "--seed", "12");

			run.InOrder("[openfeint] score 212 submitted to board 996786", "[openfeint] score 0 submitted to board 996776",
				"> press Leaderboards", "[text] Rank: 1", "[text] Alias: PLAYER", "[text] Score: 212",
				"> press Toggle", "[text] Score: $0", "> press Dashboard", "[openfeint] dashboard", "> press OpenFeint", "[openfeint] leaderboards dashboard");
		}

		[Fact]
		public void TwitterSignsInPostsAndSignsOutAndSharingFailsOffline()
		{
			// The script signs in, posts, fails offline, signs out, fails to sign in offline, then
			// does the same for the other service. Each failure alert is closed with Ok before the
			// next press.
			Host.Run run = Host.Play("press Start; press Options; press Twitter; press Tweet; show; login; wait 1; show; alert Ok; "
				+ "network off; press Tweet; wait 1; show; alert Ok; press Logout; press Tweet; login; wait 0.1; show; alert Ok; network on; press Tweet; "
				+ "press Back; network off; press Facebook; login; wait 0.1; alert Ok; network on; press Facebook; login; wait 1; alert Ok; "
				+ "network off; press Facebook; wait 0.1; alert Ok", Played);

			// A successful post unlocks an achievement and returns to the same panel. Every
			// offline attempt shows its own "no internet connection" alert, whether for posting or
			// for login.
			run.InOrder("> press Tweet", "[twitter] sign-in dialog: waiting for login", "sign-in dialog: Twitter", "> login", "[twitter] signed in",
				"[twitter] posted: It's rush hour, but don't panic!", "[panel] Loading", "[alert] Twitter | Posting Successful | Ok",
				"[openfeint] achievement unlocked: 1393162", "panels: Twitter\n", "> press Tweet", "[panel] Loading",
				"[alert] Posting Failed | no internet connection | Ok", "panels: Twitter\n", "> press Logout", "[twitter] signed out",
				"> login", "[alert] Login Failed | no internet connection | Ok", "panels: Twitter\n", "> network on", "> press Tweet",
				"[twitter] sign-in dialog: waiting for login", "> press Facebook", "> login", "[alert] Login Failed | no internet connection | Ok",
				"> press Facebook", "> login", "[facebook] signed in", "> network off", "> press Facebook",
				"[alert] Posting failed | no internet connection | Ok");
		}

		[Fact]
		public void FacebookSignsInThenPostsWhatWasAsked()
		{
			Host.Run run = Host.Play("press Start; press Options; press Facebook; login; wait 1", Played);

			// Pressing the button before signing in opens the sign-in dialog, and the requested
			// post goes out right after sign-in.
			run.InOrder("> press Facebook", "[facebook] sign-in dialog: waiting for login", "> login", "[facebook] signed in",
				"[facebook] posted: Prepare for rush hour", "[openfeint] achievement unlocked: 1393132",
				"[alert] Facebook | Posting Successful | Ok");
		}

		[Fact]
		public void MailReviewAndMoreGames()
		{
			// Opening the mail composer hides the banner, and closing it shows the banner again.
			// The Email and More Games buttons also unlock achievements.
			Host.Run run = Host.Play("press Start; press Options; press Feedback; show; close; wait 0.1; show; press Email; close; press Review; press More Games", Played);

			run.InOrder("> press Feedback", "[ad] banner hidden", "[mail] to support@studio.example |", "Feedback (iPhone)",
				"mail composer open", "> close", "[mail] closed", "[ad] banner shown", "banner: shown",
				"> press Email", "[openfeint] achievement unlocked: 1393202", "[mail] to ", "[ad] banner hidden", "> close", "[ad] banner shown",
				"> press Review", "- Review | https://market.android.com",
				"> press More Games", "[openfeint] achievement unlocked: 1393222", "[ad] more games page");
		}

		[Fact]
		public void TheBannerFollowsThePanelsAndTheInterstitialComesFromTheFourthVisit()
		{
			// The visits saved before start are 2 and 3, so these runs are the third and fourth.
			// Only the fourth shows the interstitial.
			Host.Run third = Host.Play("press Start; press Options; press Back", "{\"FirstTime\": 1, \"MenuVisits\": 2}");
			Host.Run fourth = Host.Play("quit", "{\"FirstTime\": 1, \"MenuVisits\": 3}");

			// The banner is hidden on the Menu panel and shown on Options.
			third.InOrder("> press Start", "[ad] banner created", "[ad] banner hidden", "> press Options", "[ad] banner shown", "> press Back", "[ad] banner hidden");
			Assert.DoesNotContain("interstitial", third.Output);
			Assert.Equal("3", third.Saved("MenuVisits"));
			Assert.Contains("[ad] interstitial shown", fourth.Output);
		}
	}
}
