using UnityEngine;

namespace DallaVo
{
/// <summary>Handles what’s contained in the CurrencyManager.</summary>
	public static class CurrencyManager
	{
		/// <summary>Holds the current amount of currency.</summary>
		private static int currencyAmount;
		/// <summary>Keeps track of the amount you have attained throughout your total game play.</summary>
		private static int accumulatedCurrencyAmount = 0;
		/// <summary>Determines whether the Currency has been retrieved.</summary>
		private static bool retrievedCurrency;
		
		/// <summary>Gets the currency from the data source.</summary>
		private static void GetCurrencyFromDataSource()
		{
			if (!retrievedCurrency)
			{
				// Use the Player prefs to receive the current currency available and the total accumulated currency.
				CurrencyManager.currencyAmount = PlayerPrefs.GetInt("CurrencyManager_Currency");
				if (CurrencyManager.currencyAmount < 0)
				{
					CurrencyManager.currencyAmount = 0;
				}
				CurrencyManager.accumulatedCurrencyAmount = PlayerPrefs.GetInt("CurrencyManager_AccumulatedCurrency");
				if (CurrencyManager.accumulatedCurrencyAmount < 0)
				{
					CurrencyManager.accumulatedCurrencyAmount = 0;
				}
				CurrencyManager.retrievedCurrency = true;
			}
		}
		
		/// <summary>Adds the currency.</summary>
		/// <param name='currency'>Currency.</param>
		public static void AddCurrency(int currency)
		{
			// Get the amount of currency so the class knows how much currency is available
			GetCurrencyFromDataSource();
			CurrencyManager.currencyAmount += currency;
			CurrencyManager.accumulatedCurrencyAmount += currency;
            const int kMaxCurrency = 2100000000;
			
			if (CurrencyManager.currencyAmount > kMaxCurrency)
				CurrencyManager.currencyAmount = kMaxCurrency;
			if (CurrencyManager.accumulatedCurrencyAmount > kMaxCurrency)
				CurrencyManager.accumulatedCurrencyAmount = kMaxCurrency;
			
			// Assign the values to the player prefs
			PlayerPrefs.SetInt("CurrencyManager_Currency", CurrencyManager.currencyAmount);
			PlayerPrefs.SetInt("CurrencyManager_AccumulatedCurrency", CurrencyManager.accumulatedCurrencyAmount);
		}
		
		/// <summary>Removes the currency.</summary>
		/// <param name='currency'>Currency.</param>
		public static void RemoveCurrency(int currency)
		{
			// Get the amount of currency so the class knows how much currency is available
			GetCurrencyFromDataSource();
			if (CurrencyManager.currencyAmount - currency >= 0)
			{
				CurrencyManager.currencyAmount -= currency;
				// Update the player prefs
				PlayerPrefs.SetInt("CurrencyManager_Currency", CurrencyManager.currencyAmount);
			
			}
		}
		
		/// <summary>Gets the currency.</summary>
		/// <returns>The currency.</returns>
		public static int GetCurrency()
		{
			GetCurrencyFromDataSource();
			return CurrencyManager.currencyAmount;
		}
		
		public static int GetAccumulatedCurrency()
		{
			GetCurrencyFromDataSource();
			return CurrencyManager.accumulatedCurrencyAmount;
		}
		
		/// <summary>Determines if you can spend currency.</summary>
		/// <returns>true if can spend currency; otherwise, false.</returns>
		/// <param name='currency'>Currency amount.</param>
		public static bool CanSpendCurrency(int currency)
		{
			GetCurrencyFromDataSource();
			if (CurrencyManager.currencyAmount - currency >= 0)
			{
				return true;
			}
			return false;
		}
	}
}
