/*
 * Keeps this image only if the game manager reports a better score (score true) or better damage
 * (score false).
 */
using UnityEngine;

public class GameOverRecordImage : MonoBehaviour {
	
	public GameManager gm;
	
	public bool score;
	
	void Start() {
		if (score) {
			if (!gm.betterScore) {
				gameObject.active = false;
			}
		} else {
			if (!gm.betterDamage) {
				gameObject.active = false;
			}
		}
	}
}
