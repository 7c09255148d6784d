/*
 * Singleton that holds the achievement table and reports progress through an OpenFeint facade. Its
 * private constructor runs once through SingletonBase. It creates the facade and fills a
 * dictionary that maps each achievement key string to two service identifiers and an icon path.
 * ReportAchievement looks a key up, parses its OpenFeint identifier as an integer and unlocks it,
 * while ReportLeaderBoardScores submits score and damage. Both do nothing until the facade is
 * initialised and the user is logged in. AskLoginOF shows an opt-in alert whose answer reaches
 * PopUp_OF, which can store the opt-in and call LoginOF.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DallaVo;

public class ChallengeData : DallaVo.SingletonBase<ChallengeData>
{
	/// <summary>
	/// These are the key strings for the achievement table, and callers pass these fields to
	/// ReportAchievement. They are mutable statics read while the constructor builds the table, so
	/// a value changed afterwards no longer matches any stored key.
	/// </summary>
	public static string AchievementIDDamage1 = "Damage1";
	public static string AchievementIDDamage2 = "Damage2";
	public static string AchievementIDDamage3 = "Damage3";
	public static string AchievementIDDamage4 = "Damage4";
	public static string AchievementIDDamage5 = "Damage5";
	public static string AchievementIDScore1 = "Score1";
	public static string AchievementIDScore2 = "Score2";
	public static string AchievementIDScore3 = "Score3";
	public static string AchievementIDScore4 = "Score4";
	public static string AchievementIDScore5 = "Score5";
	public static string AchievementIDFacebookPost = "FacebookPost";
	public static string AchievementIDFacebookLike = "FacebookLike";
	public static string AchievementIDTwitterPost = "TwitterPost";
	public static string AchievementIDEmail = "Email";
	public static string AchievementIDMoreGames = "MoreGames";
	public static string AchievementIDShop_Taxi = "ShopTaxi";
	public static string AchievementIDShop_Police = "ShopPolice";
	public static string AchievementIDShop_Italiano = "ShopItaliano";
	public static string AchievementIDShop_Trailer = "ShopTrailer";
	public static string AchievementIDShop_Ambulance = "ShopAmbulance";
	public static string AchievementIDShop_FuelTanker = "ShopFuelTanker";
	public static string AchievementIDShop_FireTruck = "ShopFireTruck";
	public static string AchievementIDShop_DasSporta = "ShopDasSporta";
	public static string AchievementIDShop_Tank = "ShopTank";
	public static string AchievementIDShop_GasStation = "ShopGasStation";
	public static string AchievementIDShop_DemolitionSite = "ShopDemolitionSite";
	public static string AchievementIDShop_CarShowroom = "ShopCarShowroom";
	public static string AchievementIDShop_FireworksFactory = "ShopFireworksFactory";
	public static string AchievementIDPyromaniac = "Pyromaniac";
	public static string AchievementIDShowTime = "ShowTime";
	public static string AchievementIDKaboom = "Kaboom";
	public static string AchievementIDMerciless = "Merciless";
	public static string AchievementIDPendulum = "Pendulum";
	/// <summary>
	/// The key string is "GlassHouse" with a capital H. Dictionary string lookups are
	/// case-sensitive by default, so a hand-typed "Glasshouse" would not be found.
	/// </summary>
	public static string AchievementIDGlasshouse = "GlassHouse";
	public static string AchievementIDPetrolBomb = "PetrolBomb";
	public static string AchievementIDHolidayNightmare = "HolidayNightmare";
	public static string AchievementIDScrapMetal = "ScrapMetal";
	public static string AchievementIDDelivery = "Delivery";
	/// <summary>
	/// Here the key and icon name are the text "911". Only the OpenFeint identifier of an entry is
	/// ever parsed as a number.
	/// </summary>
	public static string AchievementID911 = "911";
	public static string AchievementIDFireman = "Fireman";
	public static string AchievementIDCabby = "Cabby";
	public static string AchievementIDParamedic = "Paramedic";
	public static string AchievementIDGoGoGo = "GoGoGo";
	public static string AchievementIDMaster = "TrafficMaster";
	
    /// <summary>
    /// These four values are the arguments LoginOF passes to the facade's Init.
    /// </summary>
    public static readonly string appName	= "Traffic Panic 3D";
    public static readonly string id = "YOUR_OPENFEINT_APP_ID";
    public static readonly string key = "YOUR_OPENFEINT_PRODUCT_KEY";
    public static readonly string secret = "YOUR_OPENFEINT_PRODUCT_SECRET";
    
    /// <summary>
    /// Each value is one table row. mainKey repeats the dictionary key, OFidentifier is what
    /// ReportAchievement parses and unlocks, GCidentifier is stored but not read in this class, and
    /// imageFilePath is "AchievementIcons/" followed by the key.
    /// </summary>
    public struct Achievement
    {
        public string mainKey;
        public string GCidentifier;
        public string OFidentifier;
        public string imageFilePath;
    }
    
    // leaderboard IDs for each platform
	public static readonly string AndroidLeaderIDScore	= "996786";
	/// <summary>
	/// Both leaderboard IDs go to SubmitScore as strings, score first and damage second.
	/// </summary>
	public static readonly string AndroidLeaderIDDamage	= "996776";
	
	/// <summary>
	/// This dictionary is filled only in the constructor and afterwards is only read.
	/// </summary>
	private Dictionary<string, Achievement> structFromKey;
	/// <summary>
	/// Shared facade, created by the constructor while initialized is still false.
	/// </summary>
	private static OpenFeintFacade openFeint = null;
	
	/// <summary>
	/// The constructor sets this to true once it has created the facade.
	/// </summary>
	public static bool initialized = false;
	public int maxAchievements = 40;
	
	
	private ChallengeData() { // Force use of the Instance property
		
		// The guard means only the first construction creates the facade.
		if (initialized == false)
		{
			initialized = true;
			openFeint = new OpenFeintFacade();
		}
		
		// A repeated key in the calls below makes Dictionary.Add throw, and the singleton's
		// construction fails with it.
		structFromKey = new Dictionary<string, Achievement>();
		
		// Each call passes the key, the second-service identifier, the OpenFeint identifier as a
		// digit string, and the icon path. The OpenFeint identifier must stay digit-only, because
		// ReportAchievement parses it with int.Parse.
		SetUpAchievement(AchievementIDDamage1,
		                 "com.dallavo.trafficpanic3d.damage.1",
		                 "1392892",
		                 "AchievementIcons/"+AchievementIDDamage1);
		
		SetUpAchievement(
			AchievementIDDamage2,
			"com.dallavo.trafficpanic3d.damage.2",
			"1393012",
			"AchievementIcons/"+AchievementIDDamage2);
		
		SetUpAchievement(
			AchievementIDDamage3,
			"com.dallavo.trafficpanic3d.damage.3",
			"1395102",
			"AchievementIcons/"+AchievementIDDamage3);
		
		SetUpAchievement(
			AchievementIDDamage4,
			"com.dallavo.trafficpanic3d.damage.4",
			"1392932",
			"AchievementIcons/"+AchievementIDDamage4);
		
		SetUpAchievement(
			AchievementIDDamage5,
			"com.dallavo.trafficpanic3d.damage.5",
			"1392902",
			"AchievementIcons/"+AchievementIDDamage5);
		
		SetUpAchievement(
			AchievementIDScore1,
			"com.dallavo.trafficpanic2.score.1000points",
			"1393022",
			"AchievementIcons/"+AchievementIDScore1);
				
		SetUpAchievement(
			AchievementIDScore2,
			"com.dallavo.trafficpanic2.score.5000points",
			"1393042",
			"AchievementIcons/"+AchievementIDScore2);
				
		SetUpAchievement(
			AchievementIDScore3,
			"com.dallavo.trafficpanic2.score.15000points",
			"1393072",
			"AchievementIcons/"+AchievementIDScore3);
				
		SetUpAchievement(
			AchievementIDScore4,
			"com.dallavo.trafficpanic2.score.50000points",
			"1393092",
			"AchievementIcons/"+AchievementIDScore4);
				
		SetUpAchievement(
			AchievementIDScore5,
			"com.dallavo.trafficpanic2.score.100000points",
			"1393112",
			"AchievementIcons/"+AchievementIDScore5);
		
		SetUpAchievement(
			AchievementIDFacebookPost,
			"com.dallavo.trafficpanic2.facebook",
			"1393132",
			"AchievementIcons/"+AchievementIDFacebookPost);
				
		SetUpAchievement(
			AchievementIDFacebookLike,
			"com.dallavo.trafficpanic2.facebook.like",
			"1393152",
			"AchievementIcons/"+AchievementIDFacebookLike);
				
		SetUpAchievement(
			AchievementIDTwitterPost,
			"com.dallavo.trafficpanic2.twitter",
			"1393162",
			"AchievementIcons/"+AchievementIDTwitterPost);
				
		SetUpAchievement(
			AchievementIDEmail,
			"com.dallavo.trafficpanic2.email",
			"1393202",
			"AchievementIcons/"+AchievementIDEmail);
		
		SetUpAchievement(
			AchievementIDMoreGames,
			"com.dallavo.trafficpanic2.moregames",
			"1393222",
			"AchievementIcons/"+AchievementIDMoreGames);
		
		// Shop entries use constants whose names contain "Shop_", while the key strings themselves
		// have no underscore, for example "ShopTaxi".
		SetUpAchievement(
			AchievementIDShop_Taxi,
			"com.dallavo.trafficpanic2.shoptaxi",
			"1384632",
			"AchievementIcons/"+AchievementIDShop_Taxi);
				
		SetUpAchievement(
			AchievementIDShop_Police,
			"com.dallavo.trafficpanic2.shoppolice",
			"1388382",
			"AchievementIcons/"+AchievementIDShop_Police);
				
		SetUpAchievement(
			AchievementIDShop_Italiano,
			"com.dallavo.trafficpanic2.shopitaliano",
			"1388392",
			"AchievementIcons/"+AchievementIDShop_Italiano);
				
		SetUpAchievement(
			AchievementIDShop_Trailer,
			"com.dallavo.trafficpanic2.shoptrailer",
			"1388402",
			"AchievementIcons/"+AchievementIDShop_Trailer);
				
		SetUpAchievement(
			AchievementIDShop_Ambulance,
			"com.dallavo.trafficpanic2.shopambulance",
			"1388412",
			"AchievementIcons/"+AchievementIDShop_Ambulance);
				
		SetUpAchievement(
			AchievementIDShop_FuelTanker,
			"com.dallavo.trafficpanic2.shopfueltanker",
			"1388422",
			"AchievementIcons/"+AchievementIDShop_FuelTanker);
				
		SetUpAchievement(
			AchievementIDShop_FireTruck,
			"com.dallavo.trafficpanic2.shopfiretruck",
			"1388432",
			"AchievementIcons/"+AchievementIDShop_FireTruck);
				
		SetUpAchievement(
			AchievementIDShop_DasSporta,
			"com.dallavo.trafficpanic2.shopdassporta",
			"1388442",
			"AchievementIcons/"+AchievementIDShop_DasSporta);
				
		SetUpAchievement(
			AchievementIDShop_Tank,
			"com.dallavo.trafficpanic2.shoptank",
			"1388452",
			"AchievementIcons/"+AchievementIDShop_Tank);
				
		SetUpAchievement(
			AchievementIDShop_GasStation,
			"com.dallavo.trafficpanic2.refuel",
			"1392822",
			"AchievementIcons/"+AchievementIDShop_GasStation);
				
		SetUpAchievement(
			AchievementIDShop_DemolitionSite,
			"com.dallavo.trafficpanic2.crazycrane",
			"1392832",
			"AchievementIcons/"+AchievementIDShop_DemolitionSite);
				
		SetUpAchievement(
			AchievementIDShop_CarShowroom,
			"com.dallavo.trafficpanic2.carsalesman",
			"1392872",
			"AchievementIcons/"+AchievementIDShop_CarShowroom);
				
		SetUpAchievement(
			AchievementIDShop_FireworksFactory,
			"com.dallavo.trafficpanic2.rocketpower",
			"1392882",
			"AchievementIcons/"+AchievementIDShop_FireworksFactory);
				
		SetUpAchievement(
			AchievementIDPyromaniac,
			"com.dallavo.trafficpanic2.pyromaniac",
			"1393242",
			"AchievementIcons/"+AchievementIDPyromaniac);
				
		SetUpAchievement(
			AchievementIDShowTime,
			"com.dallavo.trafficpanic2.showtime",
			"1393262",
			"AchievementIcons/"+AchievementIDShowTime);
				
		SetUpAchievement(
			AchievementIDKaboom,
			"com.dallavo.trafficpanic2.kaboom",
			"1393292",
			"AchievementIcons/"+AchievementIDKaboom);
				
		SetUpAchievement(
			AchievementIDMerciless,
			"com.dallavo.trafficpanic2.merciless",
			"1393302",
			"AchievementIcons/"+AchievementIDMerciless);
				
		SetUpAchievement(
			AchievementIDPendulum,
			"com.dallavo.trafficpanic2.pendulum",
			"1393312",
			"AchievementIcons/"+AchievementIDPendulum);
				
		SetUpAchievement(
			AchievementIDGlasshouse,
			"com.dallavo.trafficpanic2.glasshouse",
			"1393332",
			"AchievementIcons/"+AchievementIDGlasshouse);
				
		SetUpAchievement(
			AchievementIDPetrolBomb,
			"com.dallavo.trafficpanic2.petrolbomb",
			"1393372",
			"AchievementIcons/"+AchievementIDPetrolBomb);
				
		SetUpAchievement(
			AchievementIDHolidayNightmare,
			"com.dallavo.trafficpanic2.holidaynightmare",
			"1393382",
			"AchievementIcons/"+AchievementIDHolidayNightmare);
				
		SetUpAchievement(
			AchievementIDScrapMetal,
			"com.dallavo.trafficpanic2.scrapmetal",
			"1393392",
			"AchievementIcons/"+AchievementIDScrapMetal);
				
		SetUpAchievement(
			AchievementIDDelivery,
			"com.dallavo.trafficpanic2.delivery",
			"1393402",
			"AchievementIcons/"+AchievementIDDelivery);
				
		SetUpAchievement(
			AchievementID911,
			"com.dallavo.trafficpanic2.911",
			"1393412",
			"AchievementIcons/"+AchievementID911);
				
		SetUpAchievement(
			AchievementIDFireman,
			"com.dallavo.trafficpanic2.fireman",
			"1393422",
			"AchievementIcons/"+AchievementIDFireman);
				
		SetUpAchievement(
			AchievementIDCabby,
			"com.dallavo.trafficpanic2.cabby",
			"1393432",
			"AchievementIcons/"+AchievementIDCabby);
				
		SetUpAchievement(
			AchievementIDParamedic,
			"com.dallavo.trafficpanic2.paramedic",
			"1393442",
			"AchievementIcons/"+AchievementIDParamedic);
				
		SetUpAchievement(
			AchievementIDGoGoGo,
			"com.dallavo.trafficpanic2.gogogo",
			"1393452",
			"AchievementIcons/"+AchievementIDGoGoGo);
				
		// The key string for AchievementIDMaster is "TrafficMaster", so callers must use the
		// constant rather than a string built from its name.
		SetUpAchievement(
			AchievementIDMaster,
			"com.dallavo.trafficpanic2.trafficmaster",
			"1393462",
			"AchievementIcons/"+AchievementIDMaster);
				
	}
	
	/// <summary>
	/// Builds a row from the four arguments and adds it. Rows are found by key, so the order of the
	/// constructor calls does not matter.
	/// </summary>
	private void SetUpAchievement(string mainKey, string GCIdentifier, string OFIdentifier, string imageFilePath)
	{
		Achievement newAchievement;
		
		newAchievement = new Achievement();
		newAchievement.mainKey = mainKey;
		newAchievement.GCidentifier = GCIdentifier;
		newAchievement.OFidentifier = OFIdentifier;
		newAchievement.imageFilePath = imageFilePath;
					
		this.AddAchievementToStruct(newAchievement);
	}
				
	
  	/// <summary>
  	/// Dictionary.Add throws ArgumentException when mainKey is already present, so each key can be
  	/// set up only once.
  	/// </summary>
  	private void AddAchievementToStruct(Achievement achievement)
	{
		structFromKey.Add(achievement.mainKey, achievement);
	}
	
	/// <summary>
	/// An unknown key makes the indexer throw KeyNotFoundException. The struct is returned as a
	/// copy, so editing it leaves the table unchanged.
	/// </summary>
	public Achievement RetrieveStructsWithKey(string key)
	{
		return structFromKey[key];
	}
	
	/// <summary>
	/// Silently does nothing unless the facade is initialised and the user is logged in. Only then
	/// is the key looked up, so an unknown key throws only while logged in.
	/// </summary>
	public void ReportAchievement(string dataClassID)
	{
		if(openFeint.isInitialized() && openFeint.isUserLoggedIn() )
		{
			//get identifier
        	string strAchievementIdentifier = RetrieveStructsWithKey(dataClassID).OFidentifier;
			//do achievement
			int intAchievementIdentifier = int.Parse(strAchievementIdentifier);
        	// For example, Damage1 maps to "1392892", which int.Parse turns into 1392892 before it
        	// is unlocked. A non-numeric identifier would throw FormatException before reaching
        	// this call.
        	openFeint.UnlockAchievement(intAchievementIdentifier);
		}
	}
	
	/// <summary>
	/// Submits both values under the fixed IDs on every call. As with ReportAchievement, nothing is
	/// sent while logged out or uninitialised.
	/// </summary>
	public void ReportLeaderBoardScores(int score, int damage)
	{
		if(openFeint.isInitialized() && openFeint.isUserLoggedIn() )
		{
			openFeint.SubmitScore(AndroidLeaderIDScore, score);
			openFeint.SubmitScore(AndroidLeaderIDDamage, damage);
		}
	}
	
	/// <summary>
	/// Registers PopUp_OF as the alert handler before showing the prompt, so the chosen button is
	/// delivered there.
	/// </summary>
	public void AskLoginOF()
	{
		AlertManager.SetDelegate( this.PopUp_OF );
		AlertManager.ShowAlert("Enable OpenFeint", "You're just one click away from gaming with your friends!", "No thanks. I don't like fun.", "Enable & Start playing!");
	}
	
	/// <summary>
	/// Init runs only while the facade is neither initialised nor logged in, so calls made after
	/// Init has run do nothing.
	/// </summary>
	public void LoginOF()
	{
		//only do with first time
		if(openFeint.isUserLoggedIn() == false && openFeint.isInitialized() == false)
		{
			openFeint.Init(appName, key, secret, id, 1);
		}
	}
	
	/// <summary>
	/// Expects AlertEventArgs, and any other EventArgs makes the cast throw InvalidCastException.
	/// Button index 1 stores OFEnabled = 1 in PlayerPrefs and starts login; every other index
	/// changes nothing.
	/// </summary>
	public void PopUp_OF(object sender, EventArgs e)
	{
		AlertEventArgs alertArgs = (AlertEventArgs)e;
		
		if(alertArgs.buttonIndex == 1)
		{
			PlayerPrefs.SetInt("OFEnabled", 1);
			LoginOF();
		}
	}
}
