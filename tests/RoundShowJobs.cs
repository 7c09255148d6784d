/*
 * Each test plays a round with chosen shop vehicles and city buildings written into the saved
 * selection strings. It then checks what the round shows: crashes, explosions, the crash camera,
 * paid effects and achievement counters. Each seed fixes the run's traffic, so a tap at a given
 * time lands on a known crash. The First helper pulls a number out of the printed output so that
 * two runs can be compared arithmetically.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	/// <summary>The jobs of a round's show: crashes, explosions, the crash camera, shop vehicles, city
	/// buildings, Insurance Fraud and the achievement counters, each run from the start command.</summary>
	public class RoundShowJobs
	{
		/// <summary>
		/// All nine vehicles are unlocked here. The JSON is left open, so each use appends a
		/// nine-character selection string and the closing brace.
		/// </summary>
		const string AllVehicles = "\"UnlockedVehicles\": \"111111111\", \"SelectedVehicles\": ";
		/// <summary>
		/// All four buildings are unlocked and selected, and only the vehicles at positions 2 and 5
		/// are set in play.
		/// </summary>
		const string AllBuildings = "{\"FirstTime\": 1, \"UnlockedBuildings\": \"1111\", \"SelectedBuildings\": \"1111\", "
			+ "\"UnlockedVehicles\": \"001001000\", \"SelectedVehicles\": \"001001000\"}";

		static int First(string output, string pattern)
		{
			// Returns the first capture group as an int with commas stripped, so "$1,330" gives
			// 1330. If nothing matches, the group is empty and int.Parse throws a FormatException.
			return int.Parse(Regex.Match(output, pattern).Groups[1].Value.Replace(",", ""));
		}

		[Fact]
		public void ACrashEndsTheRoundSoundsSmokesSetsOffAlarmsAndBurnsWhileTheDamageGrows()
		{
			// With seed 1, the tap at two seconds causes a crash. The two shows, 0.3 seconds
			// apart, let the test watch the damage figure and the continue text change.
			Host.Run run = Host.Play("press Start; press Play; wait 2; tap; wait 5; show; wait 0.3; show", "{\"FirstTime\": 1}", "--seed", "1");

			run.InOrder("> tap", "[sound] crash", "[text] Damage: $830", "[text] Continue Text: TAP TO CONTINUE", "[sound] alarm",
				"[text] Damage: $1,330", "[text] Damage: $1,370");
			// The alpha of the continue text differs between the two shows, so the text is
			// animating rather than fixed.
			MatchCollection alpha = Regex.Matches(run.Output, @"Continue Text: TAP TO CONTINUE \(alpha ([\d.]+)\)");
			Assert.Equal(2, alpha.Count);
			Assert.NotEqual(alpha[0].Groups[1].Value, alpha[1].Groups[1].Value);
			string screen = run.After("> show");
			Assert.Contains("round: over, crash", screen);
			// Parked cars caught in the crash switch on their indicator lights and take damage.
			Assert.Matches(@"Parked Car \d lights Indicator 1, Indicator 2 damage", screen);
			Assert.Matches(@"Sports Car damage [\d.]+ on fire wrecked", screen);
			Assert.Matches(@"effects: \d Flames, \d Smoke", screen);
		}

		[Fact]
		public void AFuelTankerExplodesShakesTheViewDropsRewardsAndDarkensTheLight()
		{
			// Only the eighth vehicle is selected, and with seed 10 the tap leads to the Fuel
			// Tanker exploding.
			Host.Run run = Host.Play("press Start; press Play; wait 6; tap; wait 10; show; wait 20; show",
				"{\"FirstTime\": 1, " + AllVehicles + "\"000000010\"}", "--seed", "10");

			run.InOrder("[log] Camera shake", "[sound] explosion", "[camera] CamMatrix");
			string screen = run.After("> show");
			// Just after the explosion the round runs in slow motion at 0.15 speed.
			Assert.Contains("time x0.15", screen);
			Assert.Matches(@"Fuel Tanker damage [\d.]+ on fire exploding wrecked", screen);
			// The scene light no longer has this colour during the explosion.
			Assert.DoesNotContain("light RGBA(1.000, 0.960, 0.840, 1.000)", screen);
			Assert.Matches(@"\d Big Explosion, \d Reward Items", screen);
			// Twenty seconds later the big explosion effect is gone.
			Assert.DoesNotContain("Big Explosion", run.After("> wait 20"));
		}

		[Fact]
		public void ShopVehiclesJoinTheTraffic()
		{
			// The three runs select different slices of the shop vehicles. Their seeds bring each
			// group onto the road.
			Host.Run emergency = Host.Play("press Start; press Play; wait 6; show; wait 0.4; show",
				"{\"FirstTime\": 1, " + AllVehicles + "\"000110100\"}", "--seed", "22");
			Host.Run taxis = Host.Play("press Start; press Play; wait 4.8; show; wait 1.2; show; tap; wait 3; show",
				"{\"FirstTime\": 1, " + AllVehicles + "\"111001000\"}", "--seed", "42");
			Host.Run tanks = Host.Play("press Start; press Play; wait 6; tap; wait 12; show",
				"{\"FirstTime\": 1, " + AllVehicles + "\"000000011\"}", "--seed", "8");

			Assert.Contains("[sound] sirenPolice", emergency.Output);
			Assert.Contains("Lane 1 (player) 2 stopping, Lane 2 (player) 2 stopping, Lane 3 1 stopping, Lane 4 1 stopping", emergency.Output);
			Assert.Contains("Police Car lights Red Light", emergency.Output);
			Assert.Contains("Police Car lights Blue Light", emergency.Output);
			taxis.InOrder("[sound] beeeeeeepSound", "Taxi lights Headlight 1, Headlight 2");
			// A "|" prefix is added so that the check matches a vehicle entry in the list, not
			// just any occurrence of the name.
			Assert.Contains("| Trailer Car", taxis.Output);
			// Before the truck delay the paid vehicles come, and no truck or bus.
			string early = Regex.Match(taxis.Output, "vehicles: .*").Value;
			Assert.Contains("| Das Sporta", early);
			// The word boundary keeps a longer name that starts with Truck or Bus from slipping
			// past the check.
			Assert.DoesNotMatch(@"\| (Truck|Bus)\b", early);
			Assert.Contains("vehicles: Parked Italiano | Parked Italiano | Parked Das Sporta | Parked Das Sporta", taxis.Output);
			// The tank picks the Fuel Tanker as its target and fires, and the tanker ends up on
			// fire and exploding.
			tanks.InOrder("[log] Tank targeting Fuel Tanker(Clone)", "[sound] cannon", "Tank lights Muzzle Flash");
			Assert.Matches(@"Fuel Tanker damage [\d.]+ on fire exploding", tanks.Output);
		}

		[Fact]
		public void CityBuildingsTakeTheCrashAndTheCrashCameraTakesTheirViews()
		{
			// Leaving with Back after the crash ends the round, which is when the hit counters
			// checked below are saved.
			Host.Run run = Host.Play("press Start; press Play; wait 7; tap; wait 12; show; back; wait 1", AllBuildings, "--seed", "17");
			Host.Run crane = Host.Play("press Start; press Play; wait 7; tap; wait 12; back; wait 1", AllBuildings, "--seed", "8");
			// With no buildings or shop vehicles saved, the round falls back to the default parked
			// cars and buildings.
			Host.Run plain = Host.Play("press Start; press Play; wait 1; show", "{\"FirstTime\": 1}");

			run.InOrder("[sound] crash", "[camera] CamB", "[camera] CamGas", "[camera] CamFireworks");
			Assert.Contains("camera: CamFireworks, main camera animating, fov 85", run.Output);
			run.InOrder("[openfeint] achievement unlocked: 1393262", "[sound] fireworks",
				"buildings: Firework Factory hit | Pump 1 hit | Pump 2 hit | Car Showroom hit | Crane fallen", "Firework Trail");
			// Four fireworks sounds play before the first show, counted only in the output up to
			// that point.
			Assert.Equal(4, Regex.Matches(run.Output.Substring(0, run.Output.IndexOf("> show")), @"\[sound\] fireworks").Count);
			Assert.Equal("1", run.Saved("ShowroomHit"));
			// Two pumps are hit, matching the buildings line, so the station counter stores 2.
			Assert.Equal("2", run.Saved("StationHit"));
			Assert.Equal("5", run.Saved("VehiclesOnFire"));
			Assert.Equal("1", crane.Saved("CraneHit"));
			Assert.Contains("vehicles: Parked Car 1 | Parked Car 2 | Parked Car 3 | Parked Car 4", plain.Output);
			Assert.Contains("buildings: Default Building 0 | Default Building 1 | Default Building 2 | Default Building 3", plain.Output);
		}

		[Fact]
		public void InsuranceFraudBoughtDoublesPointsAndDamage()
		{
			// Buying Insurance Fraud first needs PaidHost.dll so that the purchase succeeds.
			const string buy = "press Start; press Insurance Fraud; alert Next; wait 1; ";
			Host.Run points = Host.Start("PaidHost.dll", buy + "show; press Play; wait 4; tap; wait 2; tap; wait 2; show", "{\"FirstTime\": 1}", "--seed", "12");
			Host.Run damage = Host.Start("PaidHost.dll", buy + "press Play; wait 2; tap; wait 5", "{\"FirstTime\": 1}", "--seed", "1");
			Host.Run plain = Host.Play("press Start; press Play; wait 2; tap; wait 5", "{\"FirstTime\": 1}", "--seed", "1");

			points.InOrder("[billing] purchase", ".insurance", "Insurance Tick [Ticked]", "round: playing, score 424");
			Assert.Equal("1", points.Saved("InsuranceFraud"));
			// The damage run and the plain run use the same seed and script, so only the insurance
			// differs between them. The ±20 allows for small drift: a plain 830 must give between
			// 1,640 and 1,680.
			int doubled = First(damage.Output, @"\[text\] Damage: \$([\d,]+)");
			int single = First(plain.Output, @"\[text\] Damage: \$([\d,]+)");
			Assert.InRange(doubled, 2 * single - 20, 2 * single + 20);
		}

		[Fact]
		public void AchievementCountersAreSavedAndReportedWhenTheRoundIsLeft()
		{
			// Each counter is seeded just below a point where it would change. Leaving the round
			// adds 2 fires (99 → 101), 1 game over (499 → 500) and 1 no-stop (7 → 8). Two
			// achievements are reported before the menu scene loads.
			Host.Run run = Host.Play("press Start; press Play; wait 2; tap; wait 5; back; wait 1",
				"{\"FirstTime\": 1, \"VehiclesOnFire\": 99, \"GameOvers\": 499, \"TotalNoStop\": 7}", "--seed", "1");

			run.InOrder("> back", "[openfeint] achievement unlocked: 1393242", "[openfeint] achievement unlocked: 1393392", "[scene] Menu");
			Assert.Equal("101", run.Saved("VehiclesOnFire"));
			Assert.Equal("500", run.Saved("GameOvers"));
			Assert.Equal("8", run.Saved("TotalNoStop"));
		}
	}
}
