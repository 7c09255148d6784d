/*
 * Hides or shows the ad banner through ADManager as the main menu panel appears or disappears,
 * skipping both once a purchase is made.
 */
using UnityEngine;
using DallaVo;

public class MainMenuPanelDelegate : MonoBehaviour {
	
	public PackedSprite banner;
	
	public PackedSprite NADcover;
	
	public UIPanelManager panelManager;
	
	private bool tablet;
	
	void Start() {
		tablet = NPUtility.IsTablet();
		
		// Start calls PanelWillAppear itself when this panel is the manager's initial panel.
		if (panelManager.initialPanel == GetComponent<UIPanel>()) PanelWillAppear();
	}
	
	public void PanelWillDisappear() {
		if (!PurchaseManager.Instance.PurchaseMade) {
			ADManager.SetHidden(false);
		}
	}
	
	public void PanelWillAppear() {
		if (!PurchaseManager.Instance.PurchaseMade) {
			ADManager.SetHidden(true);
		}
	}
	
	/// <summary>
	/// Sets the ad hidden on every frame, whatever the purchase state.
	/// </summary>
	void Update() {
		ADManager.SetHidden(true);
	}
}
