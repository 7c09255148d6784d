/*
 * Shows the player's achievements in a scrolling UI list, built from a Java list that the static
 * `openFeint` facade returns through Android Java calls. Start creates the facade and runs
 * Initialise once, which zeroes the counters and shows a log-in prompt in `dialogue` when no user
 * is logged in. Update then checks the login state every frame. On the first frame it sees a
 * logged-in user it sets `displayed` and `tableUpdate`, and on the next frame it clears the
 * dialogue and builds the rows in AddListItem. The static IDs give other code achievement
 * identifiers, some of them switched by the static `iPhone` flag, and ReportAchievement parses an
 * ID as an integer and unlocks it through the same facade.
 */
using UnityEngine;

public class AchievementController : MonoBehaviour
{
    private const string appName = "Traffic Panic 3D";
    private const string id = "YOUR_OPENFEINT_APP_ID";
    private const string key = "YOUR_OPENFEINT_KEY";
    private const string secret = "YOUR_OPENFEINT_SECRET";

    public GameObject openFeintButton;
    public UIScrollList list;
    public GameObject itemObj;
    /// <summary>
    /// Status line: holds the log-in prompt until a list is built, and is set to an empty string
    /// just before AddListItem runs.
    /// </summary>
    public SpriteText dialogue;

    /// <summary>
    /// Most recently created list row; each pass of the AddListItem loop overwrites it.
    /// </summary>
    private IUIListObject newItem;

    /// <summary>
    /// One-frame request flag: Update sets it on the frame a login is seen and clears it on the
    /// next frame before building, so each request builds the list once.
    /// </summary>
    private bool tableUpdate = false;

    /// <summary>
    /// Row tallies: Initialise zeroes them, and during a build AddListItem sets totalA to the Java
    /// list size and adds one to completedA or incompleteA per row.
    /// </summary>
    private int completedA = 0;
    private int incompleteA = 0;
    private int totalA = 0;

    /// <summary>
    /// Guards Initialise so any call after the first returns at once.
    /// </summary>
    private bool doneInitialisation = false;

    /// <summary>
    /// Static so ReportAchievement can reach it. Each controller's Start makes a new one.
    /// </summary>
    private static OpenFeintFacade openFeint = new OpenFeintFacade();

    /// <summary>
    /// Picks the form each property-based ID returns: the dotted string when true, the numeric
    /// string when false.
    /// </summary>
    public static bool iPhone = true;

    /// <summary>
    /// Latches once a logged-in user has been seen, so Update requests a list build at most once
    /// per controller.
    /// </summary>
    private bool displayed = false;



    public static string AchievementIDScore1 = "com.dallavo.trafficpanic2.score.1000points";
    public static string AchievementIDScore2 = "com.dallavo.trafficpanic2.score.5000points";
    public static string AchievementIDScore3 = "com.dallavo.trafficpanic2.score.15000points";
    public static string AchievementIDScore4 = "com.dallavo.trafficpanic2.score.50000points";
    public static string AchievementIDScore5 = "com.dallavo.trafficpanic2.score.100000points";

    /// <summary>
    /// Evaluated on every read, so the ID follows the current value of `iPhone`, not its value at
    /// startup; the other damage and shop properties work the same way.
    /// </summary>
    public static string AchievementIDDamage1
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic3d.damage.1" : "1234"); 
        }
    }

    public static string AchievementIDDamage2
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic3d.damage.2" : "1235");
        }
    }

    public static string AchievementIDDamage3
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic3d.damage.3" : "1236");
        }
    }

    public static string AchievementIDDamage4
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic3d.damage.4" : "1237");
        }
    }

    public static string AchievementIDDamage5
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic3d.damage.5" : "1238");
        }
    }

    public static string AchievementIDFacebookPost = "com.dallavo.trafficpanic3d.facebook";
    public static string AchievementIDFacebookLike = "com.dallavo.trafficpanic3d.facebook.like";
    public static string AchievementIDTwitterPost = "com.dallavo.trafficpanic3d.twitter";
    public static string AchievementIDEmail = "com.dallavo.trafficpanic3d.email";
    public static string AchievementIDMoreGames = "com.dallavo.trafficpanic3d.moregames";

    /// <summary>
    /// Unlike the shop properties further down, these four shop IDs are fixed strings whatever
    /// `iPhone` holds.
    /// </summary>
    public static string AchievementIDShop_GasStation = "com.dallavo.trafficpanic2.refuel";
    public static string AchievementIDShop_DemolitionSite = "com.dallavo.trafficpanic2.crazycrane";
    public static string AchievementIDShop_CarShowroom = "com.dallavo.trafficpanic2.carsalesman";
    public static string AchievementIDShop_FireworksFactory = "com.dallavo.trafficpanic2.rocketpower";
    public static string AchievementIDShop_Taxi
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shoptaxi" : "1384632");
        }
    }

    public static string AchievementIDShop_Police
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shoppolice" : "1388382");
        }
    }

    public static string AchievementIDShop_Italiano
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shopitaliano" : "1388392");
        }
    }

    public static string AchievementIDShop_Trailer
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shoptrailer" : "1388402");
        }
    }

    public static string AchievementIDShop_Ambulance
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shopambulance" : "1388412");
        }
    }

    public static string AchievementIDShop_FuelTanker
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shopfueltanker" : "1388422");
        }
    }

    public static string AchievementIDShop_FireTruck
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shopfiretruck" : "1388432");
        }
    }

    public static string AchievementIDShop_DasSporta
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shopdassporta" : "1388442");
        }
    }

    public static string AchievementIDShop_Tank
    {
        get
        {
            return (iPhone ? "com.dallavo.trafficpanic2.shoptank" : "1388452");
        }
    }

    public static string AchievementIDPyromaniac = "com.dallavo.trafficpanic2.pyromaniac";
    public static string AchievementIDShowTime = "com.dallavo.trafficpanic2.showtime";
    public static string AchievementIDKaboom = "com.dallavo.trafficpanic2.kaboom";
    public static string AchievementIDMerciless = "com.dallavo.trafficpanic2.merciless";
    public static string AchievementIDPendulum = "com.dallavo.trafficpanic2.pendulum";
    public static string AchievementIDGlasshouse = "com.dallavo.trafficpanic2.glasshouse";
    public static string AchievementIDPetrolBomb = "com.dallavo.trafficpanic2.petrolbomb";
    public static string AchievementIDHolidayNightmare = "com.dallavo.trafficpanic2.holidaynightmare";
    public static string AchievementIDScrapMetal = "com.dallavo.trafficpanic2.scrapmetal";
    public static string AchievementIDDelivery = "com.dallavo.trafficpanic2.delivery";
    public static string AchievementID911 = "com.dallavo.trafficpanic2.911";
    public static string AchievementIDFireman = "com.dallavo.trafficpanic2.fireman";
    public static string AchievementIDCabby = "com.dallavo.trafficpanic2.cabby";
    public static string AchievementIDParamedic = "com.dallavo.trafficpanic2.paramedic";
    public static string AchievementIDGoGoGo = "com.dallavo.trafficpanic2.gogogo";
    public static string AchievementIDMaster = "com.dallavo.trafficpanic2.trafficmaster";

    private int maxAchievements = 43;

    void OnDestroy()
    {
        //dont save any achievements, user has scrolled away
    }

    /// <summary>
    /// Runs before Start and overwrites the static default of true, so after any controller wakes
    /// the ID properties return their numeric form.
    /// </summary>
    void Awake()
    {
        iPhone = false;
    }

    void Start()
    {
        // Must come before Initialise, which asks this facade whether a user is logged in.
        openFeint = new OpenFeintFacade();

        Initialise();
    }

    void Initialise()
    {
        if (doneInitialisation) return; 
        doneInitialisation = true;

        print("Initialised Achievements controller");

        totalA = incompleteA = completedA = 0;

        // The prompt stays up until Update sees a login and the next frame clears it.
        if (!openFeint.isUserLoggedIn())
        {
            dialogue.Text = "LOG IN TO OPEN FEINT TO RETRIEVE ACHIEVEMENTS";

        }

    }

    /// <summary>
    /// Clears every row from the list and shows the retrieving text that CopyScript.Instance
    /// supplies.
    /// </summary>
    void GetData()
    {
        list.ClearList(true);
        dialogue.Text = CopyScript.Instance.GetAchievements.retrieving;
    }

    /// <summary>
    /// Two-frame handshake: on frame N the else branch sees a login and sets both flags, and on
    /// frame N+1 the first branch builds. Because `displayed` never resets, a later logout and
    /// login does not rebuild the list.
    /// </summary>
    void Update()
    {
        if (tableUpdate)
        {
            tableUpdate = false;

            dialogue.Text = "";
                
            AddListItem();
        }
        else
        {
            if (openFeint.isUserLoggedIn())
            {
                if (!displayed)
                {
                    displayed = true;
                    tableUpdate = true;
                }
            }
        }
    }

    void AddListItem()
    {
        // If this returns null, no rows are added and, because Update has already emptied
        // `dialogue`, the screen shows an empty list with no message.
        AndroidJavaObject achievementList = openFeint.GetAchievements();
        if (achievementList != null)
        {
            // `size` and `get` are Java List methods called through the Android bridge; for
            // example, a list of 5 entries gives totalA = 5 and five rows.
            totalA = achievementList.Call<int>("size");
            for (int i = 0; i < totalA; i++)
            {
                AndroidJavaObject achievementInstance = achievementList.Call<AndroidJavaObject>("get", i);

                // create item
                newItem = list.CreateItem(itemObj, "");

                // The itemObj prefab must carry an AchievementItem component, whose title,
                // description and image are filled below.
                AchievementItem itemScript = newItem.gameObject.GetComponent<AchievementItem>();

                // title, description, isUnlocked and resourceID are read with Get as Java fields
                // by name, not called as methods.
                itemScript.title.Text = achievementInstance.Get<string>("title");
                itemScript.description.Text = achievementInstance.Get<string>("description");

                bool complete = achievementInstance.Get<bool>("isUnlocked");

                if (complete)
                {
                    completedA++;
                    iPhone = true;

                     iPhone = false;
                    // Unlocked rows load a texture named after the entry's resourceID from
                    // Resources/AchievementIcons; if none is found, the row keeps the prefab's
                    // image.
                    Texture2D icon = (Texture2D) Resources.Load("AchievementIcons/" + achievementInstance.Get<string>("resourceID"));
                    if (icon != null)
                    {
                        itemScript.image.SetTexture(icon);
                    }
                    else
                    {
                        icon = (Texture2D) Resources.Load("AchievementIcons/" + achievementInstance.Get<string>("resourceID"));
                        if (icon != null)
                        {
                            itemScript.image.SetTexture(icon);
                        }
                    }
                }
                else
                {
                    incompleteA++;
                    // Locked rows all share the LOCKED icon, and their text is dimmed to white at
                    // half opacity.
                    Texture2D icon = (Texture2D) Resources.Load("AchievementIcons/LOCKED");
                    if (icon != null)
                    {
                        itemScript.image.SetTexture(icon);
                    }
                    itemScript.title.color = new Color(1, 1, 1, 0.5f);
                    itemScript.description.color = new Color(1, 1, 1, 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Opens the facade's own achievements screen instead of this list.
    /// </summary>
    void OpenAchievements()
    {
        openFeint.LaunchAchievements();
    }

    /// <summary>
    /// Convert.ToInt32 accepts only a decimal integer string, such as the numeric IDs the
    /// properties return when `iPhone` is false. A dotted ID makes it throw FormatException, and
    /// null gives 0.
    /// </summary>
    public static void ReportAchievement(string AchievementID, float percent)
    {
        int id = System.Convert.ToInt32(AchievementID);
        openFeint.UnlockAchievement(id);
    }
}
