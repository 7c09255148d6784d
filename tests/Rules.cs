/*
 * These tests call the game's classes directly in the test process rather than through the start
 * command. All of them share a single PlayerPrefs file and the game's singletons, and the tests
 * can run in any order. For that reason each assertion is written against the state it finds, such
 * as the starting currency or the current selection, rather than against fixed values.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using DallaVo;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules the jobs rest on, run in this process against a PlayerPrefs file of its own.</summary>
	public class Rules
	{
		static Rules()
		{
			// The static constructor runs before the first test instance is made, so PlayerPrefs
			// sees the path before any read. The GUID gives every test process a fresh file of its
			// own.
			Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid() + ".json"));
		}

		[Fact]
		public void UnlockingABuildingMarksItUnlockedInTheSavedStrings()
		{
			// Unlocking building 2 sets the character at index 2 of the saved string.
			TrafficShopItemHandler.Instance.UnlockBuilding(2);

			Assert.Equal('1', PlayerPrefs.GetString("UnlockedBuildings")[2]);
		}

		[Fact]
		public void UnlockAllUnlocksEveryItemAndItsSwitchSelectsOrClearsThemAll()
		{
			TrafficShopItemHandler shop = TrafficShopItemHandler.Instance;
			// With UnlockAll set, every vehicle reports unlocked, whatever the per-vehicle string
			// says.
			shop.UnlockAll = true;
			for (int i = 0; i < 9; i++)
				Assert.True(shop.IsVehicleUnlocked(i));

			// The toggle flips the selection. The expected strings are read from UnlockAllSelected
			// after the flip, so the check holds whichever state an earlier test left behind.
			shop.ToggleSelectedUnlockAll();
			string vehicles = PlayerPrefs.GetString("SelectedVehicles"), buildings = PlayerPrefs.GetString("SelectedBuildings");
			Assert.Equal(shop.UnlockAllSelected ? "111111111" : "000000000", vehicles);
			Assert.Equal(shop.UnlockAllSelected ? "1111" : "0000", buildings);
			shop.ToggleSelectedUnlockAll();
			Assert.NotEqual(vehicles, PlayerPrefs.GetString("SelectedVehicles"));
		}

		[Fact]
		public void CurrencyIsCappedAndNeverSpentBelowZero()
		{
			// Spending one credit more than the balance is refused, and the removal leaves the
			// balance untouched.
			int before = CurrencyManager.GetCurrency();
			Assert.False(CurrencyManager.CanSpendCurrency(before + 1));
			CurrencyManager.RemoveCurrency(before + 1);
			Assert.Equal(before, CurrencyManager.GetCurrency());

			// The first call fills the balance exactly to the 2,100,000,000 cap, so from 0 it adds
			// the full amount. The extra 1,000 then has no effect, either in memory or in the
			// saved int.
			CurrencyManager.AddCurrency(2100000000 - before);
			CurrencyManager.AddCurrency(1000);
			Assert.Equal(2100000000, CurrencyManager.GetCurrency());
			Assert.Equal(2100000000, PlayerPrefs.GetInt("CurrencyManager_Currency"));
		}

		[Fact]
		public void OnlyTheAchievementCountersThatGrewAreSaved()
		{
			AchievementStorage storage = AchievementStorage.Instance;
			// TankHit grows and CaravanHit shrinks. When ReportAccumulations runs, only the
			// counter that grew is written.
			storage.TankHit = storage.TankHit + 2;
			storage.CaravanHit = storage.CaravanHit - 1;
			storage.ReportAccumulations();

			// Save flushes the preferences to the file, which is then read back as text.
			PlayerPrefs.Save();
			string saved = File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_PATH"));
			Assert.Contains("\"TankHit\": " + storage.TankHit, saved);
			Assert.DoesNotContain("CaravanHit", saved);
		}

		sealed class PublicSingleton : SingletonBase<PublicSingleton>
		{
			public PublicSingleton() { }
		}

		[Fact]
		public void ASingletonWithAPublicConstructorIsRefused()
		{
			// The public constructor is rejected while the singleton's type is being initialised.
			// The resulting TypeLoadException therefore arrives wrapped in a
			// TypeInitializationException.
			var e = Assert.Throws<TypeInitializationException>(() => PublicSingleton.Instance);
			Assert.IsType<TypeLoadException>(e.InnerException);
		}

		[Fact]
		public void TheCrashCameraAimsAtTheWeightedCentreAndWidensForASpreadWreck()
		{
			// The crash camera manager is a shared singleton, so it is given its own rig and then
			// Reset, and its collision list is cleared before the test adds two vehicles.
			CameraController controller = new GameObject("Camera Rig").AddComponent<CameraController>();
			controller.collisionCube = new GameObject("Collision Cube");
			CameraManager cameras = CameraManager.Instance;
			cameras.Controller = controller;
			cameras.Reset();
			cameras.CollisionObjects.Clear();
			VehicleController idle = new GameObject("idle").AddComponent<VehicleController>();
			VehicleController burning = new GameObject("burning").AddComponent<VehicleController>();
			burning.transform.position = new Vector3(12, 0, 0);
			burning.damage = 10;
			burning.isOnFire = true;
			cameras.CollisionObjects.Add(idle.gameObject);
			cameras.CollisionObjects.Add(burning.gameObject);

			cameras.UpdateAverageCollisionLocation();
			// In this setup the idle car weighs 0.25 and the burning one 6. That gives (0 × 0.25 +
			// 12 × 6) / 6.25 = 11.52, and the height is held at 1.
			Assert.Equal(11.52f, controller.collisionCube.transform.position.x, 3);
			Assert.Equal(1f, controller.collisionCube.transform.position.y);
			Assert.False(cameras.IsWideAngle());

			// Spreading the two cars about 100 apart widens the view, but not to the widest
			// setting.
			idle.transform.position = new Vector3(-40, 0, 80);
			burning.transform.position = new Vector3(60, 0, 0);
			cameras.UpdateAverageCollisionLocation();
			Assert.True(cameras.IsWideAngle());
			Assert.False(cameras.IsReallyWide());

			// A tank aiming at a target: the tank weighs 200.25 and its target 150.
			idle.transform.position = new Vector3(10, 0, 0);
			burning.transform.position = new Vector3(12, 0, 0);
			TankVengence tank = idle.gameObject.AddComponent<TankVengence>();
			tank.target = new GameObject("target").transform;
			tank.target.position = new Vector3(100, 0, 0);
			// Reflection sets the private flags so that the tank counts as ready to shoot at a
			// near, upright target, which brings its weight and its target's weight into play.
			foreach (string field in new[] { "canShoot", "targetNear", "upright" })
				typeof(TankVengence).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tank, true);
			cameras.UpdateAverageCollisionLocation();
			// The total weight is 200.25 + 150 + 6 = 356.25.
			Assert.Equal((10 * 200.25f + 100 * 150 + 12 * 6) / 356.25f, controller.collisionCube.transform.position.x, 3);
		}

		[Fact]
		public void APlayerLaneTakesNoTruckOrBusBeforeTheTruckDelayAndOneTruckAtATime()
		{
			VehicleController Vehicle(string name) => new GameObject(name).AddComponent<VehicleController>();
			VehicleController truck = Vehicle("Truck"), bus = Vehicle("Bus");
			truck.truck = true;
			bus.bus = true;
			GameManager gm = new GameObject("Game Manager").AddComponent<GameManager>();
			gm.allowedVehicles = new[] { Vehicle("Car"), Vehicle("Sports Car"), truck, bus };
			gm.taxi = Vehicle("Taxi");
			// Unlocking and selecting vehicle 0 puts the Taxi into the lane's list once the list
			// is built.
			TrafficShopItemHandler.Instance.UnlockVehicle(0);
			TrafficShopItemHandler.Instance.SelectVehicle(0, true);
			LaneController lane = new GameObject("Lane").AddComponent<LaneController>();
			lane.playerControlled = true;
			lane.excludedVehicles = new VehicleController[0];
			lane.gameManager = gm;
			const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
			// BuildAllowedVehiclesList is private, so it is called through reflection with the
			// game manager, the same way GetVehicle is called next.
			typeof(LaneController).GetMethod("BuildAllowedVehiclesList", hidden).Invoke(lane, new object[] { gm });
			MethodInfo getVehicle = typeof(LaneController).GetMethod("GetVehicle", hidden);
			// Sixty draws are taken. playerBus is cleared before each one so that a bus picked in
			// one draw does not block the next.
			VehicleController[] Picks() => Enumerable.Range(0, 60).Select(_ => { gm.playerBus = false; return (VehicleController)getVehicle.Invoke(lane, null); }).ToArray();

			VehicleController[] early = Picks();
			Assert.Contains(gm.taxi, early);
			Assert.DoesNotContain(truck, early);
			Assert.DoesNotContain(bus, early);

			// Setting spawnTrucks stands for the truck delay having passed. With playerTruck
			// already set, a bus can now come, but a second truck cannot.
			typeof(LaneController).GetField("spawnTrucks", hidden).SetValue(lane, true);
			gm.playerTruck = true;
			VehicleController[] late = Picks();
			Assert.Contains(bus, late);
			Assert.DoesNotContain(truck, late);
		}

		[Fact]
		public void ScoresAndAchievementsReportedBeforeTheirScreensOpenReachTheService()
		{
			// The service is initialised before anything is reported. The score and achievement
			// are then reported without opening either screen, and must still be readable from the
			// service.
			new OpenFeintFacade().Init("", "", "", "", 0);
			LeaderboardScript.ReportLeaderBoardScores(321, 54);
			AchievementController.ReportAchievement("1388402", 100);

			// The first entry on the score board holds the 321 reported above, and the achievement
			// list has exactly one entry.
			AndroidJavaObject scores = new OpenFeintFacade().GetHighScoresFromLeaderBoardId(LeaderboardScript.AndroidLeaderIDScore);
			Assert.Equal(321L, scores.Call<AndroidJavaObject>("get", 0).Get<long>("score"));
			Assert.Equal(1, new OpenFeintFacade().GetAchievements().Call<int>("size"));
		}
	}
}
