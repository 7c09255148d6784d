/*
 * Drives one shop entry, which can be a vehicle, a building or the unlock-all item. Start takes
 * the item index from the leading digits of the parent object's name, looks up its price, and
 * decides whether it is locked from ShopController's purchase record and the global UnlockAll
 * flag. Pressing a locked entry opens a confirm alert if the player can afford it, and otherwise
 * offers the unlock-all purchase. Confirming calls SetBought, which charges credits, records the
 * purchase, unlocks the item in TrafficShopItemHandler and reports its achievement. Pressing an
 * unlocked entry toggles its selection, and Update refreshes the lock and selection sprites every
 * frame.
 */
using UnityEngine;
using System.Collections;
using DallaVo;
using System.Collections.Generic;

public class UIScript_ShopItem : MonoBehaviour
{
	/// <summary>
	/// Used as the key into ShopController's purchase record and matched exactly against the
	/// achievement switch, e.g. "Fire Truck".
	/// </summary>
	public string itemName = "Un-assigned item name";
	private int price;
	public bool unlocked;
	
	/// <summary>
	/// Checked in the order vehicle, building, unlockAll everywhere, so the first flag that is true
	/// decides the item type.
	/// </summary>
	public bool vehicle;
	public bool building;
	public bool unlockAll;
	
	public PackedSprite lockSprite;
	public SpriteText priceText;
	public PackedSprite selectionSprite;
	
	private int index;
	
	private AudioSource purchaseSource;
	private SpriteText bannerCurrency;

	void Start()
	{
		// Collects digits up to the first non-digit, e.g. a parent named "3Taxi" gives "3"; a name
		// with no leading digit gives an empty string, which Convert.ToInt32 rejects with a
		// FormatException.
		char[] temp = transform.parent.name.ToCharArray();
		string number = string.Empty;
		
		for (int i = 0; i < temp.Length; i++)
		{
			if (char.IsNumber(temp[i]))
				number += temp[i];
			else
				break;
		}
		
		// The unlock-all entry skips the parse and keeps index 0.
		if (!unlockAll) 
			index = System.Convert.ToInt32(number);
		
		if (vehicle) price = ShopPrices.GetVehiclePrice(index);
		else if (building) price = ShopPrices.GetBuildingPrice(index);
		else if (unlockAll) price = ShopPrices.UnlockAll;
		
		// With the global flag on, the purchase is recorded before it is read below, so every
		// entry starts unlocked.
		if (TrafficShopItemHandler.Instance.UnlockAll)
			ShopController.Instance.purchasedItem(itemName).purchased = true;
		
		// An unlocked value of true set in the Inspector is kept; otherwise the purchase record
		// decides.
		if (!unlocked)
			unlocked = ShopController.Instance.purchasedItem(itemName).purchased;
		
		if (unlocked)
		{
			lockSprite.PlayAnim(1);
			priceText.Text = string.Empty;
		}
		else
		{
			// "N0" adds group separators and no decimals, e.g. 250000 becomes "250,000 CREDITS" in
			// a culture that uses commas.
			priceText.Text = price.ToString("N0") + " CREDITS";
			selectionSprite.PlayAnim(0);
		}
				
		bannerCurrency = GameObject.FindWithTag("BannerCurrency").GetComponent<SpriteText>();
		purchaseSource = GetComponent<AudioSource>();
	}

	void Update()
	{
		// A locked entry checks the global flag every frame; once it is on, the item is unlocked
		// (which also selects it) and recorded, and the else branch refreshes the sprites from the
		// next frame on.
		if (!unlocked)
		{
			if (TrafficShopItemHandler.Instance.UnlockAll)
			{
				unlocked = true;
				if (vehicle)
					TrafficShopItemHandler.Instance.UnlockVehicle(index);
				else if (building)
					TrafficShopItemHandler.Instance.UnlockBuilding(index);
				
				ShopController.Instance.purchasedItem(itemName).purchased = true;
			}
		}
		else
		{
			lockSprite.PlayAnim(1);
			priceText.Text = string.Empty;
			ChangeSelectedSprite();
		}
	}
	
	private void Buy()
	{
		if (!unlocked)
		{
			// The delegate is set before the alert is shown, so the button press goes to the
			// handler that matches the alert on screen.
			if (CurrencyManager.CanSpendCurrency(price))
			{
				AlertManager.SetDelegate(PopUp_BuyItems);
				AlertManager.ShowAlert("Buy " + itemName, "Would you like to unlock the " + itemName + " for " + price.ToString("N0") + " credits? You currently have " + CurrencyManager.GetCurrency().ToString("N0") + " credits.", "Cancel", "Buy");
			}
			else
			{
				string message = string.Empty;
				string button2 = string.Empty;
				
				message = string.Format("You need more Credits to unlock the {0}! Earn them by playing the game, or simply buy the Unlock All! (Price and confirmation is on the next screen)", itemName);
				button2 = "Next";
				
				AlertManager.SetDelegate(PopUp_BuyCoins);
				AlertManager.ShowAlert("Not enough Credits", message, "Cancel", button2);
			}
		}
		else
		{
			// An unlocked entry acts as a selection toggle instead of a purchase.
			if (vehicle)
				TrafficShopItemHandler.Instance.ToggleSelectedVehicle(index);
			else if (building)
				TrafficShopItemHandler.Instance.ToggleSelectedBuilding(index);
			else if (unlockAll)
				TrafficShopItemHandler.Instance.ToggleSelectedUnlockAll();
		}
	}
	
	public void SetBought()
	{
		// Anything that is not a vehicle, including the unlock-all entry, is reported under
		// "City".
		FlurryController.ReportPieChartEvent("Shop Purchases", (vehicle) ? "Vehicle" : "City", itemName);
		CurrencyManager.RemoveCurrency(price);
		bannerCurrency.Text = CurrencyManager.GetCurrency().ToString("N0");
		lockSprite.PlayAnim(1);
		priceText.Text = string.Empty;
		
		// Store in Shop controller
		ShopController.Instance.purchasedItem(itemName).purchased = true;
		
		unlocked = true;
		PlayAudio(true);
		SetUnlocked();
		UnlockAchievement();
	}
	
	private void UnlockAchievement()
	{
		// Names without a case, such as the unlock-all entry, report nothing.
		switch (itemName)
		{
			case "Taxi":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Taxi);
				break;
				
			case "Police Car":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Police);
				break;
				
			case "Italiano":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Italiano);
				break;
				
			case "Trailer":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Trailer);
				break;
				
			case "Ambulance":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Ambulance);
				break;
				
			case "Fuel Tanker":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FuelTanker);
				break;
				
			case "Fire Truck":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FireTruck);
				break;
				
			case "Das Sporta":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_DasSporta);
				break;
				
			case "Tank":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Tank);
				break;
				
			case "Gas Station":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_GasStation);
				break;
				
			case "Demolition Site":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_DemolitionSite);
				break;
				
			case "Car Showroom":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_CarShowroom);
				break;
				
			case "Firework Factory":
				ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FireworksFactory);
				break;
				
			default:
				break;
		}
	}
	
	private void SetUnlocked()
	{
		if (vehicle)
		{
			TrafficShopItemHandler.Instance.UnlockVehicle(index);
		}
		else if (building)
		{
			TrafficShopItemHandler.Instance.UnlockBuilding(index);
		}
		else if (unlockAll)
		{
			// The toggle flips the current selection flag, so every item becomes selected if
			// unlock-all was unselected, and everything is deselected if it was already selected.
			TrafficShopItemHandler.Instance.UnlockAll = true;
			TrafficShopItemHandler.Instance.ToggleSelectedUnlockAll();
		}
	}
	
	private void PlayAudio(bool bought)
	{
		if (bought == true)
			purchaseSource.clip = Resources.Load("Menu/Success") as AudioClip;
		else
			purchaseSource.clip = Resources.Load("Menu/Fail") as AudioClip;
		
		purchaseSource.Play();
	}
	
	void ChangeSelectedSprite()
	{
		// Animation frame 1 shows the selected state and frame 2 the unselected state.
		if (vehicle)
		{
			if (TrafficShopItemHandler.Instance.IsVehicleSelected(index))
				selectionSprite.PlayAnim(1);
			else
				selectionSprite.PlayAnim(2);
		}
		else if (building)
		{
			if (TrafficShopItemHandler.Instance.IsBuildingSelected(index))
				selectionSprite.PlayAnim(1);
			else
				selectionSprite.PlayAnim(2);
		}
		else if (unlockAll)
		{
			if (TrafficShopItemHandler.Instance.UnlockAllSelected)
				selectionSprite.PlayAnim(1);
			else
				selectionSprite.PlayAnim(2);
		}
	}
	
	public void PopUp_BuyItems(object sender, System.EventArgs e)
	{
		AlertEventArgs data = (AlertEventArgs)e;
		
		// Button 0 only plays the fail sound, button 1 completes the purchase, and any other index
		// does nothing.
		if (data.buttonIndex == 0)
		{
			PlayAudio(false);
		}
		else if (data.buttonIndex == 1)
		{
			Debug.Log("BOUGHT");
			SetBought();
		}
	}
	
	public void PopUp_BuyCoins(object sender, System.EventArgs e)
	{
		AlertEventArgs data = (AlertEventArgs)e;
		
		if (data.buttonIndex == 0)
		{
			PlayAudio(false);
		}
		else if (data.buttonIndex == 1)
		{
			// The coroutine shows the activity view 0.2 s after the store purchase is started.
			StartCoroutine("ShowActivity");
			PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifierUnlockAll);
		}
	}
	
	IEnumerator ShowActivity()
	{
		yield return new WaitForSeconds(0.2f);
		EtceteraBinding.showBezelActivityViewWithLabel("Please wait. Connecting to the App Store.");
	}
}
