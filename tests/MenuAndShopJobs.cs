/*
 * Each test drives the game the way a player would, through menus, the shop, paid items, sound,
 * the Back key and orientation. Host.Play (or Host.Start with a named host) runs a
 * semicolon-separated script of player actions against a JSON of saved preferences. The test then
 * checks the printed lines in order with InOrder and reads stored values back with Saved. Every
 * run starts from its own preferences, so the JSON alone decides credits, counters and flags.
 * Where several runs share one script, only the seed argument differs, and it decides which
 * notification each run meets.
 */
using Xunit;

namespace Tests
{
	/// <summary>Notifications, the shop, paid items, sound, the Back key in the menu and orientation, as
	/// a player uses them from the start command.</summary>
	public class MenuAndShopJobs
	{
		/// <summary>Counters that run down on the second round after the start, and credits for the Taxi.</summary>
		const string Offers = "{\"FirstTime\": 1, \"showCanAffordCount\": 2, \"showIAPCount\": 2, \"CurrencyManager_Currency\": 3000}";
		/// <summary>
		/// Retrying from the pause screen starts a second round without going back to the menu.
		/// Offers sets its counters so that the notifications below show up in that round.
		/// </summary>
		const string SecondRound = "press Start; press Play; wait 1; press Pause; press Retry; wait 1; ";

		[Fact]
		public void NotificationsOfferWhatThePlayerCanHaveAndFreezeTheRound()
		{
			// With 3,000 credits and a 2,500-credit Taxi the player can afford the offer, so
			// buying it leaves 3,000 − 2,500 = 500, which is the "Cash: 500" checked below.
			Host.Run taxi = Host.Play(SecondRound + "show; press Buy; alert Buy", Offers, "--seed", "2");
			Host.Run unlockAll = Host.Play(SecondRound + "press Unlock; wait 1; alert Ok; press Skip; show", Offers, "--seed", "27");
			Host.Run insurance = Host.Play(SecondRound + "press Buy; wait 1", Offers, "--seed", "67");
			Host.Run like = Host.Play(SecondRound + "press Like; show", Offers, "--seed", "7");

			// "time x0" shows that the round stays frozen while a notification is up. It comes
			// before any button is pressed.
			taxi.InOrder("[text] Notification Price: ONLY 2,500 CREDITS", "buttons: Main Button, Traffic Lights, Pause, Buy, Skip", "time x0",
				"> press Buy", "[alert] Buy Taxi | Would you like to unlock the Taxi for 2,500 credits? You currently have 3,000 credits. | Cancel / Buy",
				"> alert Buy", "[openfeint] achievement unlocked: 1384632", "[scene] Game", "[text] Cash: 500");
			// The saved string has one character per shop vehicle, and the Taxi is at position 0,
			// so only the first character turns to 1.
			Assert.Equal("100000000", taxi.Saved("UnlockedVehicles"));
			// Without a paid answer from billing, the unlock-all offer ends in "Purchase failed".
			// Pressing Skip is what sets time back to x1.
			unlockAll.InOrder("Unlock every vehicle and building", "> press Unlock", "[billing] purchase", ".unlockall",
				"[alert] Purchase failed", "> press Skip", "time x1");
			insurance.InOrder("Only with the Insurance Fraud power-up.", "> press Buy", "[billing] purchase", ".insurance",
				"[alert] Purchase failed");
			// The Like offer adds 10,000 credits to the seeded 3,000, giving the 13,000 shown on
			// the HUD. It also sets a saved flag, checked below.
			like.InOrder("Like us on Facebook for 10,000 FREE credits.", "> press Like", "[openfeint] achievement unlocked: 1393152",
				"Like us on facebook! | http://www.facebook.com/", "[text] Cash: 13,000", "time x1");
			Assert.Equal("1", like.Saved("DoneLikeAlready"));
		}

		[Fact]
		public void TheShopSellsForCreditsAndSwitchesItemsInAndOutOfPlay()
		{
			// The first Taxi press opens the buy alert, and Cancel plays the Fail sound. Of the
			// next two presses, the second lands while the alert is still open, so it opens no
			// second alert. After buying, each further Taxi press toggles the Taxi in or out of
			// play.
			Host.Run run = Host.Play("press Start; press Shop; press Taxi; alert Cancel; press Taxi; press Taxi; alert Buy; wait 0.1; show; press Taxi; wait 0.1; show; "
				+ "press Tank; alert Next; wait 1; alert Ok; press Left; press Left; show; press Right; show; press City",
				"{\"FirstTime\": 1, \"CurrencyManager_Currency\": 6000}");

			// Buying the Taxi from 6,000 credits leaves 3,500. The Tank at 250,000 is out of
			// reach, so its alert points to billing instead, which answers unpaid here. At list
			// index 0 the Left button is hidden, and one Right press moves to index 1.
			run.InOrder("[text] Taxi Price: 2,500 CREDITS", "[text] Tank Price: 250,000 CREDITS", "[text] Everything Price: 750,000 CREDITS",
				"> alert Cancel", "[sound] Fail", "> press Taxi", "> press Taxi", "the alert 'Buy Taxi' is open: Cancel / Buy", "> alert Buy", "[sound] Success", "[openfeint] achievement unlocked: 1384632",
				"[text] Credits Banner: 3,500", "Taxi Selection [In Play]", "> press Taxi", "Taxi Selection [Not In Play]",
				"> press Tank", "[alert] Not enough Credits | You need more Credits to unlock the Tank!", "> alert Next",
				"[billing] purchase", ".unlockall", "[alert] Purchase failed",
				"Left (hidden), Right", "list: Vehicle List at 0 Taxi", "> press Right", "Left, Right", "list: Vehicle List at 1 Trailer",
				"> press City", "[text] Firework Factory Price: 100,000 CREDITS", "[text] Demolition Site Price: 250,000 CREDITS");
			// The saved credits equal the banner's 3,500, so the purchase is stored as well as
			// shown.
			Assert.Equal("3500", run.Saved("CurrencyManager_Currency"));
			// The Taxi was switched out of play last, so no vehicle is selected even though the
			// Taxi stays unlocked.
			Assert.Equal("000000000", run.Saved("SelectedVehicles"));
		}

		[Fact]
		public void PaidItemsGoToBillingWhichAnswersUnpaid()
		{
			// The default host's billing answers every purchase as not paid. Both paid items
			// therefore end in the failure alert, and Restore Transactions still reports success
			// with nothing found.
			Host.Run run = Host.Play("press Start; show; press Unlock All; alert Next; wait 1; alert Ok; press Insurance Fraud; alert Next; wait 1; alert Ok; "
				+ "press Options; press Restore Transactions; wait 1", "{\"FirstTime\": 1}");

			run.InOrder("Unlock Price: TAP FOR INFO", "Insurance Tick [Unticked]", "Insurance Price: TAP FOR INFO",
				"[alert] Unlock All | Would you like to unlock every vehicle and building in the game?", "> alert Next",
				"[billing] purchase", ".unlockall", "[alert] Purchase failed | Unsuccessful purchase : not paid | Ok",
				"[alert] Insurance Fraud | Double your score", "[billing] purchase", ".insurance", "[alert] Purchase failed",
				"> press Restore Transactions", "[billing] restore: no purchases found", "[alert] Success | Purchased items have been successfully restored.");
			// A failed Unlock All purchase never writes its key at all. Insurance Fraud, by
			// contrast, is stored as 0.
			Assert.Null(run.Saved("UnlockAll"));
			Assert.Equal("0", run.Saved("InsuranceFraud"));
		}

		[Fact]
		public void PaidItemsBoughtUnlockEverythingAndTakeTheAdsAway()
		{
			// PaidHost.dll runs the same game with billing answering paid. The same button path as
			// the unpaid test therefore reaches the unlocked state.
			Host.Run run = Host.Start("PaidHost.dll", "press Start; press Unlock All; alert Next; wait 1; show; press Insurance Fraud; alert Next; wait 1; "
				+ "press Shop; wait 0.1; show; press Everything; wait 0.1; show; press Back; show", "{\"FirstTime\": 1}");

			// A paid Unlock All unlocks two achievements and destroys the banner. The menu's
			// button list then ends at Insurance Fraud, which the trailing newline pins down. In
			// the shop the Tank comes unlocked and in play, and Everything switches it out.
			run.InOrder("> alert Next", "[billing] purchase", ".unlockall", "[openfeint] achievement unlocked: 1384632",
				"[openfeint] achievement unlocked: 1392882", "[ad] banner destroyed", "buttons: Play, Options, Shop, Leaderboards, Achievements, Insurance Fraud\n",
				"banner: none", "[billing] purchase", ".insurance", "> press Shop",
				"Tank Lock [Unlocked]", "Tank Selection [In Play]", "> press Everything", "Tank Selection [Not In Play]", "> press Back", "Insurance Tick [Ticked]");
			// After a purchase, going back to the menu no longer brings up the ad reminder.
			Assert.DoesNotContain("Ad Reminder", run.After("> press Back"));
			Assert.Equal("1", run.Saved("UnlockAll"));
			// PurchaseMade is stored next to UnlockAll once a paid purchase succeeds.
			Assert.Equal("1", run.Saved("PurchaseMade"));
			Assert.Equal("1", run.Saved("InsuranceFraud"));
		}

		[Fact]
		public void SoundSwitchesOffAndOnAndFollowsFocus()
		{
			// A saved Sound of 1 means muted. Starting unmuted, pressing Sound On stores 1 and
			// relabels the button Sound Off, and the round that follows prints no sound at all.
			Host.Run off = Host.Play("press Start; press Options; press Sound On; buttons; press Back; press Play; wait 1; tap; wait 1", "{\"FirstTime\": 1}");
			// A run that starts muted stays muted after the app loses and regains focus.
			Host.Run kept = Host.Play("press Start; press Play; wait 1; tap; wait 4; show; focus off; focus on; show", "{\"FirstTime\": 1, \"Sound\": 1}");
			// A run that starts from Sound 1 and presses Sound Off stores 0. Losing focus then
			// silences the sound, and regaining focus restores it.
			Host.Run on = Host.Play("press Start; press Options; buttons; press Sound Off; focus off; show; focus on; show", "{\"FirstTime\": 1, \"Sound\": 1}");

			off.InOrder("> press Sound On", "buttons: Sound Off,", "> tap");
			Assert.DoesNotContain("[sound]", off.Output);
			Assert.Equal("1", off.Saved("Sound"));
			kept.InOrder("> tap", "sound off", "> focus on", "sound off");
			Assert.DoesNotContain("[sound]", kept.Output);
			on.InOrder("buttons: Sound Off,", "> press Sound Off", "> focus off", "sound off", "> focus on", "sound on");
			Assert.Equal("0", on.Saved("Sound"));
		}

		[Fact]
		public void TheBackKeyInTheMenuGoesBackOrAsksToQuit()
		{
			// Back in Options returns to the Menu panel, and Back in the Menu asks whether to
			// quit. No keeps the menu, while Yes ends the run, so the final show is never echoed.
			Host.Run run = Host.Play("press Start; press Options; back; back; alert No; show; back; alert Yes; show", "{\"FirstTime\": 1}");

			run.InOrder("[panel] Options", "> back", "[panel] Menu", "> back", "Are you sure you want to quit? | No / Yes",
				"> alert No", "panels: Menu", "> back", "> alert Yes");
			Assert.DoesNotContain("> show", run.After("> alert Yes"));
			// Going to Options and back does not count as another menu visit. Only the start is
			// counted.
			Assert.Equal("1", run.Saved("MenuVisits"));
		}

		[Fact]
		public void TurningTheDeviceToALandscapeSideTurnsTheScreen()
		{
			// Only the two landscape sides turn the screen. Portrait and FaceUp leave the last
			// landscape orientation in place.
			Host.Run run = Host.Play("orient LandscapeRight; orient Portrait; orient FaceUp; orient LandscapeLeft");

			run.InOrder("> orient LandscapeRight", "[screen] orientation LandscapeRight", "> orient Portrait", "> orient FaceUp", "> orient LandscapeLeft",
				"[screen] orientation LandscapeLeft");
			Assert.DoesNotContain("orientation Portrait", run.Output);
		}
	}
}
