using UnityEngine;

/// <summary>
/// One GUI element: a rect authored on the reference layout, its texture, and the rect that
/// GUIManager.Calcule scales to the screen.
/// </summary>
[System.Serializable] public class GUIDefiner
{
	public enum GUIS
	{
		DEFAULT
	}
	
	public Rect rect;
	public Texture2D texture;
	public Rect calculed;
	
	public void DrawTexture(GUIS guis)
	{
		GUI.DrawTexture(calculed, texture);
	}
	
	public bool DrawButton(GUIS guis)
	{
		DrawTexture(guis);
		// GUI rects start at the top left; touches and the mouse at the bottom left.
		return InputManager.Instance.GetTouchOn(new Rect(calculed.x, Screen.height - calculed.yMax, calculed.width, calculed.height));
	}
	
	public void DrawText(GUIS guis, string text)
	{
		GUI.Label(calculed, text);
	}
}
