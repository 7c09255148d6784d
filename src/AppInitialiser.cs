/*
 * Startup script that marks the first run, logs in through ChallengeData, sets the static
 * ENABLE_ADS flag from the stored version and gives two prompt counters defaults. It then forces
 * the AchievementStorage and ChallengeData singletons to be created.
 */
using UnityEngine;

public class AppInitialiser : MonoBehaviour
{
    public static bool ENABLE_ADS = true;
    public static bool first = false;
	
    // Use this for initialization
    void Start()
    {
        // isFirstTime
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            first = true;
            PlayerPrefs.SetInt("FirstTime", 1);
        }


        
        ChallengeData.Instance.LoginOF();



        // get version number
        int version = PlayerPrefs.GetInt("Version");

        // A missing version is stored as 4 here, and 3 or more turns ads on.
        if (version == 0)
        {
            version = 4;
            PlayerPrefs.SetInt("Version", version);
        }


        if (version >= 3)
        {
            ENABLE_ADS = true;
        }
        else
        {
            ENABLE_ADS = false;
        }


        int showCAffordCount = PlayerPrefs.GetInt("showCanAffordCount");
        if (showCAffordCount < 2)
        {
            showCAffordCount = 3;
        }
        PlayerPrefs.SetInt("showCanAffordCount", showCAffordCount);


        int showIAPCount = PlayerPrefs.GetInt("showIAPCount");
        if (showIAPCount <= 1)
        {
            showIAPCount = 20;
        }
        PlayerPrefs.SetInt("showIAPCount", showIAPCount);


        AchievementStorage data = AchievementStorage.Instance;
        ChallengeData newData = ChallengeData.Instance;
    }
}
