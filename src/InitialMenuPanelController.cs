/*
 * Chooses which panel UIPanelManager shows first when the menu is re-entered, using one-shot flags
 * on InitialMenuPanelManager.
 */
using UnityEngine;
using DallaVo;

public class InitialMenuPanelController : MonoBehaviour {

	public UIPanel defaultPanel, leaderboardPanel, vehicleShopPanel, cityShopPanel, creditsPanel;
	
	public static bool firstLaunch = true;
	
	void OnEnable() {
		if (!firstLaunch) {
			UIPanelBase panel;

			
			// Flags are tested in a fixed order; only the first true one is used and cleared, and
			// any others stay set.
			if (InitialMenuPanelManager.leaderboards) {
				panel = leaderboardPanel;
				InitialMenuPanelManager.leaderboards = false;
			} else if (InitialMenuPanelManager.shop_city) {
				panel = cityShopPanel;
				InitialMenuPanelManager.shop_city = false;
			} else if (InitialMenuPanelManager.shop_vehicle) {
				panel = vehicleShopPanel;
				InitialMenuPanelManager.shop_vehicle = false;
			} else if (InitialMenuPanelManager.shop_credits) {
				panel = creditsPanel;
				InitialMenuPanelManager.shop_credits = false;
			} else {
				panel = defaultPanel;
			}
			
			this.GetComponent<UIPanelManager>().initialPanel = panel;
		} else {
			// The first enable keeps the manager's own initial panel; each later enable applies
			// the flags.
			firstLaunch = false;
		}
	}
}
