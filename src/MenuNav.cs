/*
 * Keeps one MenuNav alive per scene and switches the menu's panels through the UIPanelManager on
 * its own GameObject. Instance builds a fresh GameObject carrying the component when none is
 * registered, and Awake destroys any later duplicate, so the first registered copy wins. Only the
 * surviving copy runs MyAwake, which caches the panel manager that every BringIn method hands its
 * serialized panel to.
 */
using UnityEngine;

public class MenuNav : MonoBehaviour
{
	#region Singleton boilerplate
	#region Fields
	private static volatile MenuNav _instance;	
	private static object _lock = new object(); 
	#endregion
	#region Properties
	public static MenuNav Instance
	{		
		get
		{
			if(_instance == null)
			{
				lock(_lock)
				{
					GameObject go = new GameObject();
					// Unity runs Awake inside AddComponent on an active object, so _instance is
					// already set by Awake before the next line reads it back.
					go.AddComponent(@"MenuNav");
					_instance = go.GetComponent<MenuNav>();
					go.name = _instance.GetType().ToString();
				}
			}
			
			return _instance;			
		}		
	}
	
	#endregion
	#region Monobehavior Methods
	void Awake()
	{
		if(_instance != null && _instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		
		if(_instance == null)
			_instance = GetComponent<MenuNav>();
		
		MyAwake();
	}
	#endregion
	#endregion
	
	#region Fields
	/// <summary>
	/// The UIPanelManager attached to the same object; this is the manager responsible
	/// for handling panning on this PersistentUI component.
	/// </summary>
	private UIPanelManager pm;
	[SerializeField]
	private UIPanelBase menuPanel;
	[SerializeField]
	private UIPanelBase optionsPanel;
	[SerializeField]
	private UIPanelBase vehiclePanel;
	[SerializeField]
	private UIPanelBase cityPanel;
	[SerializeField]
	private UIPanelBase twitterPanel;
	[SerializeField]
	private UIPanelBase loadingPanel;
	#endregion
	
	#region Properties
	public UIPanelBase LoadingPanel
	{
		get
		{
			return loadingPanel;
		}
	}
	#endregion
	
	#region Monobehavior Methods
	private void MyAwake()
	{
		pm = GetComponent<UIPanelManager>();
	}
	
	private void Start()
	{
		// With MenuVisits at 0, 1 and 2 the count just rises; once it reaches 3, every later Start
		// shows the interstitial and the count stays put.
		if (AppController.Instance.MenuVisits >= 3)
		{
			ChartboostManager.Instance.SetShouldDisplayInterstitial(true);
			ChartboostManager.Instance.DisplayInterstitial();
		}
		else
		{
			AppController.Instance.MenuVisits ++;
		}
		
	}

	private void Update()
	{
	}
	#endregion
	
	#region Interface Methods
	
	public void BringInMenu()
	{
		pm.BringInImmediate(menuPanel);
	}
	
	public void BringInOptions()
	{
		pm.BringInImmediate(optionsPanel);
	}
	
	public void BringInVehicle()
	{
		pm.BringInImmediate(vehiclePanel);
	}
	
	public void BringInCity()
	{
		pm.BringInImmediate(cityPanel);
	}
	
	public void BringInTwitter()
	{
		pm.BringInImmediate(twitterPanel);
	}

	#endregion
}
