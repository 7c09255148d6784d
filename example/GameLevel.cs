using System;
using System.Collections.Generic;
using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>The Game level, its prefabs and the resources the scripts load.</summary>
	static class GameLevel
	{
		/// <summary>Camera zones and the collision cube meet only each other.</summary>
		const int CameraLayer = 8;
		const int ParkedLayer = 10;

		static Material[] paints;
		static Material burnt;
		static GameObject flames, smoke, explosion, rewards, pumpExplosion;
		static VehicleController car, sportsCar, truck, bus, taxi, trailer, dasSporta, italiano, police, ambulance, fireTruck, fuelTanker, tank;

		static readonly string[] clips =
		{
			"lightsGoClick", "lightsStopClick", "accelerationSoundCar", "accelerationSoundSports", "accelerationSoundTruck",
			"skid1Sound", "skid2Sound", "skid3Sound", "crash1Sound", "crash2Sound", "crash3Sound", "crash4Sound",
			"beepBeepSound", "beeeeeeepSound", "sirenPolice", "sirenAmbulance", "sirenFire",
			"alarm1", "alarm2", "alarm3", "alarm4", "alarm5", "explosion", "cannon", "fireworks", "maxPoints"
		};

		/// <summary>The prefabs and assets, made once and kept out of every scene.</summary>
		public static void Prefabs()
		{
			for (int i = 0; i < 32; i++)
				if (i != CameraLayer)
					Physics.IgnoreLayerCollision(CameraLayer, i);

			Engine.Detached(() =>
			{
				paints = new[] { new Material("Red"), new Material("Blue"), new Material("Silver"), new Material("Yellow") };
				burnt = new Material("Burnt");
				flames = Effect("Flames");
				smoke = Effect("Smoke");
				explosion = Effect("Big Explosion");
				Add<BigExplosionController>(explosion);
				Add<ParticleAnimator>(Particles(Obj("expFlame", explosion)).gameObject, a => a.autodestruct = true);
				Add<ParticleAnimator>(Particles(Obj("expSmoke", explosion)).gameObject, a => a.autodestruct = true);
				rewards = Obj("Reward Items");
				Body(rewards, 5);
				Renderer(rewards);
				pumpExplosion = Obj("Pump Explosion");
				Add<Exploder>(pumpExplosion, e => { e.enabled = false; e.goBangNow = true; e.power = 10; e.radius = 25; });

				car = Vehicle<VehicleController>("Car", 4, 1200, 60, "car");
				sportsCar = Vehicle<VehicleController>("Sports Car", 4, 1100, 70, "sports");
				truck = Vehicle<VehicleController>("Truck", 8, 4000, 100, "truck", v => v.truck = true);
				bus = Vehicle<VehicleController>("Bus", 10, 5000, 120, "truck", v => v.bus = true);
				taxi = Vehicle<TaxiController>("Taxi", 4, 1200, 70, "car", v => v.taxi = true);
				Lights<HeadlightFlasher>(taxi.gameObject, "Headlight", 2, (f, lights) => f.headlights = lights);
				trailer = Vehicle<VehicleController>("Trailer Car", 4, 1400, 100, "car", v => { v.caravan = true; v.stopGapBehind = 6; });
				GameObject caravan = Obj("Trailer", trailer.gameObject, 0, 0, -5.5f);
				caravan.tag = "Vehicle";
				Box(caravan, 2, 2, 5, 1);
				Body(caravan, 800, true);
				Renderer(caravan);
				Add<VehicleController>(caravan, v => { v.trailer = true; v.materialList = new Material[0]; v.explosionDamageThreshold = 200; });
				dasSporta = Vehicle<VehicleController>("Das Sporta", 4, 1300, 80, "sports", v => v.damageMultiplier = 2);
				italiano = Vehicle<VehicleController>("Italiano", 4, 1300, 90, "sports", v => v.damageMultiplier = 3);
				police = Emergency("Police Car", EmergencyVehicleController.EMERGENCY_SERVICE.POLICE, v => v.police = true);
				ambulance = Emergency("Ambulance", EmergencyVehicleController.EMERGENCY_SERVICE.AMBULANCE, v => v.ambulance = true);
				fireTruck = Emergency("Fire Truck", EmergencyVehicleController.EMERGENCY_SERVICE.FIRE, v => v.fireTruck = true);
				fuelTanker = Vehicle<VehicleController>("Fuel Tanker", 9, 6000, 120, "truck", v =>
				{
					v.fuelTanker = true;
					v.explosionDamageThreshold = 1;
					v.percentageToExplode = 100;
					v.minimumTimeToExplode = 0.3f;
					v.maximumTimeToExplode = 0.6f;
				});
				tank = Vehicle<VehicleController>("Tank", 6, 20000, 150, "truck", v => v.tank = true);
				Add<TankVengence>(tank.gameObject, t =>
				{
					t.turret = Obj("Turret", tank.gameObject, 0, 2, 0).transform;
					t.muzzleFlash = Renderer(Obj("Muzzle Flash", t.turret.gameObject, 0, 0, 4));
				});

				for (int i = 0; i < 4; i++)
				{
					GameObject plot = Obj("Default Building " + i, null, Plots[i].x, 0, Plots[i].z);
					Renderer(plot);
					Engine.AddResource("Buildings/Default/" + i, plot);
				}
				Engine.AddResource("Buildings/Upgrades/0", FireworkFactory());
				Engine.AddResource("Buildings/Upgrades/1", GasStation());
				Engine.AddResource("Buildings/Upgrades/2", CarShowroom());
				Engine.AddResource("Buildings/Upgrades/3", DemolitionSite());
				Engine.AddResource("Vehicles/Italiano", Parked("Parked Italiano", 0, 0, v => v.damageMultiplier = 3).gameObject);
				Engine.AddResource("Vehicles/DasSporta", Parked("Parked Das Sporta", 0, 0, v => v.damageMultiplier = 2).gameObject);
				Engine.AddResource("Menu/Success", new AudioClip("Success"));
				Engine.AddResource("Menu/Fail", new AudioClip("Fail"));
				Engine.AddResource("AchievementIcons/LOCKED", new Texture2D("LOCKED"));
				return 0;
			});
		}

		/// <summary>The four building plots, each where a lane leaves the crossing, past its end; a
		/// parked car stands before each.</summary>
		static readonly Vector3[] Plots = { new Vector3(70, 0, -6), new Vector3(6, 0, 70), new Vector3(-70, 0, 6), new Vector3(-6, 0, -70) };

		static GameObject Effect(string name)
		{
			GameObject go = Obj(name);
			Particles(go, 2);
			return go;
		}

		static T Vehicle<T>(string name, float length, float mass, int points, string sound, Action<T> set = null, int layer = 0) where T : VehicleController
		{
			GameObject go = Obj(name);
			go.tag = "Vehicle";
			go.layer = layer;
			Box(go, 2, length > 6 ? 3 : 1.5f, length, length > 6 ? 1.5f : 0.75f);
			Body(go, mass);
			Renderer(go);
			Add<AudioSource>(go);
			Lights<IndicatorFlasher>(go, "Indicator", 2, (f, lights) => f.indicatorLights = lights);
			return Add<T>(go, v =>
			{
				v.maxPoints = points;
				v.minPoints = points / 5;
				v.accelerateSound = sound;
				v.materialList = paints;
				v.materialDestroyed = burnt;
				v.explosionDamageThreshold = 200;
				set?.Invoke(v);
			});
		}

		static void Lights<T>(GameObject vehicle, string name, int count, Action<T, GameObject[]> set) where T : Component
		{
			var lights = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				lights[i] = Obj(name + " " + (i + 1), vehicle, i == 0 ? -1 : 1, 0.8f, 2);
				Renderer(lights[i]);
			}
			Add<T>(vehicle, f => set(f, lights));
		}

		static EmergencyVehicleController Emergency(string name, EmergencyVehicleController.EMERGENCY_SERVICE service, Action<EmergencyVehicleController> set)
		{
			EmergencyVehicleController v = Vehicle<EmergencyVehicleController>(name, name == "Fire Truck" ? 8 : 5, name == "Fire Truck" ? 5000 : 1800, 90, name == "Fire Truck" ? "truck" : "car", e =>
			{
				e.service = service;
				set(e);
			});
			var red = new[] { Obj("Red Light", v.gameObject, -0.5f, 2, 0) };
			var blue = new[] { Obj("Blue Light", v.gameObject, 0.5f, 2, 0) };
			Renderer(red[0]);
			Renderer(blue[0]);
			Add<EmergencyLightFlasher>(v.gameObject, f => { f.redLights = red; f.blueLights = blue; });
			return v;
		}

		static VehicleController Parked(string name, float x, float z, Action<VehicleController> set = null)
		{
			VehicleController v = Vehicle("" + name, 4, 1300, 0, "car", set, ParkedLayer);
			v.transform.position = new Vector3(x, 0, z);
			return v;
		}

		static GameObject FireworkFactory()
		{
			GameObject factory = Obj("Firework Factory", null, Plots[0].x, 0, Plots[0].z);
			factory.tag = "ExplosiveObject";
			Box(factory, 12, 8, 12, 4);
			Renderer(factory);
			GameObject fireworks = Obj("Fireworks", factory, 0, 8, 0);
			for (int i = 0; i < 3; i++)
			{
				GameObject trail = Obj("Firework Trail " + (i + 1), fireworks);
				Particles(trail);
				Particles(Obj("Burst", trail));
				int n = i;
				Add<FireworksTrail>(trail, f => { f.target = new Vector3(n * 8 - 8, 40, n * 4 - 4); f.waitAtStart = n * 1f; });
			}
			Add<ExplosiveObject>(factory, e => { e.fireworks = true; e.particleParent = fireworks; });
			return factory;
		}

		static GameObject GasStation()
		{
			GameObject station = Obj("Gas Station", null, Plots[1].x, 0, Plots[1].z);
			for (int i = 0; i < 2; i++)
			{
				GameObject pump = Obj("Pump " + (i + 1), station, -3, 0, i * 6 - 4);
				Box(pump, 2, 3, 2, 1.5f);
				Renderer(pump);
				Add<PetrolStationExplosion>(pump, p => { p.explosion = pumpExplosion; p.smoke = smoke; p.fire = flames; });
			}
			return station;
		}

		static GameObject CarShowroom()
		{
			GameObject showroom = Obj("Car Showroom", null, Plots[2].x, 0, Plots[2].z);
			Box(showroom, 12, 6, 12, 3);
			Renderer(showroom);
			GameObject glass = Obj("Broken Glass", showroom, 0, 2, 0);
			Particles(glass);
			Add<ExplosiveObject>(showroom, e => { e.showroom = true; e.particleParent = glass; });
			return showroom;
		}

		static GameObject DemolitionSite()
		{
			GameObject site = Obj("Demolition Site", null, Plots[3].x, 0, Plots[3].z);
			GameObject crane = Obj("Crane", site, -6, 10, 0);
			crane.tag = "Crane";
			Renderer(crane);
			HingeJoint joint = Add<HingeJoint>(crane);
			Body(crane, 8000, true);
			GameObject wire = Obj("Wire", crane, 9, -5, 0);
			Add<CraneFall>(crane, c => { c.joint = joint; c.wire = wire; });
			GameObject ball = Obj("wrecking ball", site, 3, 0, 4);
			ball.tag = "WreckingBall";
			Box(ball, 2, 2, 2, 1);
			Body(ball, 10000, true);
			Renderer(ball);
			return site;
		}

		public static void Game()
		{
			Light sun = Add<Light>(Obj("Directional light", null, 0, 50, 0), l => l.color = new Color(1f, 0.96f, 0.84f));

			// The round's screens. The loading panel comes first, so its bar registers with the panel's
			// transition before the panel manager dismisses it.
			UIPanel loading = LoadingPanel(null);
			GameObject ui = Obj("Game UI");
			UIPanelManager manager = Add<UIPanelManager>(ui);
			GameNav nav = Add<GameNav>(ui);
			UIScript_Game script = Add<UIScript_Game>(ui);

			UIPanel hud = Panel("HUD", ui);
			UIButton mainButton = Button("Main Button", hud.gameObject, null, "");
			UIStateToggleBtn lights = Button<UIStateToggleBtn>("Traffic Lights", hud.gameObject, null, "");
			lights.states = new[] { "Stop", "Go" };
			GameObject left = Obj("HUD Left", hud.gameObject);
			GameObject right = Obj("HUD Right", hud.gameObject);
			Add<HUDAlignment>(hud.gameObject, h => { h.LeftElements = left.transform; h.RightElements = right.transform; });
			UIButton pause = Button("Pause", left, script, "Pause");
			GameObject scoreBackground = Obj("Score Background", right);
			SpriteText score = Text("Score", scoreBackground, "000000");
			SpriteText cash = Text("Cash", scoreBackground);
			SpriteText damage = Text("Damage", hud.gameObject);
			PackedSprite damageBase = Packed("Damage Base", hud.gameObject, "Damage");
			var laneScores = new LaneScore[3];
			for (int i = 0; i < 3; i++)
				laneScores[i] = Add<LaneScore>(Text("Lane Score " + (i + 1), hud.gameObject).gameObject);
			SpriteText continueText = Text("Continue Text", hud.gameObject);

			UIPanel pausePanel = Panel("Pause", ui);
			Button("Resume", pausePanel.gameObject, script, "Resume");
			Button("Retry", pausePanel.gameObject, script, "Retry");
			Button("Menu", pausePanel.gameObject, script, "Menu");

			UIPanel hiscorePanel = Panel("Hiscore", ui);
			SpriteText hiscoreMessage = Text("Hiscore Message", hiscorePanel.gameObject);
			SpriteText hiscoreValue = Text("Hiscore Value", hiscorePanel.gameObject);
			Button("Continue", hiscorePanel.gameObject, script, "DismissHiscore");

			UIPanel gameOver = Panel("Game Over", ui);
			PackedSprite title = Packed("Game Over Title", gameOver.gameObject, "Crashed", "Traffic Jam");
			SpriteText finalScore = Text("Final Score", gameOver.gameObject);
			SpriteText finalDamage = Text("Final Damage", gameOver.gameObject);
			SpriteText creditsEarned = Text("Credits Earned", gameOver.gameObject);
			Button("Retry", gameOver.gameObject, script, "Retry");
			Button("Menu", gameOver.gameObject, script, "Menu");
			Button("Shop", gameOver.gameObject, script, "MenuVehicleShop");

			loading.transform.parent = ui.transform;

			manager.initialPanel = hud;
			Set(nav, "pausePanel", pausePanel);
			Set(nav, "hiscorePanel", hiscorePanel);
			Set(nav, "gameoverPanel", gameOver);
			Set(nav, "loadingPanel", loading);
			Set(nav, "gameOverTitle", title);

			// Notifications and the traffic tip.
			GameObject notifications = Obj("Notifications");
			NotificationManager notes = Add<NotificationManager>(notifications);
			UIScript_Notification noteScript = Add<UIScript_Notification>(notifications);
			GameObject parent = Obj("Notification", notifications);
			Add<SizeSpriteToScreen>(Packed("Notification Background", parent, "Panel").gameObject, s => s.sizeHorizontally = true);
			notes.notificationParent = parent;
			notes.bannerCurrency = cash;
			notes.title = Packed("Notification Title", parent, "Tutorial1");
			notes.centerAlignedText = Text("Notification Text", parent);
			notes.priceText = Text("Notification Price", parent);
			notes.image1 = Packed("Image 1", parent);
			notes.image2 = Packed("Image 2", parent);
			notes.image3 = Packed("Image 3", parent);
			GameObject buttons = Obj("Notification Buttons", parent);
			notes.buttonParent = buttons;
			notes.buyButton = Button<UIActionBtn>("Buy", buttons, noteScript, "Buy");
			notes.continueButton = Button<UIActionBtn>("Continue", buttons, noteScript, "Continue");
			notes.skipButton = Button<UIActionBtn>("Skip", buttons, noteScript, "Skip");
			notes.startButton = Button<UIActionBtn>("Start", buttons, noteScript, "StartGame");
			notes.nextButton = Button<UIActionBtn>("Next", buttons, noteScript, "Next");
			notes.likeButton = Button<UIActionBtn>("Like", buttons, noteScript, "Like");
			notes.unlockButton = Button<UIActionBtn>("Unlock", buttons, noteScript, "UnlockAll");
			notes.trafficTip = Add<UIPanel>(Obj("Traffic Tip", notifications));
			Text("Tip Text", notes.trafficTip.gameObject, "TAP ANYWHERE TO CHANGE THE LIGHTS");
			Button("Got It", notes.trafficTip.gameObject, noteScript, "DismissTrafficTip");
			parent.SetActiveRecursively(false);
			notes.trafficTip.gameObject.SetActiveRecursively(false);

			// Registers its texts before the Game Manager starts.
			Add<TextController>(Obj("Text Controller"), t =>
			{
				t.GOscore = finalScore;
				t.GOdamage = finalDamage;
				t.GOcash = creditsEarned;
				t.continueText = continueText;
			});

			// The camera rig registers with the camera manager before the Game Manager starts.
			GameObject rig = Obj("Camera Rig");
			CameraController cameras = Add<CameraController>(rig);
			cameras.cameraList = new List<Camera>();
			Vector3[] places =
			{
				new Vector3(0, 40, -40), new Vector3(-30, 15, -30), new Vector3(30, 15, -30), new Vector3(30, 15, 30), new Vector3(-30, 15, 30),
				new Vector3(-60, 30, -60), new Vector3(60, 30, -60), new Vector3(60, 30, 60), new Vector3(-60, 30, 60),
				new Vector3(40, 20, -30), new Vector3(0, 80, -80), new Vector3(30, 20, 40), new Vector3(0, 7, -20)
			};
			Vector3[] aims = { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, Plots[0], Vector3.zero, Plots[1], Vector3.zero };
			foreach (CameraController.CameraId id in Enum.GetValues(typeof(CameraController.CameraId)))
			{
				int i = (int)id;
				GameObject cam = Obj(id.ToString(), rig, places[i].x, places[i].y, places[i].z);
				cam.transform.LookAt(aims[i]);
				cameras.cameraList.Add(Add<Camera>(cam));
				Add<CameraShake>(cam);
				if (i == 0)
				{
					cam.tag = "MainCamera";
					Add<Animation>(cam);
				}
			}
			GameObject cube = Obj("Collision Cube", rig, 0, 0, -50);
			cube.layer = CameraLayer;
			Box(cube, 1, 1, 1, 0, true);
			Body(cube, 1, true);
			Renderer(cube);
			Add<CollisionCube>(cube);
			cameras.collisionCube = cube;
			string[] zones = { "A", "B", "C", "D" };
			for (int i = 0; i < 4; i++)
			{
				GameObject zone = Obj("Zone " + zones[i], null, i == 0 || i == 3 ? -50 : 50, 5, i < 2 ? -50 : 50);
				zone.tag = zones[i];
				zone.layer = CameraLayer;
				Box(zone, 100, 40, 100, 0, true);
			}

			SocialController social = Add<SocialController>(Obj("Social"));
			Add<ShareDisplay>(gameOver.gameObject, d =>
			{
				d.twitterButton = Button("Tweet", gameOver.gameObject, null, "ShareTwitter").gameObject;
				d.facebookButton = Button("Share On Facebook", gameOver.gameObject, null, "ShareFacebook").gameObject;
			});
			var records = new List<GameOverRecordImage>();
			foreach (bool isScore in new[] { true, false })
				records.Add(Add<GameOverRecordImage>(Packed(isScore ? "New Score Record" : "New Damage Record", gameOver.gameObject, "Record").gameObject, r => r.score = isScore));

			var spawnersOne = new List<GameObject> { Parked("Parked Car 1", 60, -3).gameObject, Parked("Parked Car 2", -60, 3).gameObject };
			var spawnersTwo = new List<GameObject> { Parked("Parked Car 3", 3, 60).gameObject, Parked("Parked Car 4", -3, -60).gameObject };
			Add<ParkedCarUpgrades>(Obj("Parked Cars"), p => { p.UpgradeListOne = spawnersOne; p.UpgradeListTwo = spawnersTwo; });

			SpecialEffectsManager effects = Add<SpecialEffectsManager>(Obj("Special Effects", null, 0, -20, 0), s =>
			{
				s.flameEffect = flames;
				s.smokeEffect = smoke;
				s.explosionEffect = explosion;
				s.damageItems = rewards;
			});

			// Two player lanes on the road along x, stopping before the crossing; two lanes across
			// it that stop only for emergency vehicles, which they never carry.
			VehicleController[] emergencies = { police, ambulance, fireTruck };
			var lanes = new[]
			{
				Lane("Lane 1", 1, 0, -3, 0, true, new VehicleController[0]),
				Lane("Lane 2", 2, 0, 3, 180, true, new VehicleController[0]),
				Lane("Lane 3", 3, 3, 0, -90, false, emergencies),
				Lane("Lane 4", 4, -3, 0, 90, false, emergencies)
			};
			GameObject emergencyZone = Obj("Emergency Zone");
			emergencyZone.tag = "EmergencyCollider";
			Box(emergencyZone, 40, 4, 10, 1, true);

			GameObject managerObject = Obj("Game Manager");
			Add<AudioSource>(managerObject);
			GameManager gm = Add<GameManager>(managerObject, g =>
			{
				g.allowedVehicles = new[] { car, sportsCar, truck, bus };
				g.lanes = lanes;
				g.mainTrafficCamera = cameras.cameraList[0];
				g.mainSceneLight = sun;
				g.acceleration = 500;
				g.stoppingDistance = 2;
				g.maxWaitTime = 5;
				g.costPerDamage = 10;
				foreach (string clip in clips)
					Set(g, clip, new AudioClip(clip));
				g.mainButton = mainButton;
				g.trafficLights = lights;
				g.gameScoreText = score;
				g.gameTotalCashText = cash;
				g.hiscoreMessage = hiscoreMessage;
				g.hiscoreValue = hiscoreValue;
				g.pausebutton = pause.gameObject;
				g.scorebackground = scoreBackground;
				g.damageText = damage.gameObject;
				g.damageTextBase = damageBase.gameObject;
				g.loadingPanel = loading;
				g.gameOverTitleSprite = title;
				g.sfxManager = effects;
				g.taxi = taxi;
				g.trailer = trailer;
				g.dassporta = dasSporta;
				g.italiano = italiano;
				g.policeCar = police;
				g.ambulance = ambulance;
				g.fireTruck = fireTruck;
				g.fuelTanker = fuelTanker;
				g.tank = tank;
				g.laneScore1 = laneScores[0];
				g.laneScore2 = laneScores[1];
				g.laneScore3 = laneScores[2];
			});
			social.gm = gm;
			cameras.gameManager = gm;
			foreach (GameOverRecordImage record in records)
				record.gm = gm;
		}

		/// <summary>A lane 100 long whose vehicles run along its x axis from one end, at ground level.</summary>
		static LaneController Lane(string name, int index, float x, float z, float turn, bool player, VehicleController[] excluded)
		{
			GameObject go = Obj(name, null, x, 2, z);
			go.transform.localScale = new Vector3(100, 1, 1);
			go.transform.rotation = Quaternion.Euler(0, turn, 0);
			Renderer(go);
			return Add<LaneController>(go, l =>
			{
				l.laneIndex = index;
				l.playerControlled = player;
				l.laneStopPoint = 45;
				l.excludedVehicles = excluded;
			});
		}
	}
}
