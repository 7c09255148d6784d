/*
 * Public handlers for the menu scene's buttons. Navigation handlers report an analytics event and
 * forward to MenuNav.Instance. Purchases go through a two-step alert whose delegate starts the
 * purchase. The email handlers hide ads while a composer is open and show them again when it
 * finishes. Ads are touched only while PurchaseManager reports that no purchase has been made.
 */
using System;
using System.Collections;
using UnityEngine;
using DallaVo;

public class UIScript_Menu : MonoBehaviour
{
	/// <summary>
	/// Static, so the value set by the two credits handlers is shared by every instance and kept
	/// across scene loads.
	/// </summary>
	private static bool vehicleShopVisit=false;

	#region Button Events
	#region Navigation
	// New section: Menu navigation
	public void BringInMenu()
    {
		MenuNav.Instance.BringInMenu();
    }
    
    public void BringInOptions()
    {
		FlurryController.ReportSingleEvent("Options Pressed");

		MenuNav.Instance.BringInOptions();
    }
    
    public void BringInShop()
    {
		FlurryController.ReportSingleEvent("Menu Shop Pressed");
		
		// Opens the same panel as BringInVehicle; only the analytics event name differs.
		MenuNav.Instance.BringInVehicle();
    }
    
	public void BringInVehicle()
    {
		FlurryController.ReportSingleEvent("Vehicle Shop Pressed");
		
		MenuNav.Instance.BringInVehicle();
    }
    
	public void BringInCity()
    {
		FlurryController.ReportSingleEvent("City Shop Pressed");
		
		MenuNav.Instance.BringInCity();
    }

	public void BringInTwitter()
    {
		MenuNav.Instance.BringInTwitter();
    }
    
	public void EnterCreditsFromVehicle()
    {
		vehicleShopVisit=true;
    }
    
	public void EnterCreditsFromCity()
    {
		vehicleShopVisit=false;
    }
	#endregion

	#region Buy items
    public void BuyMayor()
    {
		FlurryController.ReportSingleEvent("Unlock All Pressed");
		
		// change the options buttons
        String tDesc = String.Empty;
        String lDesc = String.Empty;
        
        tDesc = "Would you like to unlock every vehicle and building in the game? (Price and confirmation is on the next screen)";
		lDesc = "Next";

		// The delegate is registered before the alert shows, so the alert's button press reaches
		// Unlock_All.
		AlertManager.SetDelegate(Unlock_All);
		AlertManager.ShowAlert("Unlock All",tDesc,"Cancel",lDesc);
    }
    
	public void InsuranceFraudBuy()
	{
		FlurryController.ReportSingleEvent("Insurance Fraud Pressed");
		
		// Once the item is owned, pressing the button only records the analytics event and shows
		// nothing.
		if(!TrafficShopItemHandler.Instance.InsuranceFraud)
	    {
			String tDesc = String.Empty;
			String lDesc = String.Empty;
			
			tDesc = "Double your score and earn more credits with the Insurance Fraud! (Price and confirmation is on the next screen)";
			lDesc = "Next";
			
			AlertManager.SetDelegate(Insurance_Fraud);
			AlertManager.ShowAlert("Insurance Fraud",tDesc,"Cancel",lDesc);
		}
    }
	#endregion

	#region Start and Retry
    public void PlayGame()
    {        
		// The loading panel comes in and onEndSession is called before the async load starts, so
		// both happen while this scene still runs.
		MenuNav.Instance.LoadingPanel.BringIn();
		
		FlurryController.ReportSingleEvent("Play Game Pressed");
		FlurryAndroid.onEndSession();
		Application.LoadLevelAsync("Game");
    }

    public void StartMenu()
    {		
		MenuNav.Instance.BringInMenu();
		
		FlurryController.ReportSingleEvent("Start Pressed");
		
		// Ads are initialised only for players with no purchase.
		if(!PurchaseManager.Instance.PurchaseMade)
			ADManager.InitializeAds();
	}
	#endregion

	#region Feedback and Review
    public void Feedback()
    {
		FlurryController.ReportSingleEvent("Feedback Pressed");
		
		if(!PurchaseManager.Instance.PurchaseMade)
			ADManager.SetHidden(true);
		
		// Subscribed right before the composer opens; mailComposerFinished removes itself, so each
		// press adds one handler that the next finish takes away.
		EtceteraManager.mailComposerFinished += mailComposerFinished;
		EtceteraAndroid.showEmailComposer( CopyScript.Instance.GetFeedback.mailAddress, CopyScript.Instance.GetFeedback.subject, CopyScript.Instance.GetFeedback.body, false );
    }

    public void Review()
    {
		FlurryController.ReportSingleEvent("Review Pressed");
		
		EtceteraAndroid.showWebView("Traffic Panic 3D - Review","https://market.android.com/details?id=com.dallavo.trafficpanic2");
    }
	#endregion

	#region Sharing
    public void ShareEmail()
    {
		ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDEmail);
		
		FlurryController.ReportSingleEvent("Menu Email Share Pressed");
		EtceteraManager.mailComposerFinished += mailComposerFinished;
		EtceteraAndroid.showEmailComposer( CopyScript.Instance.GetEmail.mailAddress, CopyScript.Instance.GetEmail.subject, CopyScript.Instance.GetEmail.body, false );
		
		if(!PurchaseManager.Instance.PurchaseMade)
			ADManager.SetHidden(true);
    }
	
	public void RestoreTransactions()
	{
		PurchaseManager.Instance.RestoreTransactions();
		FlurryController.ReportSingleEvent("Restore Transactions Pressed");
	}
	
    public void MoreGames()
    {
		ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDMoreGames);
		
		NADSBanner.LaunchMoreGames("OPTIONS SCREEN CUSTOM IMAGE");
    }
	#endregion

	#region Delegates
	public void mailComposerFinished( string result )
	{
		// Unsubscribing first keeps this handler from firing again for a later composer it was not
		// added for.
		EtceteraManager.mailComposerFinished -= mailComposerFinished;

		if(!PurchaseManager.Instance.PurchaseMade)
			ADManager.SetHidden(false);
	}

	public void Unlock_All( object sender, EventArgs e )
	{
		AlertEventArgs args = (AlertEventArgs)e;
		
		// Only button index 1 starts the purchase; any other index does nothing here.
		if(args.buttonIndex == 1)
		{
			StartCoroutine("ShowActivity");
			
			PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifierUnlockAll);
		}
	}
	
	public void Insurance_Fraud( object sender, EventArgs e )
	{
		AlertEventArgs args = (AlertEventArgs)e;
		
		if(args.buttonIndex == 1)
		{
			StartCoroutine("ShowActivity");
			
			PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifierInsurance);

		}
	}
	#endregion
	
	IEnumerator ShowActivity()
	{
		yield return new WaitForSeconds(0.2f);
	}
	#endregion
}
