/*
 * Long-lived app settings object. It keeps a single instance across scene loads, reads first-run,
 * menu-visit, version and prompt-count values from PlayerPrefs at wake, and mutes audio while the
 * app is out of focus. Instance creates a GameObject carrying the component if none has registered
 * yet, and any later copy destroys itself in Awake. Start sets up analytics, logs in through
 * ChallengeData and reads AchievementStorage.Instance so the stored counters load at startup.
 */
using UnityEngine;

public class AppController : MonoBehaviour
{
    private static volatile AppController _instance;
    private static object _lock = new object();

    private bool first = false;
    private int menuVisits = 0;
    private bool enableAds = true;
    private int appID = 475292152;

    private AppController()
    {
    }

    public bool EnableAds
    {
        get { return enableAds; }
    }

    public bool FirstTime
    {
        get { return first; }
        set { first = value; }
    }

    public int AppID
    {
        get { return appID; }
    }

    /// <summary>
    /// The setter writes through to PlayerPrefs on every assignment; the getter returns the field
    /// that MyAwake loaded.
    /// </summary>
    public int MenuVisits
    {
        get { return menuVisits; }
        set {
            menuVisits = value;
            PlayerPrefs.SetInt("MenuVisits", menuVisits);
        }
    }

	/// <summary>
	/// Called only from Awake, and only for the instance that survives the duplicate check.
	/// </summary>
	private void MyAwake()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = false;

        // This class only reads the FirstTime key; `first` is true while the stored value is 0 or
        // missing.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
	    {
	        first = true;
	    }

        menuVisits = PlayerPrefs.GetInt("MenuVisits");

        // get version number
        int version = PlayerPrefs.GetInt("Version");

        // A missing Version is stored as 6. Any value of 3 or more enables ads, so a stored 2
        // turns them off.
        if (version == 0)
        {
            PlayerPrefs.SetInt("Version", 6);
            version = 6;
        }


        if (version >= 3)
        {
            enableAds = true;
        }
        else
        {
            enableAds = false;
        }


        // Values below 2 are raised to 3 and written back: a missing key (0) becomes 3, while 2
        // stays 2.
        int showCAffordCount = PlayerPrefs.GetInt("showCanAffordCount");
        if (showCAffordCount < 2)
        {
            showCAffordCount = 3;
        }
        PlayerPrefs.SetInt("showCanAffordCount", showCAffordCount);


        // 0 or 1 becomes 20; 2 and above are kept, and the result is written back.
        int showIAPCount = PlayerPrefs.GetInt("showIAPCount");
        if (showIAPCount <= 1)
        {
            showIAPCount = 20;
        }
        PlayerPrefs.SetInt("showIAPCount", showIAPCount);
    }


    void Start()
    {
        FlurryController.Init("YOUR_FLURRY_API_KEY");

        ChallengeData.Instance.LoginOF();

        // Reading Instance forces the storage to be built, which loads its counters now.
        AchievementStorage data = AchievementStorage.Instance;
    }


    /// <summary>
    /// On regaining focus, the volume comes back only if SoundManager reports sound on; otherwise
    /// it stays at 0.
    /// </summary>
    void OnApplicationFocus(bool focused)
    {
        if (!focused)
            AudioListener.volume = 0;
        else
        {
            if (SoundManager.Instance.IsSoundOn)
                AudioListener.volume = 1;
        }
    }



    public static AppController Instance
    {
        get
        {

            // On first access with no instance registered, builds a GameObject, adds this
            // component and names the object after the type.
            if (_instance == null)
            {
                lock (_lock)
                {
                    GameObject gameObject = new GameObject();
                    gameObject.AddComponent("AppController");
                    _instance = gameObject.GetComponent<AppController>();
                    gameObject.name = _instance.GetType().ToString();
                }
            }
            return _instance;

        }
    }

    /// <summary>
    /// A copy arriving with a later scene destroys its own GameObject, so the first instance and
    /// its state stay in place.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(this);
        //handle singleton
        if (_instance != null && _instance != this)
        {
            //destroy
            Destroy(gameObject);
        }
        else
        {
            if (_instance  == null)
            {
                _instance = GetComponent<AppController>();
            }
            MyAwake();
        }
    }
}
