// Stand-in for the UI kit's sprites and texts: SpriteText keeps its text and colour, PackedSprite and
// Sprite keep the animation played and their size. Nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	public string Text
	{
		get { return text; }
		set { text = value ?? ""; }
	}

	public Color Color
	{
		get { return color; }
		set { color = value; }
	}
}

public class PackedSprite : MonoBehaviour
{
	/// <summary>The names of the sprite's animations, by index.</summary>
	public string[] animations = new string[0];
	public string playing = "";
	public float width;
	public float height;

	public void PlayAnim(int index)
	{
		playing = index >= 0 && index < animations.Length ? animations[index] : index.ToString();
	}

	public void PlayAnim(string name)
	{
		playing = name;
	}

	public void Setup(float w, float h)
	{
		width = w;
		height = h;
	}
}

public class Sprite : MonoBehaviour
{
	public float width;
	public float height;
	public Vector2 lowerLeftPixel;
	public Vector2 pixelDimensions;
	public Texture2D texture;

	public void Setup(float w, float h, Vector2 lowerLeft, Vector2 dimensions)
	{
		width = w;
		height = h;
		lowerLeftPixel = lowerLeft;
		pixelDimensions = dimensions;
	}

	public void SetTexture(Texture2D tex)
	{
		texture = tex;
	}
}
