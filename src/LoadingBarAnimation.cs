/*
 * Plays the loading bar animation when the parent panel's bring-in transition ends, then removes
 * the delegate, so it fires once.
 */
using UnityEngine;

public class LoadingBarAnimation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		UIPanel uip = transform.parent.GetComponent<UIPanel>();
		
		if (uip != null) {
			transform.parent.GetComponent<UIPanel>().GetTransition(UIPanelManager.SHOW_MODE.BRING_IN).AddTransitionEndDelegate(PlayAnim);
		}
	}
	
	void PlayAnim(EZTransition trans) {
		GetComponent<PackedSprite>().PlayAnim(0);

		trans.RemoveTransitionEndDelegate(PlayAnim);
	}
}
