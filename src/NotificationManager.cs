/*
 * Drives the in-game pop-up panel that shows tutorial pages, first-time crash and traffic-jam
 * tips, a high-score banner, shop offers for items the player can already afford, and paid offers.
 * It is a lazily created singleton. Show, ShowTrafficJam, ShowCrash and ShowHiScore each pick a
 * NotificationType, pause the game and hand off to ActivateDisplay, which fills in the text and
 * images and picks the button layout. Buy, Like and the alert delegates then act on the same
 * stored type. Counters and one-time flags kept in PlayerPrefs carry the pop-up pacing and
 * tutorial state across sessions.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class NotificationManager : MonoBehaviour 
{

	/// <summary>
	/// Every layout ActivateDisplay can draw. The switches here match on member names, so
	/// reordering the members changes no behaviour, but a new member needs its own case in
	/// ActivateDisplay and, if buyable, in BuyNotification and BuyItem.
	/// </summary>
	private enum NotificationType{ Tutorial1, Tutorial2, TrafficJam, Crashed, HiScore, UnlockAll, FreeCredits,
        Shop_Vehicle_Taxi,
        Shop_Vehicle_Police_Car,
        Shop_Vehicle_Italiano,
        Shop_Vehicle_Trailer,
        Shop_Vehicle_Ambulance,
        Shop_Vehicle_Fuel_Tanker,
        Shop_Vehicle_Fire_Truck,
        Shop_Vehicle_Das_Sporta,
        Shop_Vehicle_Tank,
        Shop_City_Gas_Station,
        Shop_City_Demolition_Site,
        Shop_City_Car_Showroom,
        Shop_City_Fireworks_Factory,
        InsuranceFraud,
    };

    /// <summary>
    /// Number of non-tutorial Show calls that must pass before a can-afford shop offer is eligible
    /// again; ActivateDisplay writes it to "showCanAffordCount" whenever any offer is shown.
    /// </summary>
    private const int gamesUntilNextItemShown = 10;

	/// <summary>
	/// The interval before paid offers return is the base plus one increment for each eligible type
	/// short of three, so fewer choices mean longer gaps.
	/// </summary>
	private const int baseGamesUntilNextIAPShown = 20;
	private const int incrementalGamesUntilNextIAPShown = 20;
	/// <summary>
	/// Recomputed by EligibleNotification each time a pop-up is chosen, then saved to
	/// "showIAPCount" by ActivateDisplay when a paid or free-credit offer is displayed.
	/// </summary>
	private int gamesUntilNextIAPShown = baseGamesUntilNextIAPShown;
	
	// Instance
	private static volatile NotificationManager _instance;
	/// <summary>
	/// Guards both the lazy creation in Instance and the duplicate check in Awake, so the two
	/// cannot both assign _instance at once.
	/// </summary>
	private static System.Object _lock = new System.Object();
	
	private NotificationManager() {}
	
	/// <summary>
	/// Scene references set in the Inspector. ActivateDisplay and the Combo_ methods switch these
	/// on and off directly, so each must be assigned before a notification is shown.
	/// </summary>
	public SpriteText bannerCurrency;
	public GameObject notificationParent;
	public PackedSprite title;
	public SpriteText centerAlignedText;
	public SpriteText priceText;
	public PackedSprite image1;
	public PackedSprite image2;
	public PackedSprite image3;	
	public GameObject buttonParent;
	public UIActionBtn buyButton;
	public UIActionBtn continueButton;
	public UIActionBtn skipButton;
	public UIActionBtn startButton;
	public UIActionBtn nextButton;
	public UIActionBtn likeButton;
	public UIActionBtn unlockButton;
	
	/// <summary>
	/// The notification currently on screen. Buy, Like and the alert callbacks read it later, so it
	/// must not change between showing an offer and its purchase confirmation.
	/// </summary>
	private NotificationType type;
	/// <summary>
	/// Filled only by EligibleNotification. ActivateDisplay reads its count to decide whether a
	/// non-tutorial pop-up has anything to show.
	/// </summary>
	private List<NotificationType> eligibleTypes;
	
	/// <summary>
	/// Returns the existing instance, or creates a new GameObject with this component and names it
	/// after the type. An object made this way has none of the Inspector references set, so a scene
	/// copy is expected to exist before any Show call.
	/// </summary>
	public static NotificationManager Instance
	{
		get {
			lock (_lock)
			{
				if (_instance == null)
				{
					GameObject singleton = new GameObject();
					singleton.AddComponent("NotificationManager");
					_instance = singleton.GetComponent<NotificationManager>();
					singleton.name = _instance.GetType().ToString();
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// A second copy of this component destroys its own GameObject, so the first one registered
	/// stays the singleton. Only the surviving instance runs MyAwake.
	/// </summary>
	private void Awake()
	{
		lock (_lock)
		{
			if(_instance != null && _instance != this) 
			{
				Destroy(gameObject);
				return;
			}
			
			if(_instance == null) _instance = GetComponent<NotificationManager>();
		}
		
		MyAwake();
	}
    /// <summary>
    /// These read-only flags stay true until the matching one-time notification has been shown.
    /// They are loaded from PlayerPrefs in MyAwake.
    /// </summary>
    public bool FirstCrash
    {
        get { return firstCrash; }
    }
    public bool FirstJam
    {
        get { return firstJam; }
    }
    public bool FirstHiScore
    {
        get { return firstHiScore; }
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install every "first" flag is
    /// true and the liked flag is false. The Show methods write 1 to turn each flag off for good.
    /// </summary>
    private void MyAwake()
    {
        type = NotificationType.Tutorial1;
        eligibleTypes = new List<NotificationType>();

        firstCrash = (PlayerPrefs.GetInt("FirstCrash") == 0) ? true : false;
        firstJam = (PlayerPrefs.GetInt("FirstJam") == 0) ? true : false;
        firstHiScore = (PlayerPrefs.GetInt("FirstHiScore") == 0) ? true : false;
        likedOnFacebook = (PlayerPrefs.GetInt("LikedOnFacebook") == 0) ? false : true;
    }
	/// <summary>
	/// With tutorial false, EligibleNotification picks a random offer; with true, the first
	/// tutorial page is forced. In both cases ActivateDisplay may still hide the panel again if no
	/// offer qualifies.
	/// </summary>
	public void Show(bool tutorial)
	{
		// Setting timeScale to 0 freezes time-based gameplay while the panel is up. Dismiss,
		// ReloadLevel and the empty case of ActivateDisplay are the paths in this class that set
		// it back to 1.
		Time.timeScale = 0f;
		notificationParent.SetActiveRecursively(true);
		if(!tutorial)
		{
			EligibleNotification();	
		}
		else
		{
		    type = NotificationType.Tutorial1;			
		}
		ActivateDisplay(tutorial);
	}
	/// <summary>
	/// Shown only once per install. Passing true to ActivateDisplay skips the empty-eligible-list
	/// check, which only applies to randomly chosen offers.
	/// </summary>
	public void ShowTrafficJam()
	{
		if(firstJam)
		{
			gameOverNotification = true;
			firstJam = false;
			// Saving the flag before the panel appears means the tip will not come back after a
			// restart, even if the game quits while it is open.
			PlayerPrefs.SetInt("FirstJam",1);
			notificationParent.SetActiveRecursively(true);		
			type = NotificationType.TrafficJam;
			ActivateDisplay(true);
		}
	}
	/// <summary>
	/// Same one-time pattern as ShowTrafficJam, keyed on "FirstCrash". Both set
	/// gameOverNotification, so Dismiss moves on to the game-over screen.
	/// </summary>
	public void ShowCrash()
	{
		if(firstCrash)
		{
			gameOverNotification = true;
			firstCrash = false;
			PlayerPrefs.SetInt("FirstCrash",1);
			notificationParent.SetActiveRecursively(true);
			type = NotificationType.Crashed;
			ActivateDisplay(true);
		}
	}
	/// <summary>
	/// These tell Dismiss which screen follows. isScore and score are stored only so they can be
	/// passed on to the high-score screen when the panel closes.
	/// </summary>
	public bool gameOverNotification;
	private bool hiScoreNotification = false;
	private bool isScore;
	private int score;
	private bool firstCrash;
	private bool firstJam;
	private bool firstHiScore;
	private bool likedOnFacebook;
	/// <summary>
	/// Unlike the crash and jam tips, this does not check firstHiScore, so it displays on every
	/// call; it only records that the first one has happened.
	/// </summary>
	public void ShowHiScore(bool isScore, int score)
	{
		this.isScore = isScore;
		this.score = score;
			hiScoreNotification = true;
			firstHiScore = false;
			PlayerPrefs.SetInt("FirstHiScore",1);
			notificationParent.SetActiveRecursively(true);
			type = NotificationType.HiScore;
			ActivateDisplay(true);
	}
	
	/// <summary>
	/// Restores normal time and then continues the flow that opened the panel. A game-over
	/// notification wins over a high-score one if both flags are set. Both flags are cleared so a
	/// later plain offer does not trigger either screen.
	/// </summary>
	public void Dismiss()
	{
		Time.timeScale = 1f;
		if(gameOverNotification)
		{
			GameNav.Instance.BringInGameOver();
		}
		else if(hiScoreNotification)
		{
			GameNav.Instance.BringInHiscore(isScore, score);
		}
		gameOverNotification = false;
		hiScoreNotification = false;	
		this.notificationParent.SetActiveRecursively(false);
	}
	
	public UIPanel trafficTip;
	/// <summary>
	/// Starts true, so DismissTrafficTip does nothing until BringInTrafficTip has run, and repeated
	/// dismiss calls only animate the panel out once.
	/// </summary>
	private bool tipDismissed = true;
	/// <summary>
	/// Activates the tip hierarchy before BringIn so the panel is visible when its transition
	/// starts.
	/// </summary>
	public void BringInTrafficTip()
	{	
		trafficTip.gameObject.SetActiveRecursively(true);
		tipDismissed = false;
		trafficTip.BringIn();
	}
	
	public void DismissTrafficTip()
	{
		if(!tipDismissed)
		{
			tipDismissed = true;		
			trafficTip.Dismiss();
		}
	}
	
	/// <summary>
	/// Moves from the first tutorial page to the second; tutorial is true so the eligible-list
	/// check is skipped.
	/// </summary>
	public void Next()
	{
		type = NotificationType.Tutorial2;
		ActivateDisplay(true);
	}
	
	/// <summary>
	/// The 10,000-credit reward is granted only once per install, tracked by "DoneLikeAlready";
	/// later calls still report the achievement and open the page.
	/// </summary>
	public void Like()
	{
		
		// The same key is read by EligibleNotification, so once the reward is given the
		// free-credit offer is never chosen again.
		int doneLike = PlayerPrefs.GetInt("DoneLikeAlready");
		if(doneLike == 0)
		{
			DallaVo.CurrencyManager.AddCurrency(10000);
			bannerCurrency.Text = DallaVo.CurrencyManager.GetCurrency().ToString("N0");
			PlayerPrefs.SetInt("DoneLikeAlready",1);
		}
		// The achievement is reported on every call, not only the first. Dismiss at the end also
		// resumes time and runs any pending game-over or high-score flow.
		ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDFacebookLike);
		EtceteraAndroid.showWebView("Traffic Panic 3D - Like us on facebook!", "http://www.facebook.com/dallavo");
		Dismiss();
	}
	
	/// <summary>
	/// Button entry point; the action depends on the type currently shown, as decided in
	/// BuyNotification.
	/// </summary>
	public void Buy()
	{
		BuyNotification ();
	}
	
	// Eligigibe notificaitons for IAP
	private void EligibleNotification()
	{
		// Get the amount of popups should show
		int showCanAffordCount = PlayerPrefs.GetInt("showCanAffordCount");
		// If - not 0 substract from the count
		if(showCanAffordCount > 0)
		{
			// The countdown only goes down, never below 0, and is saved right away so it carries
			// across sessions.
			showCanAffordCount--;
			PlayerPrefs.SetInt("showCanAffordCount",showCanAffordCount);
		}
		// Trace: after ActivateDisplay stores 10, the next call turns it into 9 and shop offers
		// stay off; the tenth call reaches 0 and they become eligible. A missing key reads as 0,
		// so they are eligible from the start.
		Debug.Log("showCanAffordCount = " + showCanAffordCount);
		// If we are at or under 0 for the count set the bool to true
		bool showCount = (showCanAffordCount <= 0) ? true : false;
		
		// Get the amount of popups should show
		int showIAPCount = PlayerPrefs.GetInt("showIAPCount");
		// If - not 0 substract from the count
		if(showIAPCount > 0)
		{
			showIAPCount--;
			PlayerPrefs.SetInt("showIAPCount",showIAPCount);
		}	
		// The paid-offer countdown works the same way, but it is refilled with
		// gamesUntilNextIAPShown, which may be 20, 40 or 60.
		Debug.Log("showIAPCount = " + showIAPCount);
		// If we are at or under 0 for the count set the bool to true
		bool showIAPPopup = (showIAPCount <= 0) ? true : false;
		
		// Clear eligible types
		eligibleTypes.Clear();
		
		// Firework Factory
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(0))
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetBuildingPrice(0)))&& showCount)
		{
			// Building indices 0 to 3 map to Fireworks Factory, Gas Station, Car Showroom and
			// Demolition Site; vehicle indices 0 to 8 to Taxi, Trailer, Das Sporta, Police Car,
			// Ambulance, Italiano, Fire Truck, Fuel Tanker and Tank. The same pairs are repeated
			// in ActivateDisplay, BuyNotification and BuyItem and must stay in step.
			eligibleTypes.Add(NotificationType.Shop_City_Fireworks_Factory);
		}
		// Gas Station
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(1)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetBuildingPrice(1)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_City_Gas_Station);
		}
		//Car Showroom
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(2)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetBuildingPrice(2)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_City_Car_Showroom);
		}
		//Demolition Site
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(3)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetBuildingPrice(3)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_City_Demolition_Site);
		}
		
		
		// Taxi
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(0)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(0)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Taxi);
		}
		// Trailer
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(1)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(1)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Trailer);
		}
		// Das Sporta
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(2)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(2)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Das_Sporta);
		}
		// Police Car
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(3)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(3)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Police_Car);
		}
		// Ambulance
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(4)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(4)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Ambulance);
		}
		
		// Italiano
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(5)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(5)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Italiano);
		}
		// Fire Truck
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(6)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(6)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Fire_Truck);
		}
		// Fuel Tanker
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(7)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(7)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Fuel_Tanker);
		}
		// Tank
		if(!(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(8)) 
									&& (DallaVo.CurrencyManager.CanSpendCurrency(ShopPrices.GetVehiclePrice(8)))&& showCount)
		{
			eligibleTypes.Add(NotificationType.Shop_Vehicle_Tank);
		}
		
		// Stops at the first locked building or vehicle. The loop limits 4 and 9 match the index
		// ranges used above.
		bool allUnlocked = true;
		for(int i = 0; i < 4 && allUnlocked; ++i)
		{
		    if(!DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(i))
			{
				allUnlocked = false;
			}
		}
		for(int i = 0; i < 9 && allUnlocked; ++i)
		{
		    if(!DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(i))
			{
				allUnlocked = false;
			}
		}
		// Unlock All
		if(!(DallaVo.TrafficShopItemHandler.Instance.UnlockAll) && !allUnlocked 
									&& showIAPPopup)
		{
			Debug.Log("Unlock all is egigble type");
			// Offered only when the Unlock All product is not yet owned, at least one item is
			// still locked, and the paid-offer countdown has run out.
			eligibleTypes.Add(NotificationType.UnlockAll);
		}
		// Insurance fraud
		if(!(DallaVo.TrafficShopItemHandler.Instance.InsuranceFraud) 
									&& showIAPPopup)
		{
			Debug.Log("Insurance fraud is eligble type");
			eligibleTypes.Add(NotificationType.InsuranceFraud);
		}
		int doneLike = PlayerPrefs.GetInt("DoneLikeAlready");
		if((doneLike == 0) && showIAPPopup)
		{
			// Adding the entry twice gives free credits double the chance in the random pick
			// below. It also counts twice toward the list size used for the interval.
			eligibleTypes.Add(NotificationType.FreeCredits);
			eligibleTypes.Add(NotificationType.FreeCredits);
		}
		// If we cant show anymore popups then just escape from the function
		if(eligibleTypes.Count < 1)
		{
			// Nothing qualified. type keeps its old value and ActivateDisplay sees the empty list,
			// hides the panel and resumes time.
			return;	
		}
		else
		{
			// Trace: 1 eligible entry gives 20 + 2×20 = 60 games; 2 gives 40; 3 or more gives the
			// base 20. The two free-credit entries count as 2.
			gamesUntilNextIAPShown = baseGamesUntilNextIAPShown;
			for(int i = eligibleTypes.Count; i < 3; ++i)
			{
				gamesUntilNextIAPShown += incrementalGamesUntilNextIAPShown;
			}
			Debug.Log ("Eligible IAP popups = " + eligibleTypes.Count);
			Debug.Log ("Games between IAP popups = " + gamesUntilNextIAPShown);
			// Random.Range with int arguments excludes the upper bound, so every index in the list
			// can be chosen.
			int randomChoice = UnityEngine.Random.Range(0, eligibleTypes.Count);
			type = eligibleTypes[randomChoice];
		}
	}
	
	// Activate the requested notification layout and text
	private void ActivateDisplay(bool tutorial)
	{
		// The count check applies only to offer pop-ups. Tutorial and one-time calls pass true and
		// always draw, even though eligibleTypes may be empty.
		if(eligibleTypes.Count < 1 && !tutorial)
		{
			notificationParent.SetActiveRecursively(false);
			Time.timeScale = 1f;
			return;	
		}
		Debug.Log("Attempting to show notification");
		// Clear out all the old texts
		centerAlignedText.Text = string.Empty;
		priceText.Text = string.Empty;
		// All three image slots are hidden first so each case switches on only the ones it uses.
		image1.gameObject.active = false;
		image2.gameObject.active = false;
		image3.gameObject.active = false;
		
		// Now set up the correct notification texts	
		switch(type)
		{
		// Both tutorial pages reuse title and image2 animations by name; the clip names must exist
		// on those sprites.
		case NotificationType.Tutorial1:
			image2.gameObject.active = true;
			image2.PlayAnim("GetAcross");
			centerAlignedText.Text = "Keep the traffic flowing as long as you can to win credits.\n\nPlus...the bigger the crash damage, the more credits you win!";
			Combo_SkipNext();			
			break;	
		case NotificationType.Tutorial2:
			image2.gameObject.active = true;
			title.PlayAnim("Tutorial2");
			image2.PlayAnim("TrafficLights");
			centerAlignedText.Text = "Tap the screen to change the lights.\n\nIt's game over if you crash or cause a traffic jam!";
			Combo_ZeroStart();
			break;
		case NotificationType.TrafficJam:
			Debug.Log("Got into Notification type traffic jam");
			image2.gameObject.active = true;
			image2.PlayAnim("TrafficJam");
			title.PlayAnim("TrafficJam");
			centerAlignedText.Text = "If the traffic takes too long to get across, you get a traffic jam. Try to keep the vehicles flowing for a big score!";
			Combo_ZeroContinue();
			break;
		case NotificationType.Crashed:
			Debug.Log("Got into Notification type Crash");
			image2.gameObject.active = true;
			image2.PlayAnim("Crash");
			title.PlayAnim("FirstCrash");
			centerAlignedText.Text = "Oops, you caused your first crash! Don't worry though, big scores and massive crashes both earn juicy Credits!";
			Combo_ZeroContinue();
			break;
		// Shows only the title and a continue button; the score itself is shown by the high-score
		// screen that Dismiss opens afterwards.
		case NotificationType.HiScore:
			title.PlayAnim("HiScore");
			Combo_ZeroContinue();
			break;
		case NotificationType.UnlockAll:
			image2.gameObject.active = true;
			title.PlayAnim("UnlockAll");
			image2.PlayAnim("UnlockAll");
			centerAlignedText.Text = "Torch the Firework Factory! Explode the Fuel Tanker! Unlock every vehicle and building with this AWESOME one-off purchase!";
			priceText.Text = String.Empty;
			// Both countdowns are reset as soon as a paid offer is drawn, not when it is closed,
			// so skipping it still starts the full wait.
			Combo_SkipUnlock();	
			// Set the popup counts back up before the popup will appear again
			PlayerPrefs.SetInt("showIAPCount", gamesUntilNextIAPShown);
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		// The reward itself is handled by Like, which grants it only once.
		case NotificationType.FreeCredits:
			image3.gameObject.active = true;
			image3.PlayAnim("FaceBook");
			title.PlayAnim("Facebook");
			centerAlignedText.Text = "Like us on Facebook for 10,000 FREE credits. That's right, FREE! You can unlock a new vehicle with that...";
			Combo_SkipLike();	
			// Set the popup counts back up before the popup will appear again
			PlayerPrefs.SetInt("showIAPCount", gamesUntilNextIAPShown);
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		// Buying this goes straight to the store product in BuyNotification, with no credit check.
		case NotificationType.InsuranceFraud:
			image3.gameObject.active = true;
			image3.PlayAnim("Insurance");
			title.PlayAnim("Insurance");
			centerAlignedText.Text = "Earn more Credits and double your damage score! Only with the Insurance Fraud power-up.";
			priceText.Text = String.Empty;
			Combo_SkipBuy();
			// Set the popup counts back up before the popup will appear again
			PlayerPrefs.SetInt("showIAPCount", gamesUntilNextIAPShown);
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Taxi:
			image1.gameObject.active = true;
			title.PlayAnim("Taxi");
			image1.PlayAnim("Taxi");
			centerAlignedText.Text = "Why not kit out your city with an shiny yellow taxi? It's authentic and certainly likes to beeeeeeeeeep!";
			// Shop offers reset only the can-afford countdown, so paid offers keep their own
			// schedule. The price shown comes from the same ShopPrices index that BuyItem later
			// charges.
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(0).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Police_Car:
			image1.gameObject.active = true;
			title.PlayAnim("PoliceCar");
			image1.PlayAnim("PoliceCar");
			centerAlignedText.Text = "Take advantage of the siren-blazing police car, it stops the traffic so you can shoot straight across!";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(3).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Italiano:
			image1.gameObject.active = true;
			title.PlayAnim("Italiano");
			image1.PlayAnim("Italiano");
			centerAlignedText.Text = "Wow! Crashing one of these beauties will earn you THREE times as much damage! Plus it looks awesome.";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(5).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Trailer:
			image1.gameObject.active = true;
			title.PlayAnim("Trailer");
			image1.PlayAnim("Trailer");
			centerAlignedText.Text = "Ker-ching! Get double points by safely crossing the Trailer. Well, it is two vehicles in one!";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(1).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Ambulance:
			image1.gameObject.active = true;
			title.PlayAnim("Ambulance");
			image1.PlayAnim("Ambulance");
			centerAlignedText.Text = "Emergency! The Ambulance stops oncoming traffic, so use it wisely to get vehicles across!";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(4).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Fuel_Tanker:
			image2.gameObject.active = true;
			title.PlayAnim("FuelTanker");
			image2.PlayAnim("FuelTanker");
			centerAlignedText.Text = "WARNING: Fuel Tankers are EXTREMELY dangerous! Any impact will trigger a massive explosion...So what are you waiting for?!";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(7).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Fire_Truck:
			image2.gameObject.active = true;
			title.PlayAnim("FireTruck");
			image2.PlayAnim("FireTruck");
			centerAlignedText.Text = "Fire! Fire! These boys are in a rush and will stop the traffic to get through the lights super-quick.";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(6).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Das_Sporta:
			image2.gameObject.active = true;
			title.PlayAnim("DasSporta");
			image2.PlayAnim("DasSporta");
			centerAlignedText.Text = "A fine piece of German engingeering. Naturally it's worth more! Earn double damage points for crashing these wheels.";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(2).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_Vehicle_Tank:
			image2.gameObject.active = true;
			title.PlayAnim("Tank");
			image2.PlayAnim("Tank");
			centerAlignedText.Text = "The Tank is a vehicle of MASS DESTRUCTION. It will OBLITERATE whatever it crashes into. Bring on the CARNAGE!";
			priceText.Text = "ONLY " + ShopPrices.GetVehiclePrice(8).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_City_Gas_Station:
			image1.gameObject.active = true;
			title.PlayAnim("GasStation");
			image1.PlayAnim("GasStation");
			centerAlignedText.Text = "Gas Stations are notoriously flammable. This one is leaking, so it is a disaster waiting to happen. Tick. Tick. BOOM!";
			priceText.Text = "ONLY " + ShopPrices.GetBuildingPrice(1).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_City_Demolition_Site:
			image1.gameObject.active = true;
			title.PlayAnim("DemolitionSite");
			image1.PlayAnim("DemolitionSite");
			centerAlignedText.Text = "It's probably not the best idea to suspend a 10 tonne weight over a busy intersection...Oh well, what is the worst that can happen?";
			priceText.Text = "ONLY " + ShopPrices.GetBuildingPrice(3).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_City_Car_Showroom:
			image1.gameObject.active = true;
			title.PlayAnim("CarShowroom");
			image1.PlayAnim("CarShowroom");
			centerAlignedText.Text = "This outrageously expensive (and flimsy) glass showroom looks fantastic! Until a car flies through the window...";
			priceText.Text = "ONLY " + ShopPrices.GetBuildingPrice(2).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		case NotificationType.Shop_City_Fireworks_Factory:
			image1.gameObject.active = true;
			title.PlayAnim("FireworksFactory");
			image1.PlayAnim("FireworksFactory");
			centerAlignedText.Text = "If this factory ever caught fire it would be an incredibly violent display...Want to see some REAL fireworks!";
			priceText.Text = "ONLY " + ShopPrices.GetBuildingPrice(0).ToString("N0") + " CREDITS" + AffordItMessage();
			Combo_SkipBuy();
			// Only show this when the player can afford it
			PlayerPrefs.SetInt("showCanAffordCount", gamesUntilNextItemShown);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Returns one of three random lines, each starting with a newline so it sits under the price.
	/// It also moves the price label up 10 units on y, likely to make room for the extra line.
	/// </summary>
	private string AffordItMessage()
	{
		Vector3 v = priceText.transform.position;
		v.y += 10;
		priceText.transform.position = v;
		// Range(0, 3) yields 0, 1 or 2; the default branch returns the same text as case 2.
		int randomness = UnityEngine.Random.Range(0, 3);
		switch(randomness)
		{
		case 0:
			return "\nYou've got the coins";
		case 1:
			return "\nSpend your coins.";
		case 2:
			return "\nYou can afford it.";
		default:
			return "\nYou can afford it.";
		}
	}
	
	//Evaluate what "buy" should do
	private void BuyNotification()
	{
		// Each shop case checks the unlock state again, since the item may have been unlocked
		// after the offer was chosen; an already unlocked item makes Buy do nothing. UnlockAll has
		// no case here, so Buy does nothing for it.
		switch(type)
		{
		case NotificationType.Shop_Vehicle_Taxi:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(0))
			{}
			else
			{
				string name = "Taxi";
				int price = ShopPrices.GetVehiclePrice(0);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Trailer:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(1))
			{}
			else
			{
				string name = "Trailer";
				int price = ShopPrices.GetVehiclePrice(1);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Das_Sporta:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(2))
			{}
			else
			{
				string name = "Das Sporta";
				int price = ShopPrices.GetVehiclePrice(2);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Police_Car:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(3))
			{}
			else
			{
				string name = "Police Car";
				int price = ShopPrices.GetVehiclePrice(3);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Ambulance:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(4))
			{}
			else
			{
				string name = "Ambulance";
				int price = ShopPrices.GetVehiclePrice(4);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Italiano:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(5))
			{}
			else
			{
				string name = "Italiano";
				int price = ShopPrices.GetVehiclePrice(5);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Fire_Truck:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(6))
			{}
			else
			{
				string name = "Fire Truck";
				int price = ShopPrices.GetVehiclePrice(6);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Fuel_Tanker:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(7))
			{}
			else
			{
				string name = "Fuel Tanker";
				int price = ShopPrices.GetVehiclePrice(7);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_Vehicle_Tank:
			if(DallaVo.TrafficShopItemHandler.Instance.IsVehicleUnlocked(8))
			{}
			else
			{
				string name = "Tank";
				int price = ShopPrices.GetVehiclePrice(8);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_City_Fireworks_Factory:
			if(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(0))
			{}
			else
			{
				string name = "Firework Factory";
				int price = ShopPrices.GetBuildingPrice(0);
				HandlePurchasePopUps(name, price);
			}				
			break;
		case NotificationType.Shop_City_Gas_Station:
			if(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(1))
			{}
			else
			{
				string name = "Gas Station";
				int price = ShopPrices.GetBuildingPrice(1);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_City_Car_Showroom:
			if(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(2))
			{}
			else
			{
				string name = "Car Showroom";
				int price = ShopPrices.GetBuildingPrice(2);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.Shop_City_Demolition_Site:
			if(DallaVo.TrafficShopItemHandler.Instance.IsBuildingUnlocked(3))
			{}
			else
			{
				string name = "Demolition Site";
				int price = ShopPrices.GetBuildingPrice(3);
				HandlePurchasePopUps(name, price);
			}
			break;
		case NotificationType.InsuranceFraud:
			Debug.Log("Buy insurance fraud");
			// The paid purchase goes through the store manager, and the panel stays open here.
			PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifierInsurance);

			break;
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// The result comes back later through an alert delegate rather than a return value, so any
	/// state BuyItem needs must still be held in type when the user answers.
	/// </summary>
	private void HandlePurchasePopUps(string itemName, int price)
	{
		if(DallaVo.CurrencyManager.CanSpendCurrency(price))
		{
			// The delegate is set before ShowAlert so the callback for this alert goes to the
			// right handler. "Buy" is listed second, matching the buttonIndex 1 check in
			// Alert_BuyItem.
			AlertManager.SetDelegate(new EventHandler(Alert_BuyItem));
			AlertManager.ShowAlert("Buy " + itemName, "Would you like to unlock the " + itemName + " for " + price.ToString("N0") + " credits? You currently have " 
					+ DallaVo.CurrencyManager.GetCurrency().ToString("N0") + " credits.", "Cancel", "Buy");
		}
		else
		{
			// When the player cannot afford the item, the second button starts the Unlock All
			// store purchase through Alert_BuyCoins instead of buying the single item.
			string message = string.Empty;
			string nextMessage = string.Empty;
			message = string.Format("You need more Credits to unlock the {0}! Earn them by playing the game, or simply buy the Unlock All! (Price and confirmation is on the next screen)", itemName);
			nextMessage = "Next";
			AlertManager.SetDelegate(new EventHandler(Alert_BuyCoins));
			AlertManager.ShowAlert("Not enough Credits", message, "Cancel", nextMessage);
		}
	}
	
	//Actual purchase
	private void BuyItem()
	{
		// Runs only after the user confirms in the credit alert. Each case marks the shop entry
		// bought, logs an analytics event, reports the achievement, unlocks the item, deducts its
		// price and reloads the scene, in that order.
		switch(type)
		{
		case NotificationType.Shop_Vehicle_Taxi:
			string nameTaxi = "Taxi";
			// purchasedItem is looked up by the display name, so these strings must match the
			// shop's names and the cases in UnlockAchievement.
			DallaVo.ShopController.Instance.purchasedItem(nameTaxi).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameTaxi);
			UnlockAchievement(nameTaxi);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(0);			
			// Credits are removed after the unlock and before the reload, so the reloaded scene
			// starts with the new item and the reduced balance.
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(0));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Trailer:
			string nameTrailer = "Trailer";
			DallaVo.ShopController.Instance.purchasedItem(nameTrailer).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameTrailer);
			UnlockAchievement(nameTrailer);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(1);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(1));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Das_Sporta:
			string nameDasSporta = "Das Sporta";
			DallaVo.ShopController.Instance.purchasedItem(nameDasSporta).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameDasSporta);
			UnlockAchievement(nameDasSporta);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(2);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(2));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Police_Car:
			string namePoliceCar = "Police Car";
			DallaVo.ShopController.Instance.purchasedItem(namePoliceCar).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", namePoliceCar);
			UnlockAchievement(namePoliceCar);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(3);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(3));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Ambulance:
			string nameAmbulance = "Ambulance";
			DallaVo.ShopController.Instance.purchasedItem(nameAmbulance).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameAmbulance);
			UnlockAchievement(nameAmbulance);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(4);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(4));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Italiano:
			string nameItaliano = "Italiano";
			DallaVo.ShopController.Instance.purchasedItem(nameItaliano).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameItaliano);
			UnlockAchievement(nameItaliano);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(5);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(5));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Fire_Truck:
			string nameFireTruck = "Fire Truck";
			DallaVo.ShopController.Instance.purchasedItem(nameFireTruck).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameFireTruck);
			UnlockAchievement(nameFireTruck);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(6);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(6));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Fuel_Tanker:
			string nameFuelTanker = "Fuel Tanker";
			DallaVo.ShopController.Instance.purchasedItem(nameFuelTanker).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameFuelTanker);
			UnlockAchievement(nameFuelTanker);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(7);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(7));
			ReloadLevel();
			break;
		case NotificationType.Shop_Vehicle_Tank:
			string nameTank = "Tank";
			DallaVo.ShopController.Instance.purchasedItem(nameTank).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "Vehicle", nameTank);
			UnlockAchievement(nameTank);
			DallaVo.TrafficShopItemHandler.Instance.UnlockVehicle(8);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetVehiclePrice(8));
			ReloadLevel();
			break;
		case NotificationType.Shop_City_Fireworks_Factory:
			string nameFireworks = "Firework Factory";
			DallaVo.ShopController.Instance.purchasedItem(nameFireworks).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "City", nameFireworks);
			UnlockAchievement(nameFireworks);
			DallaVo.TrafficShopItemHandler.Instance.UnlockBuilding(0);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetBuildingPrice(0));
			ReloadLevel();
			break;
		case NotificationType.Shop_City_Gas_Station:
			string nameGasStation = "Gas Station";
			DallaVo.ShopController.Instance.purchasedItem(nameGasStation).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "City", nameGasStation);
			UnlockAchievement(nameGasStation);
			DallaVo.TrafficShopItemHandler.Instance.UnlockBuilding(1);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetBuildingPrice(1));
			ReloadLevel();
			break;
		case NotificationType.Shop_City_Car_Showroom:
			string nameCarshowroom = "Car Showroom";
			DallaVo.ShopController.Instance.purchasedItem(nameCarshowroom).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "City", nameCarshowroom);
			UnlockAchievement(nameCarshowroom);
			DallaVo.TrafficShopItemHandler.Instance.UnlockBuilding(2);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetBuildingPrice(2));
			ReloadLevel();
			break;
		case NotificationType.Shop_City_Demolition_Site:
			string nameDemolition = "Demolition Site";
			DallaVo.ShopController.Instance.purchasedItem(nameDemolition).purchased = true;
			FlurryController.ReportPieChartEvent("Shop Purchases", "City", nameDemolition);
			UnlockAchievement(nameDemolition);
			DallaVo.TrafficShopItemHandler.Instance.UnlockBuilding(3);			
			DallaVo.CurrencyManager.RemoveCurrency(ShopPrices.GetBuildingPrice(3));
			ReloadLevel();
			break;
		default:
			break;
		}
		// Updates the banner with the balance after any deduction. Types with no case in the
		// switch reach this point with no purchase made.
		bannerCurrency.Text = DallaVo.CurrencyManager.GetCurrency().ToString("N0");
		Dismiss();
	}
	
	/// <summary>
	/// Dismiss runs first so time is back at 1 and any pending screen flow has fired. The current
	/// scene is then loaded again so the new item appears.
	/// </summary>
	private void ReloadLevel()
	{
		Dismiss();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Matches the same display-name strings that BuyItem passes; an unknown name reports nothing.
	/// </summary>
	private void UnlockAchievement(string name)
	{
		switch(name)
		{
		case "Taxi":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Taxi);
			break;
		case "Police Car":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Police);
			break;
		case "Italiano":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Italiano);
			break;
		case "Trailer":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Trailer);
			break;
		case "Ambulance":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Ambulance);
			break;
		case "Fuel Tanker":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FuelTanker);
			break;
		case "Fire Truck":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FireTruck);
			break;
		case "Das Sporta":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_DasSporta);
			break;
		case "Tank":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Tank);
			break;
		case "Gas Station":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_GasStation);
			break;
		case "Demolition Site":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_DemolitionSite);
			break;
		case "Car Showroom":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_CarShowroom);
			break;
		case "Firework Factory":
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FireworksFactory);
			break;
		default:
			break;
		}
	}
	
	#region Combos
	/// Start
	private void Combo_ZeroStart()
	{
		// Every Combo_ method hides all buttons under buttonParent first, so only the named
		// buttons are left active.
		buttonParent.SetActiveRecursively(false);
		startButton.gameObject.active = true;	
	}
	
	/// Continue
    private void Combo_ZeroContinue()
	{
		buttonParent.SetActiveRecursively(false);
		continueButton.gameObject.active = true;	
	}
	
	/// Skip - Next
	private void Combo_SkipNext()
	{
		buttonParent.SetActiveRecursively(false);
		skipButton.gameObject.active = true;	
		nextButton.gameObject.active = true;
	}
	
	/// Skip - Like
	private void Combo_SkipLike()
	{
		buttonParent.SetActiveRecursively(false);
		skipButton.gameObject.active = true;	
		likeButton.gameObject.active = true;
	}
	
	/// Skip - Buy
	private void Combo_SkipBuy()
	{
		buttonParent.SetActiveRecursively(false);
		skipButton.gameObject.active = true;	
		buyButton.gameObject.active = true;
		// The price label is switched on here only for InsuranceFraud; shop offers leave it in
		// whatever state it already had.
		if(type == NotificationType.InsuranceFraud)
		{
			priceText.gameObject.active = true;	
		}
	}
	/// Skip - Unlock
	private void Combo_SkipUnlock()
	{
		buttonParent.SetActiveRecursively(false);
		skipButton.gameObject.active = true;	
		unlockButton.gameObject.active = true;
		priceText.gameObject.active = true;	
	}
	#endregion
	#region Alert Delegates
	/// <summary>
	/// The delegate for buying an item with credits
	/// </summary>
	public void Alert_BuyItem( object sender, EventArgs e )
	{
		// The cast assumes AlertManager passes AlertEventArgs. Index 1 is the second button,
		// "Buy"; any other button closes the alert without buying.
		AlertEventArgs args = (AlertEventArgs)e;
		if(args.buttonIndex == 1)
		{
			BuyItem();			
		}
	}
	/// <summary>
	/// The delegate for a premium purchase
	/// </summary>
	public void Alert_BuyCoins( object sender, EventArgs e )
	{
		
		AlertEventArgs args = (AlertEventArgs)e;
		if(args.buttonIndex == 1)
		{
			Debug.Log ("Buy coins deligate");
			// The spinner is started before the Unlock All purchase so there is a visible wait
			// state while the store responds.
			PurchaseManager.Instance.StartSpinnerCoroutine();
			PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifierUnlockAll);
		}
	}

	#endregion
}
