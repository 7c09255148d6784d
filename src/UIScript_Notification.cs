/*
 * Handlers for the buttons on the notification screens; each one forwards to NotificationManager
 * or PurchaseManager and keeps no state of its own.
 */
using UnityEngine;
using DallaVo;

// UI script to handle button events in the notification screens
public class UIScript_Notification : MonoBehaviour
{
	void Skip()
	{
		NotificationManager.Instance.Dismiss();
	}
	
	void Continue()
	{
		// The game-over flag is read after Dismiss, so the game-over screen opens only if the
		// manager still reports that flag once dismissed.
		NotificationManager.Instance.Dismiss();
		if (NotificationManager.Instance.gameOverNotification)
		{
			GameNav.Instance.BringInGameOver();
		}
	}

	/// <summary>
	/// Only starts the store purchase for the unlock-all product; the shop state is not changed
	/// here.
	/// </summary>
	void UnlockAll()
	{
		Debug.Log("Pressed unlock all button");
		PurchaseManager.Instance.Purchase(PurchaseManager.Instance.productIdentifierUnlockAll);
	}
	
	void StartGame()
	{
		// Dismisses the current notification before bringing in the traffic tip.
		NotificationManager.Instance.Dismiss();
		NotificationManager.Instance.BringInTrafficTip();
	}
	
	void DismissTrafficTip()
	{
		NotificationManager.Instance.DismissTrafficTip();
	}
	
	void Next()
	{
		NotificationManager.Instance.Next();
	}
	
	void Like()
	{
		NotificationManager.Instance.Like();
	}
	
	void Buy()
	{
		NotificationManager.Instance.Buy();
	}
}
