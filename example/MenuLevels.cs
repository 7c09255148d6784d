using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>The Loading and Menu levels, as their scene files held them.</summary>
	static class MenuLevels
	{
		public static void Loading()
		{
			Add<AppController>(Obj("AppController"));
			Add<AppInitialiser>(Obj("AppInitialiser"));
			Add<OrientationManager>(Obj("OrientationManager"));
			Add<LoadGameScript>(Obj("LoadGameScript"));
			Add<PurchaseManager>(Obj("PurchaseManager"));
		}

		public static void Menu()
		{
			GameObject camera = Obj("UI Camera", null, 0, 0, -10);
			Add<Camera>(camera, c => c.orthographicSize = 320);
			Add<ResizeCamera>(camera, r => r.Landscape = true);

			// The loading panel comes first, so its bar registers with the panel's transition before
			// the panel manager dismisses it.
			UIPanel loading = LoadingPanel(null);

			GameObject ui = Obj("Menu UI");
			UIPanelManager manager = Add<UIPanelManager>(ui);
			MenuNav nav = Add<MenuNav>(ui);
			InitialMenuPanelController initial = Add<InitialMenuPanelController>(ui);
			Add<AndroidMenuBack>(ui);
			UIScript_Menu menu = Add<UIScript_Menu>(ui);
			ChallengeController challenges = Add<ChallengeController>(Obj("ChallengeController"));
			Add<MoPubEventListener>(Obj("MoPubEventListener"));

			SpriteText currency = Text("Credits Banner", ui);
			currency.gameObject.tag = "BannerCurrency";
			Add<MenuSceneController>(Obj("MenuSceneController"), c => c.currencyText = currency);
			PackedSprite background = Packed("Background", ui, "City");
			Add<SizeSpriteToScreen>(background.gameObject, s => { s.sizeHorizontally = true; s.sizeVertically = true; });

			UIPanel start = Panel("Start", ui);
			Button("Start", start.gameObject, menu, "StartMenu");

			UIPanel main = Panel("Menu", ui);
			PackedSprite banner = Packed("Banner", main.gameObject, "Banner");
			PackedSprite cover = Packed("NAD Cover", main.gameObject, "Cover");
			Add<NADSDeviceScale>(cover.gameObject);
			Add<MainMenuPanelDelegate>(main.gameObject, d => { d.banner = banner; d.NADcover = cover; d.panelManager = manager; });
			Button("Play", main.gameObject, menu, "PlayGame");
			Button("Options", main.gameObject, menu, "BringInOptions");
			Button("Shop", main.gameObject, menu, "BringInShop");
			PanelButton("Leaderboards", main.gameObject, "Leaderboards");
			PanelButton("Achievements", main.gameObject, "Achievements");
			UIButton unlock = Button("Unlock All", main.gameObject, menu, "BuyMayor");
			Add<IAPHelper>(unlock.gameObject, h => h.unlockAllButton = true);
			Add<SpriteTextChanger>(Text("Unlock Price", main.gameObject).gameObject, c => c.textType = SpriteTextChanger.Text_Type.Unlock_Price);
			GameObject insurance = Obj("Insurance", main.gameObject);
			Button("Insurance Fraud", insurance, menu, "InsuranceFraudBuy");
			Add<IAPHelper>(Packed("Insurance Tick", insurance, "Unticked", "Ticked").gameObject);
			PackedSprite locked = Packed("LockedImage", insurance, "Locked");
			Add<SpriteTextChanger>(Text("Insurance Price", locked.gameObject).gameObject, c => c.textType = SpriteTextChanger.Text_Type.Insurance_Price);
			Add<EnableHelper>(Text("Ad Reminder", main.gameObject, "ANY PURCHASE REMOVES THE ADS").gameObject, e => e.type = EnableHelper.Type.ADReminder);

			UIPanel options = Panel("Options", ui);
			SoundController sound = Add<SoundController>(options.gameObject);
			sound.soundOn = Button("Sound On", options.gameObject, sound, "ToggleSound").gameObject;
			sound.soundOff = Button("Sound Off", options.gameObject, sound, "ToggleSound").gameObject;
			SocialController social = Add<SocialController>(options.gameObject, s => s.menuMode = true);
			Button("Facebook", options.gameObject, social, "ShareFacebook");
			Button("Twitter", options.gameObject, menu, "BringInTwitter");
			Button("Email", options.gameObject, menu, "ShareEmail");
			Button("Feedback", options.gameObject, menu, "Feedback");
			Button("Review", options.gameObject, menu, "Review");
			Button("More Games", options.gameObject, menu, "MoreGames");
			Button("Restore Transactions", options.gameObject, menu, "RestoreTransactions");
			PanelButton("Credits", options.gameObject, "Credits");
			Button("Back", options.gameObject, menu, "BringInMenu");

			UIPanel twitter = Panel("Twitter", ui);
			social.twitterCopy = Text("Tweet Copy", twitter.gameObject);
			Button("Tweet", twitter.gameObject, social, "ShareTwitter");
			Button("Logout", twitter.gameObject, social, "TwitterLogout");
			Button("Back", twitter.gameObject, menu, "BringInOptions");

			UIPanel vehicles = Panel("Vehicles", ui);
			UIScrollList list = Add<UIScrollList>(Obj("Vehicle List", vehicles.gameObject));
			Add<ResizeScrollView>(list.gameObject);
			string[] vehicleNames = { "Taxi", "Trailer", "Das Sporta", "Police Car", "Ambulance", "Italiano", "Fire Truck", "Fuel Tanker", "Tank" };
			for (int i = 0; i < vehicleNames.Length; i++)
				ShopItem(Obj(i + " " + vehicleNames[i], list.gameObject), vehicleNames[i], s => s.vehicle = true);
			ShopItem(Obj("Unlock All Item", list.gameObject), "Everything", s => s.unlockAll = true);
			foreach (bool left in new[] { true, false })
			{
				GameObject arrow = Obj(left ? "Left" : "Right", vehicles.gameObject);
				Renderer(arrow);
				ScrollListArrow script = Add<ScrollListArrow>(arrow, a => { a.scrollList = list; a.leftArrow = left; a.rightArrow = !left; });
				Add<UIButton>(arrow, b => { b.script = script; b.method = "Scroll"; });
			}
			Button("City", vehicles.gameObject, menu, "BringInCity");
			PanelButton("Get Credits", vehicles.gameObject, "Credits", menu, "EnterCreditsFromVehicle");
			Button("Back", vehicles.gameObject, menu, "BringInMenu");

			UIPanel city = Panel("City", ui);
			string[] buildingNames = { "Firework Factory", "Gas Station", "Car Showroom", "Demolition Site" };
			for (int i = 0; i < buildingNames.Length; i++)
				ShopItem(Obj(i + " " + buildingNames[i], city.gameObject), buildingNames[i], s => s.building = true);
			Button("Vehicles", city.gameObject, menu, "BringInVehicle");
			PanelButton("Get Credits", city.gameObject, "Credits", menu, "EnterCreditsFromCity");
			Button("Back", city.gameObject, menu, "BringInMenu");

			UIPanel credits = Panel("Credits", ui);
			Text("Credits Text", credits.gameObject, "EARN CREDITS BY PLAYING, OR UNLOCK EVERYTHING WITH THE UNLOCK ALL");
			Button("Back", credits.gameObject, menu, "BringInMenu");

			UIPanel leaderboards = Panel("Leaderboards", ui);
			GameObject scores = Obj("Scores Panel", leaderboards.gameObject);
			GameObject filters = Obj("Filters", leaderboards.gameObject);
			GameObject scoreItem = Engine.Detached(() => ListItem<ScoreItem>("Score Item", (s, root) =>
			{
				s.rank = Text("Rank", root);
				s.alias = Text("Alias", root);
				s.score = Text("Score", root);
			}));
			LeaderboardScript board = Add<LeaderboardScript>(leaderboards.gameObject, l =>
			{
				l.buttonParent = filters;
				l.panelParent = scores;
				l.list = Add<UIScrollList>(Obj("Score List", scores));
				l.itemObj = scoreItem;
				l.dialogue = Text("Leaderboard Message", scores);
			});
			foreach (string filter in new[] { "Friends", "Global", "Today", "Weekly", "All" })
				Button(filter, filters, board, "Get" + (filter == "Friends" || filter == "Global" ? filter + "Data" : filter));
			Button("Toggle", leaderboards.gameObject, board, "ToggleCategory");
			Button("Dashboard", leaderboards.gameObject, board, "OpenDashboard");
			board.openFeintButton = Button("OpenFeint", leaderboards.gameObject, challenges, "OpenLeaderboards").gameObject;
			Button("Back", leaderboards.gameObject, menu, "BringInMenu");

			UIPanel achievements = Panel("Achievements", ui);
			GameObject achievementItem = Engine.Detached(() => ListItem<AchievementItem>("Achievement Item", (a, root) =>
			{
				a.image = Add<Sprite>(Obj("Icon", root), s => s.texture = new Texture2D("Achievement"));
				a.title = Text("Title", root);
				a.description = Text("Description", root);
			}));
			AchievementController achievementController = Add<AchievementController>(achievements.gameObject, a =>
			{
				a.list = Add<UIScrollList>(Obj("Achievement List", achievements.gameObject));
				a.itemObj = achievementItem;
				a.dialogue = Text("Achievement Message", achievements.gameObject);
			});
			achievementController.openFeintButton = Button("OpenFeint", achievements.gameObject, challenges, "OpenAchievements").gameObject;
			Button("Back", achievements.gameObject, menu, "BringInMenu");

			loading.transform.parent = ui.transform;

			manager.initialPanel = start;
			Set(nav, "menuPanel", main);
			Set(nav, "optionsPanel", options);
			Set(nav, "vehiclePanel", vehicles);
			Set(nav, "cityPanel", city);
			Set(nav, "twitterPanel", twitter);
			Set(nav, "loadingPanel", loading);
			initial.defaultPanel = main;
			initial.leaderboardPanel = leaderboards;
			initial.vehicleShopPanel = vehicles;
			initial.cityShopPanel = city;
			initial.creditsPanel = credits;
		}

		/// <summary>A shop item: the script, the button that buys or switches it, its lock, price
		/// and selection sprites, and its sound.</summary>
		static void ShopItem(GameObject parent, string itemName, System.Action<UIScript_ShopItem> kind)
		{
			GameObject item = Obj(itemName, parent);
			UIScript_ShopItem script = Add<UIScript_ShopItem>(item, s =>
			{
				s.itemName = itemName;
				kind(s);
				s.lockSprite = Packed(itemName + " Lock", item, "Locked", "Unlocked");
				s.priceText = Text(itemName + " Price", item);
				s.selectionSprite = Packed(itemName + " Selection", item, "Locked", "In Play", "Not In Play");
			});
			Add<UIButton>(item, b => { b.script = script; b.method = "Buy"; });
			Add<AudioSource>(item);
		}

		/// <summary>A list item prefab holding the script of its row.</summary>
		static GameObject ListItem<T>(string name, System.Action<T, GameObject> fill) where T : Component
		{
			GameObject root = Obj(name);
			fill(Add<T>(root), root);
			return root;
		}
	}
}
