using System;
using System.IO;
using DallaVo;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The rules the jobs rest on, run in this process against a PlayerPrefs file of its own.</summary>
	public class ShopRules
	{
		static ShopRules()
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid() + ".json"));
		}

		[Fact]
		public void UnlockingAVehicleMarksItUnlockedAndSelectedInTheSavedStrings()
		{
			TrafficShopItemHandler shop = TrafficShopItemHandler.Instance;
			shop.UnlockVehicle(3);
			shop.UnlockBuilding(2);

			Assert.Equal('1', PlayerPrefs.GetString("UnlockedVehicles")[3]);
			Assert.Equal('1', PlayerPrefs.GetString("SelectedVehicles")[3]);
			Assert.Equal(9, PlayerPrefs.GetString("SelectedVehicles").Length);
			Assert.Equal('1', PlayerPrefs.GetString("UnlockedBuildings")[2]);
			Assert.True(shop.IsVehicleUnlocked(3) && shop.IsVehicleSelected(3));

			shop.ToggleSelectedVehicle(3);
			Assert.False(shop.IsVehicleSelected(3));
			Assert.True(shop.IsVehicleUnlocked(3));
			Assert.Equal('0', PlayerPrefs.GetString("SelectedVehicles")[3]);
		}

		[Fact]
		public void CurrencyIsCappedAndNeverSpentBelowZero()
		{
			int before = CurrencyManager.GetCurrency();
			Assert.False(CurrencyManager.CanSpendCurrency(before + 1));
			CurrencyManager.RemoveCurrency(before + 1);
			Assert.Equal(before, CurrencyManager.GetCurrency());

			CurrencyManager.AddCurrency(2100000000 - before);
			CurrencyManager.AddCurrency(1000);
			Assert.Equal(2100000000, CurrencyManager.GetCurrency());
			Assert.Equal(2100000000, PlayerPrefs.GetInt("CurrencyManager_Currency"));
		}
	}
}
