/*
 * Each test runs the game from the start command on a typed script and follows it from loading
 * through the menu into a round and back. The checks cover scoring, game over, the traffic jam,
 * pause and retry, the first-round tutorial and screen layouts. Each run gets its saved
 * preferences from JSON, and a seed where the outcome of a tap must be repeatable. The tests read
 * the ordered output and the preferences saved at exit.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	/// <summary>The jobs of the start: from the device's start through the menu and a round, each run
	/// from the start command on typed input.</summary>
	public class StartJobs
	{
		/// <summary>
		/// Marking the first start as done skips the tutorial that TheFirstRoundWaitsForTheTutorial
		/// relies on.
		/// </summary>
		const string Played = "{\"FirstTime\": 1}";

		[Fact]
		public void TheAppStartsThroughLoadingIntoTheMenu()
		{
			// A run that only quits, with no saved preferences, still writes the first-start
			// values checked below.
			Host.Run run = Host.Play("quit");

			run.InOrder("[scene] Loading", "[analytics] session started", "signed in as Player", "[scene] Menu", "[panel] Start");
			Assert.Equal("1", run.Saved("FirstTime"));
			Assert.Equal("6", run.Saved("Version"));
			Assert.Equal("3", run.Saved("showCanAffordCount"));
			Assert.Equal("20", run.Saved("showIAPCount"));
			Assert.Equal("1", run.Saved("MenuVisits"));
		}

		[Fact]
		public void TheMenuPanelsComeInAndGoBack()
		{
			// Starting at three menu visits makes this the fourth, so an interstitial opens before
			// the Start panel.
			Host.Run run = Host.Play("press Start; press Options; press Twitter; press Back; press Back; press Shop; press City; press Get Credits; press Back; "
				+ "press Leaderboards; press Back; press Achievements; press Back",
				"{\"CurrencyManager_Currency\": 12345, \"MenuVisits\": 3, \"FirstTime\": 1}");

			run.InOrder("[ad] interstitial shown", "[text] Credits Banner: 12,345",
				"> press Start", "[panel] Menu", "[ad] banner created",
				"> press Options", "[panel] Options", "> press Twitter", "[panel] Twitter", "> press Back", "[panel] Options", "> press Back", "[panel] Menu",
				"> press Shop", "[panel] Vehicles", "[text] Taxi Price: 2,500 CREDITS", "> press City", "[panel] City", "> press Get Credits", "[panel] Credits",
				"> press Back", "[panel] Menu", "> press Leaderboards", "[panel] Leaderboards", "> press Back", "[panel] Menu",
				"> press Achievements", "[panel] Achievements", "> press Back", "[panel] Menu");
		}

		[Fact]
		public void ARoundScoresTheVehiclesTheLightsLetAcross()
		{
			// Seed 12 with taps at four and six seconds scores 212, which the HUD pads to six
			// digits.
			Host.Run run = Host.Play("press Start; press Play; wait 4; show; tap; wait 2; tap; wait 2; show", Played, "--seed", "12");

			run.InOrder("> press Play", "[panel] Loading", "[scene] Game", "Lane 1 (player) 1 stopping, Lane 2 (player) 2 stopping, Lane 3 1 going",
				"> tap", "[sound] lightsStopClick", "[sound] accelerationSoundCar", "> tap", "[sound] lightsGoClick", "[sound] skid", "Traffic Lights: Stop");
			Assert.Matches(@"\[text\] Lane Score [12]: \d+", run.Output);
			Assert.Contains("Score: 000212", run.After("> show"));
			Assert.Contains("round: playing, score 212", run.Output);
		}

		[Fact]
		public void GameOverAddsTheCreditsKeepsTheBestAndShowsTheRecord()
		{
			// The credits earned are the square root of the damage, divided by ten, rounded down,
			// then multiplied by ten. For example, 1,330 damage gives √1330 ≈ 36.47, then 3, then
			// 30. The score of 0 leaves the best of 1,500 standing, while the damage becomes a new
			// record.
			Host.Run run = Host.Play("press Start; press Play; wait 1; tap; wait 5; tap; press Continue; show",
				"{\"FirstTime\": 1, \"best\": 1500, \"CurrencyManager_Currency\": 100}", "--seed", "1");

			int damage = int.Parse(Regex.Match(run.Output, @"\[text\] Final Damage: \$([\d,]+)").Groups[1].Value.Replace(",", ""));
			int earned = int.Parse(Regex.Match(run.Output, @"\[text\] Credits Earned: (\d+)").Groups[1].Value);
			Assert.Equal((int)(System.Math.Sqrt(damage) / 10) * 10, earned);
			run.InOrder("> tap", "[openfeint] achievement unlocked: 1393022", "[openfeint] score 0 submitted to board 996786",
				"[openfeint] score " + damage + " submitted to board 996776", "[text] Cash: " + (100 + earned),
				"[text] Notification Text: Oops, you caused your first crash!", "> press Continue", "[text] Final Score: 0");
			string screen = run.After("> show");
			Assert.Contains("Game Over Title [Crashed]", screen);
			Assert.Contains("New Damage Record [Record]", screen);
			Assert.DoesNotContain("New Score Record", screen);
			Assert.Equal("1500", run.Saved("best"));
			Assert.Equal(damage.ToString(), run.Saved("bestDamage"));
			Assert.Equal((100 + earned).ToString(), run.Saved("CurrencyManager_Currency"));
			Assert.Equal("1", run.Saved("FirstCrash"));
		}

		[Fact]
		public void ATrafficJamEndsTheRoundShowsItsTitleAndShopLeadsToTheVehicleShop()
		{
			// With no tap for forty seconds the traffic backs up and the round ends in a jam. Shop
			// on the game-over screen then loads the menu at the vehicle shop.
			Host.Run run = Host.Play("press Start; press Play; wait 40; show; tap; press Continue; show; press Shop; wait 1", Played);

			Assert.Contains("round: over, traffic jam", run.Output);
			Assert.Contains("[text] Continue Text: TAP TO CONTINUE", run.Output);

			run.InOrder("[text] Notification Text: If the traffic takes too long to get across, you get a traffic jam.",
				"> press Continue", "Game Over Title [Traffic Jam]", "> press Shop", "[scene] Menu", "[panel] Vehicles");
			Assert.Equal("1", run.Saved("FirstJam"));
		}

		[Fact]
		public void PauseResumeRetryMenuAndTheBackKey()
		{
			// Retry and Play both pass through the loading panel, whose bar advances over the
			// half-second waits. Back during a round loads the menu.
			Host.Run run = Host.Play("press Start; press Play; wait 1; press Pause; show; press Resume; show; press Pause; press Retry; show; wait 0.5; show; wait 0.5; press Pause; press Menu; wait 1; "
				+ "press Play; show; wait 1; back; wait 1", Played);

			run.InOrder("> press Pause", "panels: HUD, Pause", "time x0", "> press Resume", "time x1",
				"> press Retry", "[panel] Loading", "Loading Bar [Bar 1]", "> wait 0.5", "scene: Game", "Loading Bar [Bar 3]", "[scene] Game",
				"> press Menu", "[scene] Menu", "[panel] Menu", "> press Play", "Loading Bar [Bar 1]", "[scene] Game", "> back", "[panel] Loading", "[scene] Menu");
		}

		[Fact]
		public void TheFirstRoundWaitsForTheTutorial()
		{
			// With no saved preferences this is the first round. It stays frozen at time x0 until
			// both tutorial pages are dismissed, and the first tap then clears the tip panel.
			Host.Run run = Host.Play("press Start; press Play; wait 2; show; press Next; press Start; show; tap; show");

			run.InOrder("[text] Notification Text: Keep the traffic flowing", "round: playing, score 0, damage $0, time x0",
				"> press Next", "[text] Notification Text: Tap the screen to change the lights.", "> press Start", "[panel] Traffic Tip",
				"panels: HUD, Traffic Tip", "time x1", "> tap", "panels: HUD\n", "Traffic Lights: Go");
		}

		[Fact]
		public void TheScreensFitAPhoneAndATablet()
		{
			// The same script runs at a phone and a tablet resolution. On the phone the UI camera
			// size of 320 is half the 640 height, and the HUD edges at ±480 are half the 960
			// width.
			string phone = Host.Play("press Start; show; press Play; wait 1; show", Played, "--screen", "960x640").Output;
			string tablet = Host.Play("press Start; show; press Play; wait 1; show", Played, "--screen", "2048x1536").Output;

			Assert.Contains("layout: screen 960x640 phone", phone);
			Assert.Contains("UI Camera size 320, Background 1344x896", phone);
			Assert.Contains("HUD left -480 right 480", phone);
			Assert.Contains("layout: screen 2048x1536 tablet", tablet);
			Assert.Contains("UI Camera size 360, Background 2048x1536", tablet);
			Assert.Contains("NAD Cover scale 0.5", tablet);
			Assert.Contains("HUD left -426.67 right 426.67", tablet);
		}
	}
}
