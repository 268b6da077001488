/*
 * Shows a short floating text at a world point, then destroys itself after Timed seconds or as
 * soon as the level leaves the GAME state.
 */
using UnityEngine;

public class Warner :  GUIManager
{
	public float fontSize;
	public GUIText warner;
	Vector3 pscreen;
	
	public string valured = "+000";
	
	public float Timed = 0.25f;
	
	void Start () 
	{
		CalculeFont(ref warner, fontSize);
	}
	
	void Update () 
	{
		if(LevelManager.Instance.levelstate == LevelManager.LevelStates.GAME)
		{
			Timed -= Time.deltaTime;
		    if(Timed <= 0) Destroy(this.gameObject);
		}else Destroy(gameObject);
	}
	
	public void SetScreen(Vector3 screen, string valured)
	{
		pscreen = Camera.mainCamera.WorldToScreenPoint(screen);
		// Pixels are divided by screen size: a point at 320,480 on a 640 by 960 screen gives
		// 0.5,0.5.
		this.transform.localPosition = new Vector3(pscreen.x / Screen.width, pscreen.y / Screen.height,2.0f);
		warner.text = valured;
	}
}
