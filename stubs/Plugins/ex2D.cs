// Stand-in for the ex2D sprite plug-in: a sprite keeps its name and texture offset, a sprite font
// its text. Nothing is drawn.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public string spriteName = string.Empty;
	public Vector2 offset;
	public bool useTextureOffset = true;

	/// <summary>
	/// Applies the changed offset to the mesh; there is no mesh here.
	/// </summary>
	public void Commit()
	{
	}
}

public class exSpriteFont : MonoBehaviour
{
	public string text = string.Empty;
}
