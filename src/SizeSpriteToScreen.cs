using UnityEngine;

public class SizeSpriteToScreen : MonoBehaviour 
{	
	public bool sizeHorizontally;
	public bool sizeVertically;
	
	public float widthOffsetPercent = 100f;
	public float heightOffsetPercent = 100f;
	
	void Start () 
	{
		float width;
		float height;
		
		Sprite sprite = GetComponent<Sprite>();
		PackedSprite packedSprite = GetComponent<PackedSprite>();
		UIBtnChangePanel packedChangeSprite = GetComponent<UIBtnChangePanel>();			// see if there is a packedSprite
		
		// Size comes from Sprite, then PackedSprite, then UIBtnChangePanel; with none of them
		// present the object is left unchanged.
		if(sprite == null)
		{
			if(packedSprite == null)
			{
				if(packedChangeSprite == null)
				{
					return;
				}
				
				width = packedChangeSprite.width;
				height = packedChangeSprite.height;
			}
			else
			{
				width = packedSprite.width;
				height = packedSprite.height;
			}
		}
		else
		{
			width = sprite.width;
			height = sprite.height;
		}
		
		float widthFactor = 1f;										// widthFactor for device resolutions
			
		// Width 1280 and up gives 1, 481 to 1279 gives 1.4, and 480 or less gives 2.
		if(Screen.width < 1280)										// sizing based on retina values of iOS
			widthFactor = 1.4f;
				
		if(Screen.width <= 480)
			widthFactor = 2f;
		
		if(sizeHorizontally){
			// e.g. a screen width of 960 with 50 percent gives 960 * 1.4 = 1344, then 1344 / 100 *
			// 50 = 672.
			width = Screen.width * widthFactor;						// but; FIRST: offsetValue in proportion to the actual device resolution
			width = (width / 100f) * widthOffsetPercent;			// THEN; offsetValue in respect to given percent value of 100%
		}
		
		if(sizeVertically){
			// Height also uses the width-based factor.
			height = Screen.height * widthFactor;
			height = (height / 100f) * heightOffsetPercent;
		}
		
		if(sprite != null){
			sprite.Setup(width, height, sprite.lowerLeftPixel, sprite.pixelDimensions);
		}
		if(packedSprite != null){
			packedSprite.Setup(width, height);
		}else if(packedChangeSprite != null){
			packedChangeSprite.Setup(width, height);
		}
	}
}
