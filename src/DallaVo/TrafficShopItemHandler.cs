/*
 * Keeps the shop's unlock and selection state for nine vehicles and four buildings as strings of
 * '0'/'1' flags, one character per item index, each mirrored in PlayerPrefs. The constructor loads
 * the strings, replaces missing ones with all zeros and pads short ones, so later code can index
 * up to the fixed lengths. Every mutator copies a string into a char array, changes one or all
 * flags, rebuilds the string and writes it straight back, so the field and the stored value stay
 * in step. Unlocking an item also selects it, and the UnlockAll flag makes every unlock query true
 * without touching the unlock strings. Setting InsuranceFraud or calling UnlockEverything while
 * the "Game" scene is loaded reloads that scene.
 */
using UnityEngine;

namespace DallaVo
{
	/// <summary>
	/// The constructor is private; the other scripts here reach this state only through Instance.
	/// </summary>
	public sealed class TrafficShopItemHandler : SingletonBase<TrafficShopItemHandler>
	{
		/// <summary>
		/// Character i is '1' once item i has been unlocked, so "001000000" means only vehicle 2 is
		/// unlocked.
		/// </summary>
		private string unlockedVehicles;
		private string unlockedBuildings;
		
		/// <summary>
		/// Character i is '1' when item i is selected; selection is stored separately from unlock
		/// state and is not checked against it.
		/// </summary>
		private string selectedVehicles;
		private string selectedBuildings;
		
		/// <summary>
		/// unlockAll overrides the per-item unlock flags, while unlockAllSelected is the selection
		/// state of the unlock-all entry itself.
		/// </summary>
		private bool unlockAll;
		private bool unlockAllSelected;
		
		private bool insuranceFraud;
		
		/// <summary>
		/// These fix the string lengths, so valid indexes are 0 to 8 for vehicles and 0 to 3 for
		/// buildings; a larger index throws IndexOutOfRangeException in every accessor below.
		/// </summary>
		private int maxVehicles = 9;
		private int maxBuildings = 4;
				
		private TrafficShopItemHandler ()
		{
			unlockedVehicles = PlayerPrefs.GetString("UnlockedVehicles");
			unlockedBuildings = PlayerPrefs.GetString("UnlockedBuildings");
			
			selectedVehicles = PlayerPrefs.GetString("SelectedVehicles");
			selectedBuildings = PlayerPrefs.GetString("SelectedBuildings");
			
			// GetString returns an empty string for a missing key, so on first run every item
			// starts locked and unselected.
			if (unlockedVehicles == string.Empty) unlockedVehicles = "000000000";
			if (unlockedBuildings == string.Empty) unlockedBuildings = "0000";
			
			if (selectedVehicles == string.Empty) selectedVehicles = "000000000";
			if (selectedBuildings == string.Empty) selectedBuildings = "0000";
			
			// Padding only runs when the stored string is shorter, e.g. a stored "0110" becomes
			// "011000000"; a longer string keeps its length.
			if (unlockedVehicles.Length != maxVehicles)
			{
				for (int i = unlockedVehicles.Length; i < maxVehicles; i++)
					unlockedVehicles += '0';
			}
			
			if (unlockedBuildings.Length != maxBuildings)
			{
				for (int i = unlockedBuildings.Length; i < maxBuildings; i++)
					unlockedBuildings += '0';
			}
			
			if (selectedVehicles.Length != maxVehicles)
			{
				for (int i = selectedVehicles.Length; i < maxVehicles; i++)
					selectedVehicles += '0';
			}
			
			if (selectedBuildings.Length != maxBuildings)
			{
				for (int i = selectedBuildings.Length; i < maxBuildings; i++)
					selectedBuildings += '0';
			}
			
			// GetInt returns 0 for a missing key, so the flags default to false, and any nonzero
			// stored value counts as true.
			int unlockAllInt = PlayerPrefs.GetInt("UnlockAll");
			unlockAll = (unlockAllInt == 0) ? false : true;
			
			int uaSelectedInt = PlayerPrefs.GetInt("UnlockAllSelected");
			unlockAllSelected = (uaSelectedInt == 0) ? false : true;
			
			int insuranceFraudInt = PlayerPrefs.GetInt("InsuranceFraud");
			// Unlike the two flags above, this assigns through the property, so it also writes the
			// value back and runs the setter's scene check.
			InsuranceFraud = (insuranceFraudInt == 0) ? false : true;
		}
		
		public bool InsuranceFraud
		{
			get { return insuranceFraud; }
			// Persists the flag as 1 or 0, then, only in the "Game" scene, hides the activity
			// view, dismisses the current notification and reloads the current level.
			set
			{
				insuranceFraud = value;
				PlayerPrefs.SetInt("InsuranceFraud", value ? 1 : 0);
				if (Application.loadedLevelName == "Game")
				{
					EtceteraBinding.hideActivityView();
					NotificationManager.Instance.Dismiss();
					Application.LoadLevel(Application.loadedLevel);
				}
			}
		}
		
		public bool UnlockAll
		{
			get { return unlockAll; }
			// Only the flag and its stored value change; the per-item strings stay as they are.
			set
			{
				unlockAll = value;
				PlayerPrefs.SetInt("UnlockAll", value ? 1 : 0);
			}
		}
		
		public bool UnlockAllSelected
		{
			get { return unlockAllSelected; }
			set
			{
				unlockAllSelected = value;
				PlayerPrefs.SetInt("UnlockAllSelected", value ? 1 : 0);
			}
		}
		
		/// <summary>
		/// Returns the raw flag string, which does not reflect the UnlockAll override; use
		/// IsVehicleUnlocked for the effective state.
		/// </summary>
		public string UnlockedVehicles
		{
			get { return unlockedVehicles; }
		}
		
		public string UnlockedBuildings
		{
			get { return unlockedBuildings; }
		}
		
		/// <summary>
		/// Strings are immutable, so the flag is set on a copied array and the string is rebuilt
		/// before saving; the final call marks the newly unlocked vehicle as selected too.
		/// </summary>
		public void UnlockVehicle(int index)
		{
			char[] tempStr = unlockedVehicles.ToCharArray() as char[];
			tempStr[index] = '1';
			unlockedVehicles = new string(tempStr);
			
			PlayerPrefs.SetString("UnlockedVehicles", unlockedVehicles);
			SelectVehicle(index, true);
		}
		
		public void UnlockBuilding(int index)
		{
			char[] tempStr = unlockedBuildings.ToCharArray() as char[];
			tempStr[index] = '1';
			unlockedBuildings = new string(tempStr);
			
			PlayerPrefs.SetString("UnlockedBuildings", unlockedBuildings);
			SelectBuilding(index, true);
		}
		
		/// <summary>
		/// Sets the flag to an explicit value rather than flipping it, so repeated calls with the
		/// same argument leave the string unchanged.
		/// </summary>
		public void SelectVehicle(int index, bool selected)
		{
			char[] tempStr = selectedVehicles.ToCharArray() as char[];
			Debug.Log("Selected vehicles length: " + selectedVehicles.Length.ToString());
	
			if (selected)
				tempStr[index] = '1';
			else
				tempStr[index] = '0';
	
			selectedVehicles = new string(tempStr);
			PlayerPrefs.SetString("SelectedVehicles", selectedVehicles);
		}
		
		public void SelectBuilding(int index, bool selected)
		{
			char[] tempStr = selectedBuildings.ToCharArray() as char[];
			
			if (selected)
				tempStr[index] = '1';
			else
				tempStr[index] = '0';
			
			selectedBuildings = new string(tempStr);
			PlayerPrefs.SetString("SelectedBuildings", selectedBuildings);
		}
		
		/// <summary>
		/// Any character other than '1' becomes '1', so a flip always leaves a valid '0' or '1'.
		/// </summary>
		public void ToggleSelectedVehicle(int index)
		{
			char[] tempStr = selectedVehicles.ToCharArray() as char[];
			
			if (tempStr[index] == '1')
				tempStr[index] = '0';
			else
				tempStr[index] = '1';
			
			selectedVehicles = new string(tempStr);
			PlayerPrefs.SetString("SelectedVehicles", selectedVehicles);
		}
		
		public void ToggleSelectedBuilding(int index)
		{
			char[] tempStr = selectedBuildings.ToCharArray() as char[];
			if (tempStr[index] == '1')
				tempStr[index] = '0';
			else
				tempStr[index] = '1';
			
			selectedBuildings = new string(tempStr);
			PlayerPrefs.SetString("SelectedBuildings", selectedBuildings);
		}
		
		/// <summary>
		/// Flips the unlock-all selection first, through the persisting property, then forces every
		/// vehicle and building flag to match it; any individual selections are overwritten.
		/// </summary>
		public void ToggleSelectedUnlockAll()
		{
			char[] v = selectedVehicles.ToCharArray() as char[];
			char[] b = selectedBuildings.ToCharArray() as char[];
			UnlockAllSelected = !unlockAllSelected;
			
			if (!unlockAllSelected)
			{
				// These loops rely on the strings being at least maxVehicles and maxBuildings
				// long, which the constructor's padding guarantees.
				for (int i = 0; i < maxVehicles; i++)
					v[i] = '0';
				
				for (int i = 0; i < maxBuildings; i++)
					b[i] = '0';
			}
			else
			{
				for (int i = 0; i < maxVehicles; i++)
					v[i] = '1';
				
				for (int i = 0; i < maxBuildings; i++)
					b[i] = '1';
			}
			
			selectedVehicles = new string(v);
			selectedBuildings = new string(b);
			PlayerPrefs.SetString("SelectedVehicles", selectedVehicles);
			PlayerPrefs.SetString("SelectedBuildings", selectedBuildings);
			Debug.Log("Selected buildings: " + selectedBuildings.ToString());
		}
		
		/// <summary>
		/// An item counts as unlocked by its own flag or by the global flag, e.g. with "000000000"
		/// and unlockAll true, index 4 returns true.
		/// </summary>
		public bool IsVehicleUnlocked(int index)
		{
			if (unlockedVehicles[index] == '1' || unlockAll)
				return true;
			
			return false;
		}
		
		public bool IsBuildingUnlocked(int index)
		{
			if (unlockedBuildings[index] == '1' || unlockAll)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Selection has no global override; only the stored flag counts.
		/// </summary>
		public bool IsVehicleSelected(int index)
		{
			if (selectedVehicles[index] == '1')
				return true;
			
			return false;
		}
		
		public bool IsBuildingSelected(int index)
		{
			if (selectedBuildings[index] == '1')
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Turns on both global flags and selects every item, but leaves the per-item unlock
		/// strings unchanged, since the UnlockAll flag already makes every unlock query true.
		/// </summary>
		public void UnlockEverything()
		{
			Debug.Log("Unlock everything!!");
			char[] v = selectedVehicles.ToCharArray() as char[];
			char[] b = selectedBuildings.ToCharArray() as char[];
			
			Debug.Log("vStr before: " + new string(v) + " bStr before: " + new string(b));
			
			UnlockAll = true;
			UnlockAllSelected = true;
			
			for (int i = 0; i < maxVehicles; i++)
				v[i] = '1';
			
			for (int i = 0; i < maxBuildings; i++)
				b[i] = '1';
			
			selectedVehicles = new string(v);
			selectedBuildings = new string(b);
			
			Debug.Log("vStr after: " + selectedVehicles + " bStr after: " + selectedBuildings);
			
			PlayerPrefs.SetString("SelectedVehicles", selectedVehicles);
			PlayerPrefs.SetString("SelectedBuildings", selectedBuildings);
			
			// Only in the "Game" scene does this reload the level; the achievement reports below
			// still run in this call either way.
			if (Application.loadedLevelName == "Game")
			{
				Debug.Log("Loaded level == game");
				EtceteraBinding.hideActivityView();
				NotificationManager.Instance.Dismiss();
				Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				Debug.Log("Application loaded level != game");
			}
			
			// Reports one achievement for each of the thirteen shop items, matching the IDs that
			// UIScript_ShopItem reports one at a time on single purchases.
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Taxi);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Police);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Italiano);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Trailer);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Ambulance);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FuelTanker);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FireTruck);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_DasSporta);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_Tank);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_GasStation);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_DemolitionSite);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_CarShowroom);
			ChallengeData.Instance.ReportAchievement(ChallengeData.AchievementIDShop_FireworksFactory);
		}
	}
}
