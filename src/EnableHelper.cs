/*
 * On enable, an ADReminder deactivates its own object once any purchase is made or UnlockAll is 1.
 */
using UnityEngine;

public class EnableHelper : MonoBehaviour {
	
	public enum Type {
		ADReminder
	}
	
	public Type type;
	
	void OnEnable() {
		switch (type) {
		case Type.ADReminder:
			if (PurchaseManager.Instance.PurchaseMade || PlayerPrefs.GetInt("UnlockAll") == 1) {
				gameObject.active = false;
			}
			break;
		}
	}
}
