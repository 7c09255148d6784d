/*
 * Runs one round of the traffic game. Start resets state and loads the building models. While play
 * lasts, each Update switches the player's lights between stop and go on the main button. Once
 * GameOver is set, it plays the camera animation and waits for a tap, then saves new bests,
 * reports achievements and leaderboard scores, awards capped cash and brings in the game-over
 * screen. Vehicles call back in for points, damage, stop decisions and sounds.
 */
using UnityEngine;
using System.Collections;
using DallaVo;

public class GameManager : MonoBehaviour 
{
	// CONSTANTS
	private const int MAX_CLIPS_PLAYED_IN_A_FRAME = 3;
	/// <summary>
	/// Set on the first Escape press so the return to the menu starts only once.
	/// </summary>
	private bool quitting = false;

	// SCRIPT VARIABLES
    private bool gameOver = true;
    public VehicleController[] allowedVehicles;
    public LaneController[] lanes;
    public Camera mainTrafficCamera;
    private bool trafficJam = false;
    private bool bringInGameOver = false;
    
    // SCORE VARIABLES
    public int score = 0;
	public int damageScore =0;
    
    
    // CASH VARIABLES
    public int cash = 0;
    private float _damage  = 0;
    public float damage { get { return _damage; } set { _damage = value; } }
    
    /// <summary>
    /// Damage is doubled while the InsuranceFraud shop item is active, so 4 becomes 8. Update turns
    /// the running total into damageScore.
    /// </summary>
    public void AwardDamage(float d) {
		if(TrafficShopItemHandler.Instance.InsuranceFraud)
			d *= 2;
		damage += d;
	}
    
    // SOUND VARIABLES
    private bool stop = false;
    /// <summary>
    /// Level time when stop last turned true; PlaySkid compares against it.
    /// </summary>
    private float timeSinceStop = 0f;
    
    // GAME VARIABLES
    public float acceleration;
    public float stoppingDistance;
    public float maxWaitTime;
    public float costPerDamage;
    /// <summary>
    /// Counts down from maxResetTimer after game over. A tap is accepted once it falls below
    /// maxResetTimer - minResetTimer.
    /// </summary>
    private float resetTimer;
    public float maxResetTimer = 5f;
    public float minResetTimer = 1f;
    
    // AUDIO LIST
    public AudioClip lightsGoClick;
    public AudioClip lightsStopClick;
    public AudioClip accelerationSoundCar;
    public AudioClip accelerationSoundSports;
    public AudioClip accelerationSoundTruck;
    public AudioClip skid1Sound;
    public AudioClip skid2Sound;
    public AudioClip skid3Sound;
    public AudioClip crash1Sound;
    public AudioClip crash2Sound;
    public AudioClip crash3Sound;
    public AudioClip crash4Sound;
    public AudioClip beepBeepSound;
    public AudioClip beeeeeeepSound;
    public AudioClip sirenPolice;
    public AudioClip sirenAmbulance;
    public AudioClip sirenFire;
    public AudioClip alarm1;
    public AudioClip alarm2;
    public AudioClip alarm3;
    public AudioClip alarm4;
    public AudioClip alarm5;
	public AudioClip explosion;
	public AudioClip cannon;
	public AudioClip fireworks;
	public AudioClip maxPoints;
	
	public UIButton mainButton;
	public UIStateToggleBtn trafficLights;
	
	public bool playerTruck; // if player is TRUCK
	public bool playerBus; // if player is BUS
    
    // GUI VARIABLES
    public SpriteText gameScoreText;
    public SpriteText gameTotalCashText;
	public SpriteText hiscoreMessage;
	public SpriteText hiscoreValue;
	public Light mainSceneLight;
	private Color startColor;
	public Color afterExplosionColor = new Color(0.345098f,0.168627f,0.015686f);
	public bool hadExplosion = false;
	private float lightChangeStart;
	
	// GUI ELEMENTS TO ENABLE/DISABLE
	public GameObject pausebutton;
	public GameObject scorebackground;
	public GameObject damageText;
	public GameObject damageTextBase;
	public UIPanelBase loadingPanel;
	public PackedSprite gameOverTitleSprite;
	
	/// <summary>
	/// Update resets this each frame; AudioPlayedThisFrame lets at most MAX_CLIPS_PLAYED_IN_A_FRAME
	/// sound requests through before then.
	/// </summary>
	public int clipsPlayedThisFrame = 0;
	public int best = 0;
	public int bestDamage = 0;
	public bool betterScore = false;
	public bool betterDamage = false;
	public int playsUntilHiscore = 1;
	
	// new containers for scripts and prefabs
	public SpecialEffectsManager sfxManager;
	public VehicleController taxi;
	public VehicleController trailer;
	public VehicleController fuelTanker;
	public VehicleController italiano;
	public VehicleController dassporta;
	public VehicleController tank;
	public VehicleController policeCar;
	public VehicleController ambulance;
	public VehicleController fireTruck;
	
	public ArrayList flames = new ArrayList();
	
	/// <summary>
	/// Emergency vehicles now inside the trigger zone. While this is above zero, lanes the player
	/// does not control are told to stop.
	/// </summary>
	private int noEmergencyVehicles = 0;
	
	/// <summary>
	/// Static, so it survives scene reloads. Start adds one per round, and it drops back to 0 when
	/// a first-jam or first-crash notification is shown.
	/// </summary>
	public static int replays;
	
	// display lane information on screen;
	public LaneScore laneScore1;
	public LaneScore laneScore2;
	public LaneScore laneScore3;
	
	private bool animateCamera = false;
	private bool notificationShown=false;
	public static int tipFrequency = 6;
	
	/// <summary>
	/// playAudio is the 0.1 second gate between clips. allowTouch keeps one press from toggling the
	/// lights on several frames.
	/// </summary>
	private bool playAudio = true;
	private bool allowTouch = true;
	
	// public gets/sets
	
    public void Restart()
    {
        // Clears the score, flags and emergency count; damage, cash and the best-score flags are
        // left as they are.
        score = 0;
        gameOver = false;
        trafficJam = false;
        stop = true;
        timeSinceStop = 0f;
        noEmergencyVehicles = 0;
		damageText.active = false;
		damageTextBase.active = false;
    }
	
	private void Start()
	{
		Restart();
		
		// dont want to have time messed up from pausing etc
		Time.timeScale = 1.0f;
		
		TextManager.Instance.HideContinueText();
		
		CameraManager.Instance.CollisionObjects.Clear();
		
		// get the hiscore from the device
		best = PlayerPrefs.GetInt("best");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts both bests at 0.
		bestDamage = PlayerPrefs.GetInt("bestDamage");
		
		resetTimer = maxResetTimer;
		
		GameNav.Instance.gm = this;
		
		replays++;
		
		if(!PurchaseManager.Instance.PurchaseMade)
			ADManager.SetHidden(false);
		
		gameTotalCashText.Text = CurrencyManager.GetCurrency().ToString("N0");
		
		LoadBuildings();
	
		
		
		if (mainSceneLight == null) {
			mainSceneLight = GameObject.Find("Directional light").GetComponent<Light>();
		}
		
		
	}
	
	
	
	private void Update()
	{
		// Escape leaves for the Menu scene. It restores the time scale and reports accumulated
		// achievements; the quitting flag blocks repeats while the scene loads.
		if(Input.GetKeyDown(KeyCode.Escape) && !quitting)
		{
			quitting = true;
			Debug.Log("MAYBE");
			Time.timeScale = 1.0f;
			GameNav.Instance.BringInLoading();
			AchievementStorage.Instance.ReportAccumulations();
			Application.LoadLevelAsync("Menu");
			
		}
		
		
		if(!notificationShown){
			ShowNotification();
			notificationShown = true;
		}
		
		
		
		
		
		if(!gameOver)
		{
	        // RELEASED can hold for more than one frame. allowTouch is cleared on the toggle and
	        // only set again when the mouse button comes up, so each press toggles once.
	        if(mainButton.controlState==UIButton.CONTROL_STATE.RELEASED && allowTouch)
			{
				allowTouch=false;
	            NotificationManager.Instance.DismissTrafficTip();
	            stop = !stop;
				// Flips the toggle between states 0 and 1: |0 - 1| = 1 and |1 - 1| = 0.
				trafficLights.SetToggleState(Mathf.Abs(trafficLights.GetStateIndex(trafficLights.StateName) - 1));
	            
	            if(stop) {
	                audio.PlayOneShot(lightsGoClick);
	                timeSinceStop = Time.timeSinceLevelLoad;
	            } else {
	                audio.PlayOneShot(lightsStopClick);
	            }
	        }
			else if(Input.GetMouseButtonUp(0))
			{
				allowTouch=true;
			}
		} 
		else if(gameOver)
		{
			
			// On the first game-over frame this hides the lights, counts the game over and starts
			// the camera animation; animateCamera stops it repeating.
			if(!animateCamera)
			{
				trafficLights.gameObject.active = false;
				AchievementStorage.Instance.GameOvers++;
				animateCamera = true;
				CameraAnimations();
			}
			
			CameraManager.Instance.UpdateAverageCollisionLocation();
			
	        // With the defaults 5 and 1 the threshold is 4, so the continue text and the tap are
	        // enabled after one second of game over.
	        if(resetTimer < (maxResetTimer - minResetTimer) && !bringInGameOver)
	            TextManager.Instance.UpdateContinueText();
	            
	            
	        resetTimer -= Time.deltaTime;
	        
	        if(mainButton.controlState == UIButton.CONTROL_STATE.RELEASED 
				&& resetTimer < (maxResetTimer - minResetTimer) && !bringInGameOver)
	        {            
	            damageText.active = damageTextBase.active = false;
	            TextManager.Instance.HideContinueText();
	            
	            // bringInGameOver makes this block run once per round. It also stops the GameOver
	            // setter from showing the damage text again.
	            bringInGameOver = true;
	            resetTimer = 0f;
				
				// Only new bests are written; best and bestDamage were already raised live at the
				// end of Update.
				if(betterScore)
					PlayerPrefs.SetInt("best", best);
				
				if(betterDamage)
					PlayerPrefs.SetInt("bestDamage", bestDamage);
				
				ReportDamageScoreAchievements();
				
				// A first-jam or first-crash notification replaces the game-over screen; every
				// other branch brings the game-over screen in.
				if(NotificationManager.Instance.FirstJam && trafficJam)
				{
					replays=0;
					NotificationManager.Instance.ShowTrafficJam();
				}
				else if(NotificationManager.Instance.FirstCrash && !trafficJam)
				{
					replays=0;
					NotificationManager.Instance.ShowCrash();
				}
				else if(betterScore)
				{
					Debug.Log("BETTER SCORE");
					GameNav.Instance.BringInGameOver();
				}
				else if(betterDamage)
				{
					Debug.Log("BETTER DMG");
					GameNav.Instance.BringInGameOver();
				}
				else
				{
					GameNav.Instance.BringInGameOver();
				}
				
				
				bool maxCash = CurrencyManager.GetCurrency() > 10000000;
				
				if(!maxCash){
					int currency = CurrencyManager.GetCurrency();
		            // Score 2500 and damageScore 40000 give (25 + 200 / 10) * 10 = 450. Integer
		            // division drops remainders, so a score under 100 adds nothing.
		            cash = (
						(score / 100) 
						+ ((int)(Mathf.Sqrt(damageScore) / 10))
					)*10;
					// Clips the award so the balance ends at 10,000,000. A balance of 9,999,800
					// and an award of 450 pays 200.
					if((currency + cash) > 10000000)
					{
						cash = 10000000 - currency;
					}

					CurrencyManager.AddCurrency(cash);
				}
	            
				ChallengeData.Instance.ReportLeaderBoardScores(score,damageScore);
				
				TextManager.Instance.CalculateGameOver(score, damageScore, cash);
				
				
				gameTotalCashText.Text = CurrencyManager.GetCurrency().ToString("N0");
	        }
		}
		
		
		// Recomputed every frame from the running damage: damage 12.5 with costPerDamage 8 gives
		// (int)100 * 10 = 1000.
		damageScore = (int)(damage * costPerDamage) * 10;
		
		damageText.GetComponent<SpriteText>().Text = "$" + damageScore.ToString("N0");
		
		clipsPlayedThisFrame = 0;
		
		if(score > best)
		{
			if(!betterScore)
				Debug.Log("NEW HI SCORE");
			
			betterScore = true;
			best = score;
		}
		
		if(damageScore > bestDamage)
		{
			if(!betterDamage)
				Debug.Log("NEW HI DAMAGE");
			
			betterDamage = true;
			bestDamage = damageScore;
		}
		
		if(hadExplosion)
		{
			// Blends the light towards afterExplosionColor over 3 seconds from the first
			// explosion, clamped at 1. At 1.5 seconds in, lerpVal is 0.5.
			float lerpVal = (Time.timeSinceLevelLoad - lightChangeStart)/3;
			if (lerpVal>1) lerpVal=1;
			mainSceneLight.color = Color.Lerp(startColor, afterExplosionColor, lerpVal);
		}
		
	}
		
	/// <summary>
	/// Only the first call records the starting colour and time, so later explosions do not restart
	/// the fade.
	/// </summary>
	public void DoneExplosion()
	{
		if(!hadExplosion){
			startColor = mainSceneLight.color;
			hadExplosion=true;
			lightChangeStart = Time.timeSinceLevelLoad;
		}
	}
	
	private void ShowNotification()
	{
		// The first-run flag is cleared in memory and recorded in PlayerPrefs before the
		// notification is shown with true.
		if(AppController.Instance.FirstTime)
		{
			AppController.Instance.FirstTime = false;
			PlayerPrefs.SetInt("FirstTime", 1);
			NotificationManager.Instance.Show(true);
		}
		else
			NotificationManager.Instance.Show(false);
	}
	
	// ADD THE POINT FROM WHATEVER IS GOING ON TO THE MAIN SCORE
	// LANE (PICKS THE LANE SCORE DISPLAY)
	// HI (PASSED ON TO THE LANE SCORE DISPLAY)
	public void AwardPoints(int points, int lane, bool hi)
	{
		if(!gameOver)
		{
			if(TrafficShopItemHandler.Instance.InsuranceFraud)
				points *= 2;
			
			// Lanes 1 and 2 pick their own displays; any other value, not just 3, goes to
			// laneScore3.
			if(lane == 1)
				laneScore1.NewScore(points,hi);
			else if(lane == 2)
				laneScore2.NewScore(points,hi);
			else
				laneScore3.NewScore(points,hi);
			
			score += points;
			int len = score.ToString().Length;
			gameScoreText.Text = string.Empty;
			
			// Left-pads the display to six digits, so 450 becomes 000450. Scores of six or more
			// digits are shown unpadded.
			if(len < 6)
			{
				for(int i=0;i<6-len;i++)
					gameScoreText.Text += '0';
			}
			
			gameScoreText.Text += score.ToString();
		}
	}
	
	public bool Stop
	{
		set { stop = value; }
	}
	
	/// <summary>
	/// After game over, every lane gets trafficJam. During play, player lanes follow the light
	/// state, and the others stop while any emergency vehicle is in the trigger zone.
	/// </summary>
	public bool ShouldStop(LaneController lane)
	{
		bool carStop = stop;
		bool copStop = noEmergencyVehicles > 0;
		if(gameOver) return trafficJam;
		if(lane.playerControlled) 
			return carStop;
		return copStop;
	}	
	
	public SOUND GetAlarm()
	{
		// Random.Range with ints excludes the upper bound, hence the + 1 to include ALARM_5. This
		// needs ALARM_1 to ALARM_5 to be consecutive enum values.
		return (SOUND)Random.Range((int)SOUND.ALARM_1, (int)SOUND.ALARM_5 + 1);
	}
	
	public void PlayCrash(float severity)
	{
		int intensity = (int)(severity/100);
		if(intensity > 3) intensity = 3;
		
		// Volume is severity / 100 capped at 1: 50 gives 0.5 and 250 gives 1.
		float actualVolume = severity/100;
		if(actualVolume > 1.0f)
			actualVolume = 1.0f;
		
		SOUND s =  (SOUND)Random.Range((int)SOUND.CRASH_1, (int)SOUND.CRASH_4 + 1);
		PlaySound(s, true, actualVolume);
	}
	
	public void PlaySkid()
	{
		if(gameOver) return;
		// Skids sound only within 0.25 seconds of the lights turning to stop.
		if(Time.timeSinceLevelLoad - timeSinceStop < 0.25f)
		{
			SOUND s =  (SOUND)Random.Range((int)SOUND.SKID_1, (int)SOUND.SKID_3 + 1);
			PlaySound(s);
		}
	}
	
	public void PlayAccelerate(string name)
	{
		if(gameOver) return;
		SOUND s = SOUND.ACCELERATE_CAR;
		if(name == "truck")
			s = SOUND.ACCELERATE_TRUCK;
		if(name == "sports")
			s = SOUND.ACCELERATE_SPORTS;
           
		PlaySound(s, Random.Range(0.8f, 0.9f));		
	}
	
	public void PlayAlarm()
	{
		SOUND s = (SOUND)Random.Range((int)SOUND.ALARM_1, (int)SOUND.ALARM_5 + 1);
		PlaySound(s, 0.15f);
	}
	
	public void PlayTankShoot()
	{
		SOUND s = SOUND.CANNON;
		PlaySound(s);
	}
	
	public void PlayFireworks()
	{
		SOUND s = SOUND.FIREWORKS;
		PlaySound(s);
	}
	
	public void PlayMaxPoints()
	{
		SOUND s = SOUND.MAX_POINTS;
		PlaySound(s);
	}
	
	public bool PlaySound(SOUND sound)
	{
		return PlaySound(sound, 1f);
	}
	
    public bool PlaySound(SOUND sound, float volume)
    {
		bool oneShot = true;
		return PlaySound(sound, oneShot, volume);
	}
		
    /// <summary>
    /// Each call counts against the per-frame cap, even if it then finds no clip. True means it
    /// passed the cap and had a clip, and is returned even while the 0.1 second gate skips playing.
    /// </summary>
    public bool PlaySound(SOUND sound, bool oneShot, float volume)
    {
		if(AudioPlayedThisFrame()) return false;
		
		AudioClip clip = GetAudioClip(sound);
		if(clip == null)
			return false;
		
		if(playAudio)
		{
			playAudio = false;
			StartCoroutine(WaitToPlay(0.1f));
			audio.PlayOneShot(GetAudioClip(sound), volume);
		}
        return true;
    }
	
	private IEnumerator WaitToPlay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		playAudio = true;
	}
	
	/// <summary>
	/// Maps each SOUND to its inspector clip. An unassigned clip or an unlisted value gives null,
	/// which makes PlaySound return false.
	/// </summary>
	public AudioClip GetAudioClip(SOUND sound)
	{
		switch(sound)
		{
			case SOUND.LIGHTS_GO:
				return lightsGoClick;
			case SOUND.LIGHTS_STOP:
				return lightsStopClick;
			case SOUND.ACCELERATE_CAR:
				return accelerationSoundCar;
			case SOUND.ACCELERATE_SPORTS:
				return accelerationSoundSports;
			case SOUND.ACCELERATE_TRUCK:
				return accelerationSoundTruck;
			case SOUND.SKID_1:
				return skid1Sound;
			case SOUND.SKID_2:
				return skid2Sound;
			case SOUND.SKID_3:
				return skid3Sound;
			case SOUND.CRASH_1:
				return crash1Sound;
			case SOUND.CRASH_2:
				return crash2Sound;
			case SOUND.CRASH_3:
				return crash3Sound;
			case SOUND.CRASH_4:
				return crash4Sound;
			case SOUND.BEEP_BEEP:
				return beepBeepSound;
			case SOUND.BEEEEEEEP:
				return beeeeeeepSound;
			case SOUND.SIREN_POLICE:
				return sirenPolice;				
			case SOUND.SIREN_AMBULANCE:
				return sirenAmbulance;
			case SOUND.SIREN_FIRE:
				return sirenFire;
			case SOUND.ALARM_1:
				return alarm1;
			case SOUND.ALARM_2:
				return alarm2;
			case SOUND.ALARM_3:
				return alarm3;
			case SOUND.ALARM_4:
				return alarm4;
			case SOUND.ALARM_5:
				return alarm5;
			case SOUND.EXPLOSION:
				return explosion;
			case SOUND.CANNON:
				return cannon;
			case SOUND.FIREWORKS:
				return fireworks;
			case SOUND.MAX_POINTS:
				return maxPoints;
			default:
				return null;
		}
					
	}
	
	/// <summary>
	/// Returns false for the first three calls in a frame, counting each one, and true afterwards
	/// until Update resets the count.
	/// </summary>
	private bool AudioPlayedThisFrame()
	{
		if(clipsPlayedThisFrame < MAX_CLIPS_PLAYED_IN_A_FRAME)
		{
			clipsPlayedThisFrame++;
			return false;
		}
		
		return true;
	}
	
	private void PlayAgain()
	{
		GameNav.Instance.Retry();
	}
	
	public VehicleController GetVehicle()
	{
		// The upper bound is exclusive, so every entry can be chosen; an empty array makes the
		// index access throw.
		return allowedVehicles[Random.Range(0, allowedVehicles.Length)];
	}
	
	public void AddEmergencyVehicleInTriggerZone()
	{
		noEmergencyVehicles++;
	}
	
	public void RemoveEmergencyVehicleFromTriggerZone()
	{
		if(noEmergencyVehicles > 0) 
			noEmergencyVehicles--;
	}
	
	public bool GameOver
	{
	    get { return gameOver; }
	    // Also hides the pause button during game over. The damage text follows the value only
	    // until the game-over screen has been brought in.
	    set 
		{ 
			gameOver = value;
			pausebutton.active = !value;
			if(!bringInGameOver)
			{
				damageText.active = value;
				damageTextBase.active = value;
			}
		}
	}
	
	public bool TrafficJam
	{
		get { return trafficJam; }
		set { trafficJam = value; }
	}
	
	// loads any building upgrades and sets them in the scene
	private void LoadBuildings()
	{
		// Four building slots. Each loads Buildings/Upgrades/i when that upgrade is both unlocked
		// and selected, and Buildings/Default/i otherwise.
		int amtBuildings = 4;
		
		for(int i=0;i<amtBuildings;i++)
		{
			bool unlocked = TrafficShopItemHandler.Instance.IsBuildingUnlocked(i) && TrafficShopItemHandler.Instance.IsBuildingSelected(i);
				
			if(unlocked) {
				Instantiate(Resources.Load("Buildings/Upgrades/" + i));
			} else {
				Instantiate(Resources.Load("Buildings/Default/" + i));
			}
		}
	}
	
	// animates the camera at gameOver
	private void CameraAnimations()
	{
		mainTrafficCamera.GetComponent<Animation>().Play();
	}
	
	private void ReportDamageScoreAchievements()
	{
		// Thresholds are cumulative and use all-time bests, so every lower achievement is reported
		// again each round; bestDamage 600000 reports the first three damage achievements.
		if(bestDamage >= 25000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDDamage1);
		if(bestDamage >= 100000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDDamage2);
		if(bestDamage >= 500000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDDamage3);
		if(bestDamage >= 1000000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDDamage4);
		if(bestDamage >= 3000000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDDamage5);
		
		if(best >= 1000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDScore1);
		if(best >= 5000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDScore2);
		if(best >= 25000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDScore3);
		if(best >= 50000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDScore4);
		if(best >= 100000)
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDScore5);
	}
}
