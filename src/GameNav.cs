/*
 * Switches the in-game UI between play, pause, hi-score, game-over and loading states by toggling
 * panels and GameManager HUD objects, and pauses play through Time.timeScale. It is a scene
 * singleton: Awake keeps the first instance, destroys later duplicates and then fetches the panel
 * manager, while Instance builds a new object holding a GameNav if none is registered. Dismissing
 * the hi-score panel always leads into the game-over panel.
 */
using UnityEngine;

public sealed class GameNav : MonoBehaviour
{
    GameNav ()
    {
    }
	
    public GameManager gm;
	
    [SerializeField]
    UIPanelBase pausePanel, hiscorePanel, gameoverPanel, loadingPanel;
	
	public UIPanelBase LoadingPanel {
		get {
			return loadingPanel;
		}
	}
	
	[SerializeField]
	PackedSprite gameOverTitle;
	
	UIPanelManager pm;
	
	void MyAwake() {
		pm = GetComponent<UIPanelManager>();
	}
	
	void Start() {
		ChartboostManager.Instance.SetShouldDisplayInterstitial(false);
	}
	
	public void BringInPause() {
		// Pause is ignored once the game is over, so the game-over flow keeps control of timeScale
		// and the HUD.
		if (!gm.GameOver) {
			gm.pausebutton.active = false;
			gm.scorebackground.SetActiveRecursively(false);
			pausePanel.gameObject.SetActiveRecursively(true);
			// DismissPause restores the time scale to 1.
			Time.timeScale = 0f;
		}
	}
    
    public void DismissPause ()
    {
        gm.pausebutton.active = true;
		gm.scorebackground.SetActiveRecursively(true);
        pausePanel.gameObject.SetActiveRecursively(false);
        Time.timeScale = 1f;
    }
	
	public void BringInHiscore(bool score, int scoreValue) {
		FlurryController.ReportSingleEvent("High Score Panel");
		hiscorePanel.gameObject.SetActiveRecursively(true);
		gm.scorebackground.SetActiveRecursively(false);
		gm.trafficLights.gameObject.active = false;
		
		if (score) {
			gm.hiscoreMessage.Text = "You set a new hi-score of " + scoreValue.ToString("N0");
		} else {
			gm.hiscoreMessage.Text = "You set a new damage hi-score of $" + scoreValue.ToString("N0");
		}
	}
	
	public void DismissHiscore() {
		hiscorePanel.gameObject.SetActiveRecursively(false);
		
		BringInGameOver();
	}
	
	public void BringInGameOver() {
        // Called first so time runs again and the pause panel closes even if the game ends while
        // paused; the pause button it re-enables is hidden again on the next line.
        DismissPause();
		gm.pausebutton.active = false;
		gm.scorebackground.SetActiveRecursively(false);
		gm.trafficLights.gameObject.active = false;
		gameoverPanel.gameObject.SetActiveRecursively(true);
		// Title animation 1 is used when gm.TrafficJam is true, animation 0 otherwise.
		if (gm.TrafficJam) {
			gameOverTitle.PlayAnim(1);
		} else {
			gameOverTitle.PlayAnim(0);
		}
	}
	
	public void BringInLoading() {
		loadingPanel.BringIn();
	}
	
	public void Retry() {
		Application.LoadLevel("Game");
	}
	
    public static GameNav Instance {
        get {
            if (_instance == null) {
                lock(_lock) {
                    GameObject PersistenceManagerContainer = new GameObject();
                    PersistenceManagerContainer.AddComponent("GameNav");
                    _instance = PersistenceManagerContainer.GetComponent<GameNav>();
                    PersistenceManagerContainer.name = _instance.GetType().ToString();
                }
            }
 
            return _instance;
        }
    }
 
    void Awake () {
        // A second GameNav destroys its whole GameObject, so only the registered instance runs
        // MyAwake.
        if (_instance != null && _instance != this) {
            Destroy(this.gameObject);
        } else {
            if (_instance == null) {
                _instance = GetComponent<GameNav>();
            }
            
            MyAwake();
        }
    }
	
    static volatile GameNav _instance;
    static object _lock = new object();
}
