using UnityEngine;

//An Example singleton monobehaviour
public class MonoBehaviourSingleton : MonoBehaviour
{
	
	private static MonoBehaviourSingleton mInstance = null;
	private static object _lock = new object();
	
	private void Start () 
	{
	}
	
	private void Update () 
	{
	}
	
	//Make sure (by convention) that this is the only way to public access this class
	public static MonoBehaviourSingleton Instance
	{
		get
		{
			if (mInstance == null)
			{
				lock(_lock)
				{
					var container = new GameObject("MonoBehaviourSingleton_ClassContainer");
					mInstance = container.AddComponent<MonoBehaviourSingleton>();
				}
			}
			return mInstance;
		}
	}
	
	private void Awake()
	{
		DontDestroyOnLoad(this);
	}	
}
