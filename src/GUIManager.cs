using UnityEngine;

/// <summary>
/// Base of the GUI scripts: rects and font sizes are authored on a bwidth x bheight layout and scaled
/// to the screen.
/// </summary>
public class GUIManager : MonoBehaviour
{
	public float bwidth = 640.0f;
	public float bheight = 960.0f;
	
	public void Calcule(ref GUIDefiner definer)
	{
		float scalex = Screen.width / bwidth;
		float scaley = Screen.height / bheight;
		definer.calculed = new Rect(definer.rect.x * scalex, definer.rect.y * scaley, definer.rect.width * scalex, definer.rect.height * scaley);
	}
	
	public void CalculeFont(ref GUIText text, float size)
	{
		text.fontSize = (int)(size * Screen.height / bheight);
	}
}
