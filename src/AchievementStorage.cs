/*
 * Keeps running totals of gameplay events, such as vehicles set on fire, buildings hit, vehicles
 * passed without stopping and game overs, and turns them into saved counts and achievement
 * reports. The constructor loads each counter from PlayerPrefs into both a START copy and a live
 * copy. Game code changes the live copies through the properties, and ReportAccumulations writes
 * back only counters that grew since loading and reports the matching achievement through
 * ChallengeData once a counter reaches its threshold. The START copies are set only in the
 * constructor, so every call compares against the values loaded at startup, and a counter past its
 * threshold is reported again on each later call.
 */
using DallaVo;
using UnityEngine;


	public sealed class AchievementStorage : SingletonBase<AchievementStorage>
	{
	    // keeps track of internal data while game is open but hasnt been saved before exit!
	    // internal varibales
	    private int STARTvehiclesOnFire;
	    private int STARTfuelTankersHit;
	    private int STARTtanksHit;
	    private int STARTcraneHit;
	    private int STARTshowroomHit;
	    private int STARTstationHit;
	    private int STARTcaravanHit;
	    private int STARTgameOvers;
	    private int STARTlorryNoStop;
	    private int STARTpoliceNoStop;
	    private int STARTfireTruckNoStop;
	    private int STARTtaxiNoStop;
	    private int STARTambulanceNoStop;
	    private int STARTtotalNoStop;


	    /// <summary>
	    /// Live counts: callers change these through the properties, and no range is enforced, so
	    /// any int value is kept.
	    /// </summary>
	    private int vehiclesOnFire;
	    private int fuelTankersHit;
	    private int tanksHit;
	    private int craneHit;
	    private int showroomHit;
	    private int stationHit;
	    private int caravanHit;
	    private int gameOvers;
	    private int lorryNoStop;
	    private int policeNoStop;
	    private int fireTruckNoStop;
	    private int taxiNoStop;
	    private int ambulanceNoStop;
	    private int totalNoStop;




	    /// <summary>
	    /// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install starts every counter
	    /// at 0. Each key here must match the one ReportAccumulations writes, or saves and loads
	    /// would use different entries.
	    /// </summary>
	    private AchievementStorage()
	    {
	        STARTvehiclesOnFire = vehiclesOnFire = PlayerPrefs.GetInt("VehiclesOnFire");
	        STARTfuelTankersHit = fuelTankersHit = PlayerPrefs.GetInt("TankerHit");
	        STARTtanksHit = tanksHit = PlayerPrefs.GetInt("TankHit");
	        STARTcraneHit = craneHit = PlayerPrefs.GetInt("CraneHit");
	        STARTshowroomHit = showroomHit = PlayerPrefs.GetInt("ShowroomHit");
	        STARTstationHit = stationHit = PlayerPrefs.GetInt("StationHit");
	        STARTcaravanHit = caravanHit = PlayerPrefs.GetInt("CaravanHit");

	        STARTgameOvers = gameOvers = PlayerPrefs.GetInt("GameOvers");


	        STARTlorryNoStop = lorryNoStop = PlayerPrefs.GetInt("LorryNoStop");
	        STARTpoliceNoStop = policeNoStop = PlayerPrefs.GetInt("PoliceNoStop");
	        STARTfireTruckNoStop = fireTruckNoStop = PlayerPrefs.GetInt("FireTruckNoStop");
	        STARTtaxiNoStop = taxiNoStop = PlayerPrefs.GetInt("TaxiNoStop");
	        STARTambulanceNoStop = ambulanceNoStop = PlayerPrefs.GetInt("AmbulanceNoStop");
	        STARTtotalNoStop = totalNoStop = PlayerPrefs.GetInt("TotalNoStop");
	    }


	    /// <summary>
	    /// Plain accessors with no side effects. Nothing is saved until ReportAccumulations runs,
	    /// and a value set below its START copy is never saved.
	    /// </summary>
	    public int VehiclesOnFire
	    {
	        get { return vehiclesOnFire; }
	        set { vehiclesOnFire = value;  }
	    }

	    public int FuelTankerHit
	    {
	        get { return fuelTankersHit; }
	        set { fuelTankersHit = value; }
	    }

	    public int TankHit
	    {
	        get { return tanksHit; }
	        set { tanksHit = value; }
	    }

	    public int CraneHit
	    {
	        get { return craneHit; }
	        set { craneHit = value; }
	    }

	    public int ShowroomHit
	    {
	        get { return showroomHit; }
	        set { showroomHit = value; }
	    }

	    public int StationHit
	    {
	        get { return stationHit; }
	        set { stationHit = value; }
	    }

	    public int CaravanHit
	    {
	        get { return caravanHit; }
	        set { caravanHit = value; }
	    }

	    public int GameOvers
	    {
	        get { return gameOvers; }
	        set { gameOvers = value; }
	    }

	    public int LorryNoStop
	    {
	        get { return lorryNoStop; }
	        set { lorryNoStop = value; }
	    }

	    public int PoliceNoStop
	    {
	        get { return policeNoStop; }
	        set { policeNoStop = value; }
	    }

	    public int FireTruckNoStop
	    {
	        get { return fireTruckNoStop; }
	        set { fireTruckNoStop = value; }
	    }

	    public int TaxiNoStop
	    {
	        get { return taxiNoStop; }
	        set { taxiNoStop = value; }
	    }
	    
	    public int AmbulanceNoStop
	    {
	        get { return ambulanceNoStop; }
	        set { ambulanceNoStop = value; }
	    }

	    public int TotalNoStop
	    {
	        get { return totalNoStop; }
	        set { totalNoStop = value; }
	    }



	    /// <summary>
	    /// Each counter is handled on its own: save it if it grew, then test its threshold. For
	    /// example, loaded 98 and now 101 saves 101 and reports Pyromaniac because 101 &gt;= 100.
	    /// Loaded 120 and still 120 saves nothing and reports nothing, even though 120 is past the
	    /// threshold.
	    /// </summary>
	    public void ReportAccumulations()
	    {
            if (vehiclesOnFire > STARTvehiclesOnFire)
	        {
                PlayerPrefs.SetInt("VehiclesOnFire", vehiclesOnFire);
                // The threshold check sits inside the growth check, so reaching it needs at least
                // one new event since loading.
                if (vehiclesOnFire >= 100)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDPyromaniac);
	            }
	        }

            if (fuelTankersHit > STARTfuelTankersHit)
	        {
                // The key is TankerHit even though the field is fuelTankersHit; the constructor
                // loads the same key.
                PlayerPrefs.SetInt("TankerHit", fuelTankersHit);
                if (fuelTankersHit >= 100)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDKaboom);
	            }
	        }

            if (tanksHit > STARTtanksHit)
	        {
                PlayerPrefs.SetInt("TankHit", tanksHit);
                if (tanksHit >= 10)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDMerciless);
	            }
	        }

            if (craneHit > STARTcraneHit)
	        {
                PlayerPrefs.SetInt("CraneHit", craneHit);
                if (craneHit >= 15)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDPendulum);
	            }
	        }

            if (showroomHit > STARTshowroomHit)
	        {
                PlayerPrefs.SetInt("ShowroomHit", showroomHit);
                if (showroomHit >= 5)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDGlasshouse);
	            }
	        }

            if (stationHit > STARTstationHit)
	        {
                PlayerPrefs.SetInt("StationHit", stationHit);
                if (stationHit >= 7)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDPetrolBomb);
	            }
	        }

            if (caravanHit > STARTcaravanHit)
	        {
                PlayerPrefs.SetInt("CaravanHit", caravanHit);
                if (caravanHit >= 50)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDHolidayNightmare);
	            }
	        }

            if (gameOvers > STARTgameOvers)
	        {
                PlayerPrefs.SetInt("GameOvers", gameOvers);
                // The thresholds differ per counter: 100, 100, 10, 15, 5, 7, 50 and 500 above,
                // then 25, 100, 50, 75, 25 and 500 below.
                if (gameOvers >= 500)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDScrapMetal);
	            }
	        }
            if (lorryNoStop > STARTlorryNoStop)
	        {
                PlayerPrefs.SetInt("LorryNoStop", lorryNoStop);
                if (lorryNoStop >= 25)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDDelivery);
	            }
	        }
            if (policeNoStop > STARTpoliceNoStop)
	        {
                PlayerPrefs.SetInt("PoliceNoStop", policeNoStop);
                if (policeNoStop >= 100)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementID911);
	            }
	        }
            if (fireTruckNoStop > STARTfireTruckNoStop)
	        {
                PlayerPrefs.SetInt("FireTruckNoStop", fireTruckNoStop);
                if (fireTruckNoStop >= 50)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDFireman);
	            }
	        }
            if (taxiNoStop > STARTtaxiNoStop)
	        {
                PlayerPrefs.SetInt("TaxiNoStop", taxiNoStop);
                if (taxiNoStop >= 75)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDCabby);
	            }
	        }
            if (ambulanceNoStop > STARTambulanceNoStop)
	        {
                PlayerPrefs.SetInt("AmbulanceNoStop", ambulanceNoStop);
                if (ambulanceNoStop >= 25)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDParamedic);
	            }
	        }
            // totalNoStop is kept and saved as its own counter; it is not computed here from the
            // per-vehicle counts.
            if (totalNoStop > STARTtotalNoStop)
	        {
                PlayerPrefs.SetInt("TotalNoStop", totalNoStop);
                if (totalNoStop >= 500)
	            {
	                ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDGoGoGo);
	            }
	        }
            
	    }
	    
	}
