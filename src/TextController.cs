/*
 * Registers itself with TextManager at start so the manager can write its labels.
 */
using UnityEngine;

public class TextController : MonoBehaviour
{
	public SpriteText GOscore, GOdamage, GOcash;
	public SpriteText continueText;
	// Use this for initialization
	void Start () 
	{
		TextManager.Instance.TextController = this;
	}
}
