/*
 * Singleton that writes the game-over figures and a pulsing continue prompt into the registered
 * TextController's labels. The controller must be set before any method runs.
 */
using UnityEngine;

public sealed class TextManager : DallaVo.SingletonBase<TextManager>
{
	private bool hideContinueText = false;
	float alpha = (255f/2f);
	bool maxAlpha;
	
	private TextManager()
	{
	}
	
	private TextController controller;
	public TextController TextController{ set {controller = value;}}
	
	public void UpdateContinueText()
	{
		if(!maxAlpha){
			// Alpha moves 4 per call starting from 127.5. It peaks at 255.5 and falls to -0.5
			// before reversing.
			alpha += 4f;
			if(alpha >= 255f){
				maxAlpha = true;
			}
		}else{
			alpha -= 4f;
			if(alpha <= 0){
				maxAlpha = false;
			}
		}
		
		controller.continueText.Color = new Color(1, 1, 1, alpha/255f);
	if (controller.continueText.Text == string.Empty)
		controller.continueText.Text = "TAP TO CONTINUE";
	}
	
	public void HideContinueText()
	{
		controller.continueText.Text = string.Empty;
	}
	
	public void CalculateGameOver(int score, int damage, int cash)
	{
		if (!hideContinueText)
		{
			HideContinueText();
		}
		
		// N0 adds group separators; for example, 1234567 becomes 1,234,567 in an en-US culture.
		controller.GOscore.Text = score.ToString("N0");
		controller.GOdamage.Text = "$" + damage.ToString("N0");
        controller.GOcash.Text = cash.ToString("N0");
	}
}
