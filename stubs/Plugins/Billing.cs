// Stand-in for the billing plug-in (IABAndroid): billing is supported, every purchase answers unpaid
// and restoring finds no purchases. The answers come on a later frame.
using System;
using UnityEngine;

public static class IABAndroid
{
	/// <summary>Only code among the tests sets this; every purchase then answers paid.</summary>
	public static bool answerPaidForTests;

	public static void init(string publicKey) { }

	public static void startCheckBillingAvailableRequest()
	{
		Engine.Post(() => IABAndroidManager.billingSupportedEvent?.Invoke(true));
	}

	public static void purchaseProduct(string productId)
	{
		Console.WriteLine("[billing] purchase " + productId);
		if (answerPaidForTests)
			Engine.Post(() => IABAndroidManager.purchaseSucceededEvent?.Invoke(productId));
		else
			Engine.Post(() => IABAndroidManager.purchaseFailedEvent?.Invoke("not paid"));
	}

	public static void restoreTransactions()
	{
		Console.WriteLine("[billing] restore: no purchases found");
		Engine.Post(() => IABAndroidManager.transactionsRestoredEvent?.Invoke());
	}
}

public static class IABAndroidManager
{
	public static Action<bool> billingSupportedEvent;
	public static Action<string> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<string> purchaseCancelledEvent;
	public static Action transactionsRestoredEvent;
	public static Action<string> transactionRestoreFailedEvent;
}
