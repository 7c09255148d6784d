/*
 * Button handlers for the game scene that report an analytics event and then drive GameNav panels
 * or scene loads.
 */
using System.Collections;
using UnityEngine;
using DallaVo;

public class UIScript_Game : MonoBehaviour
{
	#region Button Events
	private void Pause()
	{	
		FlurryController.ReportSingleEvent("Pause Pressed");
		
		GameNav.Instance.BringInPause();
	}

	private void Resume()
	{
		FlurryController.ReportSingleEvent("Resume Pressed");
		
		GameNav.Instance.DismissPause();
	}

	private void GameOver()
	{
		GameNav.Instance.BringInGameOver();
	}

	private void Retry()
	{
		FlurryController.ReportSingleEvent("Retry Pressed");
		
		//  setup loading
		Time.timeScale = 1;

		// The time scale is reset to 1 just above, so the loading panel and the loaded scene run
		// at normal speed whatever value it had before.
		GameNav.Instance.BringInLoading();		
		Application.LoadLevelAsync("Game");
	}
	
	private void Menu()
	{
		FlurryController.ReportSingleEvent("Return to Menu Pressed");
	
		MenuLogic();
	}
	
	private void MenuLogic()
	{
		// Reset to normal speed before any load, as Retry does.
		Time.timeScale = 1;

		GameNav.Instance.BringInLoading();
	
		AchievementStorage.Instance.ReportAccumulations();	
		Application.LoadLevelAsync("Menu");
	}

	private void MenuVehicleShop()
	{
		FlurryController.ReportSingleEvent("Return to Shop Pressed");
		
		// The static flag is set before the load because a static field outlives the scene change,
		// so the menu scene can still read it.
		InitialMenuPanelManager.shop_vehicle=true;
		MenuLogic();
	}
	
	private void DismissHiscore()
	{
		GameNav.Instance.DismissHiscore();
	}
	
	private IEnumerator WaitForScene(string scene, float waitTime)
	{
		// even though we can add foreground stuff up immediately we have a small transitional delay for the Social dialogs
		yield return new WaitForSeconds(waitTime);
		// The wait uses scaled time, so waitTime stretches when Time.timeScale is below 1.
		Application.LoadLevel(scene);
	}
	#endregion
}
