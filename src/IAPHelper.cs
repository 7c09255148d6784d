/*
 * Drives either an unlock-all button, hidden once UnlockAll is 1, or an insurance tick sprite,
 * which switches to animation 1 and uncovers its price once insurance is owned.
 */
using UnityEngine;
using DallaVo;

public class IAPHelper : MonoBehaviour {
	
	PackedSprite tickSprite;
	
	UIButton unlockButton;
	
	public bool unlockAllButton;
	
	GameObject priceCover;
	
	void Start() {
		if (unlockAllButton) {
			unlockButton = GetComponent<UIButton>();
			
			if (PlayerPrefs.GetInt("UnlockAll") == 1) {
				unlockButton.gameObject.active = false;
			}
		} else {
			tickSprite = GetComponent<PackedSprite>();
			tickSprite.PlayAnim(0);
			
			// Takes the first sibling named LockedImage as the price cover; with none, priceCover
			// stays null.
			foreach (Transform child in gameObject.transform.parent) {
				if (child.name == "LockedImage") {
					priceCover = child.gameObject;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Checked every frame so a purchase made while the scene is open shows at once.
	/// </summary>
	void Update() {
		if (unlockAllButton) {
			if (PlayerPrefs.GetInt("UnlockAll") == 1) {
				unlockButton.gameObject.active = false;
			}
		} else if (TrafficShopItemHandler.Instance.InsuranceFraud) {
			tickSprite.PlayAnim(1);
			priceCover.active = false;
			priceCover.transform.GetChild(0).gameObject.active = false;
		}
	}
}
