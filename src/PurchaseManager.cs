/*
 * Handles in-app purchases through the Android billing plugin and applies what each product
 * grants. Start initialises billing and subscribes to the plugin's events; billingAvailable
 * enables Purchase, and the success callback credits currency or unlocks items, then records in
 * PlayerPrefs that a purchase was made. It is a persistent singleton: Awake keeps the first
 * instance across scene loads, destroys duplicates and restores the purchase flag. Failures and
 * restore results reach the player as alerts.
 */
using UnityEngine;
using System.Collections;
using DallaVo;

public class PurchaseManager : MonoBehaviour {

    private PurchaseManager ()
    {
    }
	
	/// <summary>
	/// Set only by billingAvailable; until then Purchase sends nothing to the store.
	/// </summary>
	private bool IABavailable;
	
	/// <summary>
	/// Loaded from PlayerPrefs in Awake and set by the first successful purchase; menu and reminder
	/// scripts read it to suppress ads.
	/// </summary>
	private bool purchaseMade;
	
	public bool PurchaseMade {
		get { return purchaseMade; }
	}
	
	/// <summary>
	/// This class only sets it to true; resetting it is left to callers through the setter.
	/// </summary>
	private bool purchaseSuccess;
	
	public bool PurchaseSuccess {
		get { return purchaseSuccess; }
		set { purchaseSuccess = value; }
	}
	
	private bool inPurchase;
	
	public bool InPurchase {
		get { return inPurchase; }
		set { inPurchase = value; }
	}
	
	public readonly string productIdentifier50ThousandDollars = "com.dallavo.trafficpanic2.50000dollars";
	public readonly string productIdentifier150ThousandDollars = "com.dallavo.trafficpanic2.150000dollars";
	public readonly string productIdentifier1MillionDollars = "com.dallavo.trafficpanic2.1000000dollars";
	public readonly string productIdentifier5MillionDollars = "com.dallavo.trafficpanic2.5000000dollars";
	public readonly string productIdentifierUnlockAll = "com.dallavo.trafficpanic2.unlockall";
	public readonly string productIdentifierInsurance = "com.dallavo.trafficpanic2.insurance";
	
    static volatile PurchaseManager _instance;
    static object _lock = new object();
    
    void RetrieveProducts() {
	}	
	
	public void StartSpinnerCoroutine() {
		StartCoroutine("ShowSpinner");
	}
	
	IEnumerator ShowSpinner() {
		yield return new WaitForSeconds(0.2f);
	}
	
	void purchaseSuccessfuliOS( string productIdentifier, string receipt, int quantity ) {
		PurchaseSuccessful(productIdentifier, receipt, quantity);
    }
	
	/// <summary>
	/// Android passes only the product ID, so receipt is empty and quantity 0; PurchaseSuccessful
	/// uses neither.
	/// </summary>
	void purchaseSuccessfulAndroid(string productIdentifier) {
		PurchaseSuccessful(productIdentifier, string.Empty, 0);
	}
	
	void PurchaseSuccessful(string productIdentifier, string receipt, int quantity) {
		// An unmatched ID grants nothing but still counts as a purchase below.
		if (productIdentifier == productIdentifier50ThousandDollars) {
			CurrencyManager.AddCurrency(50000);
		} else if (productIdentifier == productIdentifier150ThousandDollars) {
			CurrencyManager.AddCurrency(150000);
		} else if (productIdentifier == productIdentifier1MillionDollars) {
			CurrencyManager.AddCurrency(1000000);
		} else if (productIdentifier == productIdentifier5MillionDollars) {
			CurrencyManager.AddCurrency(5000000);
		} else if (productIdentifier == productIdentifierUnlockAll) {
			TrafficShopItemHandler.Instance.UnlockEverything();
		} else if (productIdentifier == productIdentifierInsurance) {
			TrafficShopItemHandler.Instance.InsuranceFraud = true;
		}
		
		// Any successful product, currency packs included, sets the persistent PurchaseMade flag.
		if (!purchaseMade) {
			PlayerPrefs.SetInt("PurchaseMade", 1);
			purchaseMade = true;
		}
		
		// Saved at once so the grant and flag persist if the app is closed soon after.
		PlayerPrefs.Save();
		
		purchaseSuccess = true;
		
		ADManager.SetHidden(true);
	}
	
	void purchaseFailed(string error) {
		string message = "Unsuccessful purchase";
		message = "Unsuccessful purchase : " + error;
		AlertManager.ShowAlert ("Purchase failed", message, "Ok");
    }
	
	void purchaseCancelled(string error) {
	}
    
	void Start() {
		IABAndroid.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		
		IABAndroid.startCheckBillingAvailableRequest();
		
		// Success flows through purchaseSuccessfulAndroid into PurchaseSuccessful.
		IABAndroidManager.purchaseSucceededEvent += purchaseSuccessfulAndroid;
		IABAndroidManager.purchaseFailedEvent += purchaseFailed;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelled;
		IABAndroidManager.transactionsRestoredEvent += restoreTransactionsFinished;
		IABAndroidManager.transactionRestoreFailedEvent += restoreTransactionsFailed;
		IABAndroidManager.billingSupportedEvent += billingAvailable;
	}
	
	void Update() {
	}

	/// <summary>
	/// Both price methods return the same fixed label for every product.
	/// </summary>
	public string Price(string productIdentifier) {
		return "TAP FOR INFO";
	}
	
	public string PriceWithCurrencySymbol(string productIdentifier) {
		return "TAP FOR INFO";
	}

	public void Purchase(string productIdentifier) {
		// Before billing is reported available, the request is dropped, but prefs are still saved.
		if (IABavailable) {
			IABAndroid.purchaseProduct(productIdentifier);
		}
		
		PlayerPrefs.Save();
	}
	
	public void RestoreTransactions() {
		IABAndroid.restoreTransactions();
	}
    
	void billingAvailable(bool availability) {
		IABavailable = true;
	}
	
	void restoreTransactionsFailed(string error) {
		AlertManager.ShowAlert ("Failed", "Failed to retrieve transactions: "+error, "Ok");
	}
	
	void restoreTransactionsFinished() {
		AlertManager.ShowAlert ("Success", "Purchased items have been successfully restored.", "Ok");
	}
	
    public static PurchaseManager Instance {	
        get {
            if (_instance == null) {
                lock(_lock) {
                    GameObject PersistenceManagerContainer = new GameObject();
                    PersistenceManagerContainer.AddComponent("PurchaseManager");
                    _instance = PersistenceManagerContainer.GetComponent<PurchaseManager>();
                    PersistenceManagerContainer.name = _instance.GetType().ToString();
                }
            }
 
            return _instance;
        }
    }
 
    void Awake () {
        // Only the first PurchaseManager survives; duplicates from later scene loads are destroyed
        // with their GameObject.
        if (_instance != null && _instance != this) {
            Destroy(this.gameObject);
        } else {
            if (_instance == null) {
                _instance = GetComponent<PurchaseManager>();
            }
            DontDestroyOnLoad(this);
			
			// Restores the flag that PurchaseSuccessful saved, so ads stay off across launches.
			purchaseMade = PlayerPrefs.GetInt("PurchaseMade") == 1 ? true : false;
        }
    }
}
